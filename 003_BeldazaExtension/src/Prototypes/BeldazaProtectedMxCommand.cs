/*
 * Base for commands whose clicks need a license. The sealed OnClick checks the license, then the
 * demo mode access, and only then calls the subclass's OnClicked. Every exception ends as a
 * message to the user: expected kinds are shown as information or warnings, and anything else as
 * an error with its full text.
 */
using System;
using FenteLio;
using Beldaza.Core.License.Core;
using Beldaza.Core.Conversion.FromRadolan;
using Beldaza.Core.Rain.Uploading;
using Beldaza.Extension.Properties;
using FenteLio.License;
using MelvoMex.Editing;
using MelvoMex.Gui;
using MelvoMex.ProgressBar;



namespace Beldaza.Extension.Prototypes
{
    /// <summary>
    /// Sample of error handling and license checking
    /// </summary>
    public abstract class BeldazaProtectedMxCommand : BeldazaMxCommand
    {
        public sealed override void OnClick()
        {
            try
            {
                if (!IsLicensed())
                {
                    Context.ShowErrorMessage(Resources.LICENSE_IS_NOT_AVAILABLE);
                    // The hard cast to IExtensionConfig throws if the extension does not implement
                    // it. That exception lands in the general handler below.
                    if (Extension != null)
                    {
                        ((ESRI.ArcGIS.esriSystem.IExtensionConfig)Extension).State = ESRI.ArcGIS.esriSystem.esriExtensionState.esriESUnavailable;
                    }
                    return;
                }

                var demoMode = GetAccessForDemoMode();
                // Subclasses may override ValidateDemoMode to relax it, as About and Help do for
                // DemoModeFull.
                ValidateDemoMode(demoMode);
                OnClicked();
            }
            catch (DemoLicenseException demoEx)
            {
                Context.ShowInfoMessage(demoEx.Message);
            }
            catch (NotImplementedException notImpEx) // Do Not localize
            {
                Context.ShowInfoMessage(notImpEx.Message);
            }
            catch (OperationAbortedException abortEx)
            {
                Context.ShowInfoMessage(abortEx.Message);
            }
            catch (ValidationException validEx)
            {
                Context.ShowWarningMessage(validEx.Message);
            }
            catch (NoWriteAccessToDataException)
            {
                // Shows a fixed message about possibly locked data. The exception's own text is
                // not shown.
                Application.ApplicationContext.ShowWarningMessage(Core.Properties.Resources.DATA_ACCESSING_MIGHT_BE_LOCKED);
            }
            catch (BeldazaInvalidRasterUploadingException invalRaster)
            {
                Application.ApplicationContext.ShowErrorMessage(invalRaster.Message);
            }
            catch (RadolanConversionException conversionException)
            {
                Application.ApplicationContext.ShowErrorMessage(conversionException.Message);
            }
            catch (Exception exception)
            {
                // Handlers are matched in order, so any type not listed above ends here with its
                // full text.
                Context.ShowErrorMessage(exception.ToString());
            }
        }

        private bool IsLicensed()
        {
            return Extension.License.IsLicensed();
        }

        protected abstract void OnClicked();
    }
}
