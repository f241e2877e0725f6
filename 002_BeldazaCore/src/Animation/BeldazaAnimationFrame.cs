/*
 * Keeps a snapshot of the animation start, end and current time copied from an animation context.
 * The values change only when Update is called, so readers see the state as of the last Update.
 * Before the first call all three hold default(DateTime), which equals DateTime.MinValue.
 */
using System;
using FenteLio;
using FenteLio.MelvoMex;
namespace Beldaza.Core.Animation
{
    public class BeldazaAnimationFrame : IBeldazaAnimationFrame, IBeldazaAnimationFrameInternals
    {
        public BeldazaAnimationFrame(IAnimationContext animationContext)
        {
            if (animationContext == null)
            {
                throw new ArgumentNullException("animationContext");
            }
            AnimationContext = animationContext;
        }

        private IAnimationContext AnimationContext { get; set; }

        #region IBeldazaAnimationFrame Members

        public DateTime AnimationStart { get; private set; }

        public DateTime AnimationEnd { get; private set; }

        public DateTime AnimationCurrent { get; private set; }

        public void Update()
        {
            // While playback is uninitialized, the context is not read at all. All three times are
            // set to DateTime.MinValue, and callers can test for that value.
            if (AnimationContext.IsPlayingUninitialized)
            {
                AnimationStart = DateTime.MinValue;
                AnimationEnd = DateTime.MinValue;
                AnimationCurrent = DateTime.MinValue;
            }
            else
            {
                AnimationStart = AnimationContext.AnimationStart;
                AnimationEnd = AnimationContext.AnimationEnd;
                AnimationCurrent = AnimationContext.CurrentAnimationTime;
            }
        }

        #endregion
    }
}
