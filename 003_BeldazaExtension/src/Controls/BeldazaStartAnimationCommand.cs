/*
 * Implements a toggle command that starts the animator when it is idle and stops it when it is
 * running. Its checked state and caption are both derived from the animator's current state.
 * Starting requires the extension to be licensed, and validation failures are shown as warnings.
 */
using Beldaza.Extension.Properties;
using FenteLio.MelvoMex;
using MelvoMex.Gui;
using System;
using System.Runtime.InteropServices;

namespace Beldaza.Extension.Controls
{
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId(PROG_ID)]
    public class BeldazaStartAnimationCommand : BeldazaProjectDependentBeldazaCommand
    {
        public BeldazaStartAnimationCommand()
        {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaStartAnimationCommand.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.StartAnimation";
        }

        public override void ResetCaptionMessageTooltip()
        {
            if (IsChecked)
            {
                Message = Tooltip = Caption = Resources.BELDAZA_STOP_ANIMATION_COMMAND_CAPTION;
            }
            else
            {
                Message = Tooltip = Caption = Resources.BELDAZA_START_ANIMATION_COMMAND_CAPTION;
            }
        }

        protected override bool IsChecked
        {
            get
            {
                // Reads the state live instead of storing it, and reports unchecked while
                // Application is null; the setter ignores assigned values.
                return Application != null && Application.Logics.Animator.IsAnimating;
            }
            set
            {
            }
        }

        protected override void OnClicked()
        {
            try
            {
                // The running state, not IsChecked, picks the action, so a null Application throws
                // here and is reported by the catch below.
                if (!Application.Logics.Animator.IsAnimating)
                {
                    StartAnimation();
                }
                else
                {
                    StopAnimation();
                }
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }

            // Runs even when the toggle failed, so the caption matches the animator state read
            // afterwards.
            ResetCaptionMessageTooltip();
        }

        private void StopAnimation()
        {
            Application.Logics.Animator.StopAnimation();
        }

        private void StartAnimation()
        {
            try
            {
                // An unlicensed extension returns silently here. A ValidationException becomes a
                // warning showing only its message, while other exceptions reach OnClicked and are
                // shown in full.
                if (!Extension.IsLicensed())
                    return;

                Application.Logics.Animator.StartAnimation();
            }
            catch (ValidationException e)
            {
                Application.ApplicationContext.ShowWarningMessage(e.Message);
            }
        }

        /// <summary>
        /// Required GUID for the COM class
        /// </summary>
        public const string GUID = "459A3314-9622-430a-9E99-19B6B07398E8";

        /// <summary>
        /// Required programmatic identifier for the COM class
        /// </summary>
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaStartAnimationCommand";
    }
}
