using System;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    /// <summary>
    /// Supplies the time window and validation for one animatable. SettingsEngine must be set
    /// before Settings or any Get method is used.
    /// </summary>
    public abstract class BeldazaAnimatableDefinition : IBeldazaAnimatableDefinition
    {
        public IBeldazaSettings SettingsEngine { get; set; }

        protected IBeldazaSettingsVersion Settings
        {
            get { return SettingsEngine.StoredSettings; }
        }

        /// <summary>
        /// Define an object when file processing are to be performed
        /// for this particular animation stage
        /// </summary>
        public IBeldazaFileChangeEventProcessor EventProcessor { get; protected set; }

        protected BeldazaAnimatableDefinition()
        {
        }

        public abstract DateTime GetAnimatableStart();

        public abstract DateTime GetAnimatableEnd();

        public abstract void ValidateAnimatable();
    }
}
