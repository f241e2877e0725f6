/*
 * Implements a settings command that opens a settings editor on the application's settings and
 * tracks, through a temporary event subscription, whether the editor applied critical changes.
 * After a critical change it stops a running animation and informs the user. Any exception raised
 * along the way is caught in OnClicked and shown with its full text. Full demo mode is let through
 * without the base demo-mode validation.
 */
using System;
using Beldaza.Core.Settings;
using Beldaza.Extension.Properties;
using FenteLio;
using FenteLio.License;
using FenteLio.MelvoMex;
using MelvoMex.Gui;
using System.Runtime.InteropServices;
using Beldaza.Extension.Prototypes;

namespace Beldaza.Extension.Controls
{
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId(PROG_ID)]
    public class BeldazaSettingsCommand : BeldazaProtectedMxCommand
    {
        public BeldazaSettingsCommand()
        {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaSettingsCommand.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.Settings";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Message = Tooltip = Caption = Resources.BELDAZA_SETTINGS_COMMAND_CAPTION;
        }

        /// <summary>
        /// DemoModeFull returns early, so the base validation is skipped; every other value is
        /// passed on to the base class.
        /// </summary>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.DemoModeFull)
            {
                return;
            }

            base.ValidateDemoMode(demoMode);
        }

        protected override void OnClicked()
        {
            try
            {
                ChangeSettings();
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }

        private void ChangeSettings()
        {
            IBeldazaSettings settings = Extension.Application.Settings;

            bool criticalChangesHappened = false;
            bool isDatabaseCompromised = false;
            // The handler only writes captured locals. If the event fires several times,
            // criticalChangesHappened stays true while isDatabaseCompromised keeps the value from
            // the last event.
            EventHandler<BeldazaSettingsChangesArgs> criticalChangeHandler = (sender, args) =>
                                                                          {
                                                                              criticalChangesHappened = true;
                                                                              isDatabaseCompromised = args.ContainsDatabaseCompromisingChanges;
                                                                          };

            settings.CriticalChangesApplied += criticalChangeHandler;

            try
            {
                new BeldazaSettingsEditor { Owner = Extension.Application.ApplicationContext.ApplicationWnd }.EditSettings(settings);
            }
            finally
            {
                // Unsubscribing in finally detaches the handler even when EditSettings throws, so
                // later settings events no longer reach this finished call.
                settings.CriticalChangesApplied -= criticalChangeHandler;
            }

            if (!criticalChangesHappened)
                return;

            // The animator is stopped after any critical change. For example, with the animation
            // running and no database-compromising change, the user sees the critical-change
            // message, while a compromising change shows only the database message.
            bool animatorOn = Application.Logics.Animator.IsAnimating;
            if (animatorOn)
                Application.Logics.Animator.StopAnimation();

            if (isDatabaseCompromised)
            {
                Context.ShowInfoMessage(Resources.COMPROMISED_DATABASE);
            }
            else if (animatorOn)
            {
                Context.ShowInfoMessage(Resources.SETTINGS_CRITICAL_CHANGE_MESSAGE);
            }
        }

        /// <summary>
        /// Required GUID for the COM class
        /// </summary>
        public const string GUID = "072A673F-05D9-487f-9A92-4A6923C1B109";

        /// <summary>
        /// Required programmatic identifier for the COM class
        /// </summary>
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaSettingsCommand";
    }
}
