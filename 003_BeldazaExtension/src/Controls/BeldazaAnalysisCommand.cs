/*
 * Defines a project-dependent toolbar command labelled with the settings caption, shown with an
 * embedded icon and identified to the host by the name Beldaza.SettingsCommand.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Extension.Prototypes;
using FenteLio;
using Beldaza.Extension.Properties;

namespace Beldaza.Extension.Controls
{
    /// <summary>
    /// A sample Settings class implemented as a ESRI Command
    /// </summary>
    [ComVisible(true)]
    [Guid("D4218AA4-F5AD-4921-99AE-A2840BC2AF86")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.BeldazaAnalysisCommand")]
    public class BeldazaAnalysisCommand : BeldazaProjectDependentBeldazaCommand
    {
        public const string GUID = "D4218AA4-F5AD-4921-99AE-A2840BC2AF86";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaAnalysisCommand";

        public BeldazaAnalysisCommand()
        {
            // The icon is read from the assembly's manifest resources as soon as the name is
            // assigned. A failure is only logged.
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaAnalysisCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.SettingsCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // Caption and Tooltip share one resource string, which Message reuses.
            Tooltip = Caption = Resources.BELDAZA_SETTINGS_COMMAND_CAPTION;
            Message = Resources.BELDAZA_SETTINGS_COMMAND_CAPTION;
        }

        protected override void OnClicked()
        {

        }
    }
}
