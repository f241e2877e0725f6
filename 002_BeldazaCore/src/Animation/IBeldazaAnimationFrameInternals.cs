/*
 * Internal contract exposing a parameterless Update on an animation frame.
 */
namespace Beldaza.Core.Animation
{
    internal interface IBeldazaAnimationFrameInternals
    {
        void Update();
    }
}
