using MelvoMex.Gui;
using FenteLio.MelvoMex;
using FenteLio;

namespace Beldaza.Core.Rain.Animatable
{
    /// <summary>
    /// Base-Class for Historic-Rain-Animatable and other generic animatables.
    /// </summary>
    internal abstract class BeldazaStaticRainAnimatable : BeldazaRainAnimatable
    {
        #region EventHandling
        /// <summary>
        /// Sealed and empty: static animations ignore file-system events, and subclasses cannot
        /// change that.
        /// </summary>
        public sealed override void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
        }
        #endregion

        #region Non-Essential Checks / Optimization
        protected override void DoCustomValidation()
        {
            // We don't do any specific Validation, since the settings of the Settings-Validator are unambigous enough.
        }
        #endregion
    }
}
