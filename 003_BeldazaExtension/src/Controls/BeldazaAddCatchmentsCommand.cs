/*
 * Toolbar command for adding catchments. A click creates a CatchmentsEditor bound to the current
 * application and runs its interactive add. Any exception is reported as an error message instead
 * of reaching the host.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Core.Measurements.Catchment;
using Beldaza.Extension.Prototypes;
using FenteLio;
using Beldaza.Extension.Properties;

namespace Beldaza.Extension.Controls
{
    /// <summary>
    /// A catchments adding class implemented as a ESRI Command
    /// </summary>
    [ComVisible(true)]
    [Guid("39DF118E-9FDE-4776-A8B3-A745B54982C2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.BeldazaAddCatchmentsCommand")]
    public class BeldazaAddCatchmentsCommand : BeldazaProjectDependentBeldazaCommand
    {
        public const string GUID = "39DF118E-9FDE-4776-A8B3-A745B54982C2";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaAddCatchmentsCommand";

        public BeldazaAddCatchmentsCommand()
        {
            // Setting BitmapName loads the embedded icon at once. A missing resource is only
            // logged, so construction still succeeds.
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaAddCatchmentsCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.AddCatchments";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Resources.BELDAZA_ADD_CATCHMENTS_COMMAND_CAPTION;
            Message = Resources.BELDAZA_ADD_CATCHMENTS_COMMAND_CAPTION;
        }

        protected override void OnClicked()
        {
            try
            {
                // A fresh editor is built on every click, so no editor state carries over between
                // clicks.
                var catchmentsEditor = new CatchmentsEditor(){ Application = Application };
                catchmentsEditor.AddWithGui();
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the exception type and stack trace into the message.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

    }
}
