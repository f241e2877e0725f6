/*
 * Drives playback of a raster catalog layer through an animation context. A paused flag makes Play
 * resume playback rather than start it again. UpdateTimeFrame refreshes the animation tracks and
 * always leaves playback running.
 */
using System;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Animation
{
    public class BeldazaVisualAnimation : IBeldazaVisualAnimation,
        IBeldazaVisualAnimationInternals
    {
        //ctor
        public BeldazaVisualAnimation(IAnimationContext animationContext)
        {
            // The context is mandatory; the animation frame is bound to the same context.
            if(animationContext==null)
                throw new ArgumentNullException("animationContext");
            AnimationContext = animationContext;
            AnimationFrame = new BeldazaAnimationFrame(animationContext);
        }

        private IAnimationContext AnimationContext { get; set; }

        //API
        public IRasterCatalogElement ElementToAnimate { get; set; }

        /// <summary>
        /// Validate throws if there is no element or layer. The local paused flag, not the context
        /// state, decides between resuming and starting.
        /// </summary>
        public void Play()
        {
            Validate();
            if(IsPaused)
                AnimationContext.ResumeAnimation();
            else
                AnimationContext.StartAnimation(ElementToAnimate.RasterCatalogLayer);
            IsPaused = false;
        }

        private void Validate()
        {
            if (ElementToAnimate == null)
                throw new InvalidOperationException("No element is specified to animate");
            if (ElementToAnimate.RasterCatalogLayer == null)
                throw new InvalidOperationException("Element contains no layer to animate");
        }

        public void Pause()
        {
             // The flag is set before pausing, so the next Play resumes.
             IsPaused = true;
             AnimationContext.PauseAnimation();
        }

        private bool IsPaused { get; set; }

        public void Stop()
        {
            AnimationContext.StopAnimation();
            IsPaused = false;
        }

        /// <summary>
        /// An uninitialized context is simply started. Otherwise running playback is paused first,
        /// the tracks are rebuilt, and Play resumes, even if the user had paused.
        /// </summary>
        public void UpdateTimeFrame()
        {
            if(AnimationContext.IsPlayingUninitialized)
            {
                Play();
                return;
            }
            if (!IsAnimationPaused)
                Pause();
            AnimationContext.UpdateAnimationTracks(ElementToAnimate.RasterCatalogLayer);
            Play();
        }

        //internals
        private IBeldazaAnimationFrame AnimationFrame {get;set;}

        /// <summary>
        /// Refreshes and returns the same frame instance on every call.
        /// </summary>
        public IBeldazaAnimationFrame GetCurrentAnimationFrame()
        {
            ((IBeldazaAnimationFrameInternals)AnimationFrame).Update();
            return AnimationFrame;
        }

        /// <summary>
        /// Uninitialized playback counts as paused.
        /// </summary>
        public bool IsAnimationPaused
        {
            get
            {
                return AnimationContext.IsPlayingUninitialized ||
                    AnimationContext.IsPlayingPaused;
            }
        }
    }
}
