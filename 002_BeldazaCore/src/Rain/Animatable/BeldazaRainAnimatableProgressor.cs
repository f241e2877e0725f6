/*
 * Drives a rain animation for one raster catalog element. Start checks that ElementToAnimate is
 * set, builds a BeldazaVisualAnimation from the shared animation context, plays it, and then
 * starts the base progressor; Stop undoes these steps in reverse order.
 */
using System;

using Beldaza.Core.Animation;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Animation.GUI;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Rain.Animatable
{
    public class BeldazaRainAnimatableProgressor : BeldazaAnimatableProgressor, IBeldazaRainAnimatableProgressor
    {
        public override IBeldazaAnimationProgressControl CreateControl()
        {
            return new BeldazaRainAnimationInfoControl();
        }

        private IAnimationContext AnimationContext
        {
            get
            {
                // Reading this property has a side effect: it sets the shared context's
                // TimeInterval to 5.0 when rasters come from files and to 60.0 otherwise, so each
                // Start picks up the current setting.
                Application.ApplicationContext.AnimationContext.TimeInterval = Application.Settings.StoredSettings.General.RasterDataSource == RasterDataSource.File ? 5.0 : 60.0;
                return Application.ApplicationContext.AnimationContext;
            }
        }

        public IRasterCatalogElement ElementToAnimate { get; set; }
        public IBeldazaVisualAnimation VisualAnimation { get; private set; }

        public override void Start()
        {
            Validate();

            // Each Start creates a new visual animation that is bound to the current
            // ElementToAnimate.
            VisualAnimation = new BeldazaVisualAnimation(AnimationContext) { ElementToAnimate = ElementToAnimate };
            VisualAnimation.Play();

            base.Start();
        }

        private void Validate()
        {
            if (ElementToAnimate == null)
            {
                throw new Exception("ElementToAnimate is null");
            }
        }

        public override void Stop()
        {
            // VisualAnimation is cleared after it is stopped, so
            // BeldazaDynamicRainAnimatable.UpdateAnimation sees null and skips the refresh.
            base.Stop();

            if (VisualAnimation != null)
            {
                VisualAnimation.Stop();
            }
            VisualAnimation = null;
        }
    }
}
