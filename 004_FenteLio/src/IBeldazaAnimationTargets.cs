/*
 * Declares the animation targets: they are constructed, started with a progress bar and stopped.
 * They can be queried for a visually animatable and a progressor-bearing animatable, and they list
 * their animatables.
 */
using System.Collections.Generic;

namespace FenteLio
{
    public interface IBeldazaAnimationTargets
    {
        void ConstructAnimationTargets();
        void StartAnimation(MelvoMex.ISmartProgressBar progressBar);
        void StopAnimation();
        IBeldazaVisuallyAnimatable TryGetVisuallyAnimatable();
        IBeldazaAnimatableWithProgressor TryGetProgressable();
        IEnumerable<IBeldazaAnimatable> Animatables { get; }
    }
}
