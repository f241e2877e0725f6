using System.IO;
using Beldaza.Core.Framework;
using Beldaza.Core.Settings;
using Beldaza.Core.Settings.Xml;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// The program's settings with their file at a path of the test's own; until the file is
    /// there, loading keeps the settings as they stand.
    /// </summary>
    internal class SettingsAtPath : BeldazaSettings
    {
        public string FilePath;

        protected override BeldazaXmlSettings LoadSerializableSettings(BeldazaApplicationDataRepository applicationDataRepository)
        {
            return File.Exists(FilePath) ? BeldazaXmlSettings.Load(FilePath) : ((BeldazaSettingsVersion) StoredSettings).ToSerializableSettings();
        }

        protected override void SaveSerializableSettings(BeldazaXmlSettings serializableSettings, BeldazaApplicationDataRepository applicationDataRepository)
        {
            serializableSettings.Save(FilePath);
        }
    }
}
