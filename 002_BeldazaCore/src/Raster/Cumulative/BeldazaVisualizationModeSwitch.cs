/*
 * Toggles the stored presentation between rain intensity and cumulative rainfall and saves the
 * settings. While an animation runs, it stops the animation, toggles, then starts it again. Any
 * value other than RainIntensity, None included, becomes RainIntensity. Application must be set
 * before use.
 */
using FenteLio;

namespace Beldaza.Core.Raster.Cumulative
{
    /// <summary>
    /// Switches the data presentation between rain intensity and cumulative rainfall.
    /// </summary>
    public class BeldazaVisualizationModeSwitch
    {
        #region Implementation

        public IBeldazaApplication Application { get; set; }

        private IBeldazaSettingsVersion Settings
        {
            get { return this.Application.Settings.StoredSettings; }
        }

        private IBeldazaApplicationLogics Logics
        {
            get
            {
                return this.Application.Logics;
            }
        }
        #endregion

        public void SwitchVisualizationMode()
        {
            // Stopping and restarting means the animation starts again under the new presentation.
            if (Application.Logics.Animator.IsAnimating)
            {
                SwitchForRunningAnimation();
            }
            else
            {
                SwitchModeInSettings();
            }
        }

        private void SwitchModeInSettings()
        {
            Settings.General.Presentation = Settings.General.Presentation == DataPresentation.RainIntensity
                                          ? DataPresentation.CumulativeRainfall
                                          : DataPresentation.RainIntensity;

            // Saves straight away, so the new presentation is stored even when no animation is
            // running.
            Application.Settings.Save();
        }

        private void SwitchForRunningAnimation()
        {
            Logics.Animator.StopAnimation();
            SwitchModeInSettings();
            Logics.Animator.StartAnimation();
        }

    }
}
