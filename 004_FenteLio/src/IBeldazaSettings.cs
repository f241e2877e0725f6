using System;

namespace FenteLio
{
    /// <summary>
    /// The application's stored settings, loaded from and saved to the settings file.
    /// </summary>
    public interface IBeldazaSettings
    {
        IBeldazaSettingsVersion StoredSettings { get; }

        /// <summary>
        /// Takes over the given settings as the stored ones and tells of the changes.
        /// </summary>
        void Apply(IBeldazaSettingsVersion settings);
        void Save();
        void Load();

        /// <summary>
        /// Raised by Apply when the changes compromise the project database.
        /// </summary>
        event EventHandler<BeldazaSettingsChangesArgs> CriticalChangesApplied;
    }
}
