/*
 * A menu that groups four raster commands in a fixed order: settings, Radolan mapping creation,
 * Radolan rain-series generation and Radolan conversion. Its caption comes from resources, and its
 * name is constant.
 */
using System.Runtime.InteropServices;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), Guid("32FF752E-A16C-4A9E-856A-C78D16F2DD43"),
       ProgId("Beldaza.Extension.Controls.BeldazaRasterToolsMenu")]
    public class BeldazaRasterToolsMenu : BeldazaMenu
    {
        public const string GUID = "32FF752E-A16C-4A9E-856A-C78D16F2DD43";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaRasterToolsMenu";

        public BeldazaRasterToolsMenu()
        {
            // Items are added by type in the order they appear in the menu, so reordering these
            // calls reorders the menu.
            AddItem(typeof (BeldazaSettingsCommand));
            AddItem(typeof (BeldazaCreateRadolanMappingCommand));
            AddItem(typeof (BeldazaRadolanRainSeriesGenerationCommand));
            AddItem(typeof (BeldazaRadolanConverterCommand));
        }

        #region Overrides of CommandContainerBase

        public override string Caption
        {
            get { return Resources.BELDAZA_RASTER_TOOLS_MENU; }
        }

        public override string Name
        {
            // The menu is identified by this constant name, while the caption shown to the user
            // can change with the resources.
            get { return "Beldaza.RasterToolsMenu"; }
        }

        #endregion
    }
}
