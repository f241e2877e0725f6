/*
 * Registers a COM-visible command under a fixed ProgId and GUID, with its bitmap, category,
 * caption text and name set in the constructor.
 */
using System.Runtime.InteropServices;
using FenteLio;

namespace Beldaza.Extension.Controls {
    /// <summary>
    /// A command for exporting data from ArcMap.
    /// </summary>
    [ProgId(PROG_ID)]
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class BeldazaExportCommand : BeldazaProjectDependentBeldazaCommand {

        /// <summary>
        /// COM registration identifies the class by these values through the attributes above, so
        /// changing either changes its identity.
        /// </summary>
        public const string GUID = "39C43372-689D-4cdb-9FAE-09017205262F";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaExportCommand";
        public BeldazaExportCommand () {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaExportCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.Export";
        }

        public override void ResetCaptionMessageTooltip() {
            // One resource string is assigned to all three properties.
            Message = Tooltip = Caption = Properties.Resources.BELDAZA_EXPORT_COMMAND_CAPTION;
        }

        protected override void OnClicked() {
        }


    }
}
