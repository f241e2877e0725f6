/*
 * Internal contract exposing a parameterless UpdateTimeFrame operation.
 */
namespace Beldaza.Core.Animation
{
    interface IBeldazaVisualAnimationInternals
    {
        void UpdateTimeFrame();
    }
}
