/*
 * Base for objects that drive an animation run and supply its progress control. Start locks
 * customization of the application context with a filter from CreateCustomizationFilter. Stop
 * unlocks it with the same key, and any exception from unlocking is written to the trace and
 * swallowed, so Dispose still completes. Dispose calls Stop and then Dispose(true), which
 * suppresses finalization. The finalizer only calls Dispose(false), which does nothing here, so
 * customization is unlocked only through Dispose or an explicit Stop. GetAnimationTypeName maps
 * the stored animation mode to a display label.
 */
using System;
using System.Diagnostics;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Animation.Animatables
{
    public abstract class BeldazaAnimatableProgressor : IBeldazaAnimatableProgressor, IDisposable
    {
        /// <summary>
        /// Start and Stop pass this same value to lock and unlock customization.
        /// </summary>
        private const string CUSTOMIZATION_PASSWORD = "BELDAZA Animation";

        ~BeldazaAnimatableProgressor()
        {
            Dispose(false);
        }

        #region Properties

        public IBeldazaApplication Application { get; set; }

        public AnimationMode AnimationMode
        {
            get { return Application.Settings.StoredSettings.General.AnimationMode; }
        }

        public IBeldazaAnimator Animator
        {
            get { return Application.Logics.Animator; }
        }

        #endregion

        #region API

        public string GetAnimationTypeName()
        {
            return GetAnimationTypeName(AnimationMode);
        }


        public abstract IBeldazaAnimationProgressControl CreateControl();
        #endregion

        private string GetAnimationTypeName(AnimationMode animationMode)
        {
            switch (animationMode)
            {
                case AnimationMode.StillFrame:
                    // StillFrame has no type label, so an empty string is shown.
                    return String.Empty;
                case AnimationMode.Historical:
                    return Resources.ANIMATION_MODE_HISTORICAL;
                case AnimationMode.Realtime:
                    return Resources.ANIMATION_MODE_REALTIME;
                case AnimationMode.Forecast:
                    return Resources.ANIMATION_MODE_FORECAST;
                default:
                    // Any mode other than these four throws instead of producing a label.
                    throw new ArgumentOutOfRangeException("animationMode");
            }
        }

        private ESRI.ArcGIS.Framework.ICustomizationFilter CreateCustomizationFilter()
        {
            return new BeldazaNoTimeSliderCustomizationFilter
                       {
                           ApplicationContext = Application.ApplicationContext
                       };
        }

        public virtual void Start()
        {
            Application.ApplicationContext.LockCustomization(CUSTOMIZATION_PASSWORD, CreateCustomizationFilter());
        }

        public virtual void Stop()
        {
            try
            {
                Application.ApplicationContext.UnlockCustomization(CUSTOMIZATION_PASSWORD);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public void Dispose()
        {
            Stop();
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }
    }
}
