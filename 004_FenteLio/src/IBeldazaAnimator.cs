/*
 * Declares an animator bound to a settable application and targets. It starts and stops the
 * animation, can run one animatable as static, and reports its progressor and whether it is
 * animating.
 */
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaAnimator
    {
        IBeldazaApplication Application { get; set; }
        IBeldazaAnimationTargets Targets { get; set; }


        void StartAnimation();
        void StartSingleAnimatableAsStatic(IBeldazaAnimatable animatable);
        IBeldazaAnimatableProgressor Progressor { get; }
        bool IsAnimating { get; }
        void StopAnimation();
    }
}
