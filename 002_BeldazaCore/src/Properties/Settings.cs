namespace Beldaza.Core.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Address of the update feed: {0} major and {1} minor version, {2} a suffix. It points at
        /// this machine.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8766/downloads/beldaza{0}{1}{2}.xml")]
        public string UpdateUrlTemplate
        {
            get { return ((string)(this["UpdateUrlTemplate"])); }
        }
    }
}
