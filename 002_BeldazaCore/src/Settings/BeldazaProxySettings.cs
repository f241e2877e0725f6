/*
 * Holds the proxy mode plus the host, port, user name and password, all nullable, and copies them
 * as one unit: Clone, AssignFrom and the two XML conversions each move all five values. Every
 * write goes through the property setters, which pass the value to the base class's
 * ChangePropertyWithNotifications. The port is kept as a string, so no range or number check
 * happens here.
 */
using Beldaza.Core.Settings.Xml;
using FenteLio;

namespace Beldaza.Core.Settings
{
    public class BeldazaProxySettings : BeldazaSettingsSet, IBeldazaProxySettings
    {
        /// <summary>
        /// Nullable, so a set can leave the proxy mode unset; two unset modes compare equal in
        /// Equals because lifted == treats two nulls as equal.
        /// </summary>
        private E_ProxySettings? m_proxySetting;
        public E_ProxySettings? ProxySetting
        {
            get { return m_proxySetting; }
            set { ChangePropertyWithNotifications(value, () => ProxySetting, newValue => m_proxySetting = newValue); }
        }

        private string m_proxyHost;
        public string ProxyHost
        {
            get { return m_proxyHost; }
            set { ChangePropertyWithNotifications(value, () => ProxyHost, newValue => m_proxyHost = newValue); }
        }

        private string m_proxyPort;
        public string ProxyPort
        {
            get { return m_proxyPort; }
            set { ChangePropertyWithNotifications(value, () => ProxyPort, newValue => m_proxyPort = newValue); }
        }

        private string m_proxyUsername;
        public string ProxyUsername
        {
            get { return m_proxyUsername; }
            set { ChangePropertyWithNotifications(value, () => ProxyUsername, newValue => m_proxyUsername = newValue); }
        }

        private string m_proxyPassword;
        public string ProxyPassword
        {
            get { return m_proxyPassword; }
            set { ChangePropertyWithNotifications(value, () => ProxyPassword, newValue => m_proxyPassword = newValue); }
        }

        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaProxySettings
            {
                ProxySetting = this.ProxySetting,
                ProxyHost = this.ProxyHost,
                ProxyPort = this.ProxyPort,
                ProxyUsername = this.ProxyUsername,
                ProxyPassword = this.ProxyPassword
            };
        }

        /// <summary>
        /// Copies field by field through the setters in declaration order. A null or differently
        /// typed argument throws InvalidCastException before any value changes.
        /// </summary>
        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            if (!(other is IBeldazaProxySettings))
            {
                throw new System.InvalidCastException(
                    "other parameter is expected to be IProxySettings");
            }
            var typedOther = (IBeldazaProxySettings)other;
            this.ProxySetting = typedOther.ProxySetting;
            this.ProxyHost = typedOther.ProxyHost;
            this.ProxyPort = typedOther.ProxyPort;
            this.ProxyUsername = typedOther.ProxyUsername;
            this.ProxyPassword = typedOther.ProxyPassword;
        }

        public override bool Equals(object obj)
        {
            // Accepts any IBeldazaProxySettings implementation, not only this class. Strings are
            // compared ordinally and case-sensitively, and null only equals null.
            if (!(obj is IBeldazaProxySettings))
            {
                return false;
            }
            var typedObj = (IBeldazaProxySettings)obj;
            return ProxySetting == typedObj.ProxySetting
                   && ProxyHost == typedObj.ProxyHost
                   && ProxyPort == typedObj.ProxyPort
                   && ProxyUsername == typedObj.ProxyUsername
                   && ProxyPassword == typedObj.ProxyPassword;
        }

        /// <summary>
        /// Combines per-field hashes with XOR, using 0 for each null. Equal fields cancel out: if
        /// host and user name are the same string, their two hashes XOR to 0, so such sets share a
        /// hash with sets where both are null.
        /// </summary>
        public override int GetHashCode()
        {
            return (ProxySetting.HasValue ? ProxySetting.GetHashCode() : 0)
                   ^ (ProxyHost != null ? ProxyHost.GetHashCode() : 0)
                   ^ (ProxyPort != null ? ProxyPort.GetHashCode() : 0)
                   ^ (ProxyUsername != null ? ProxyUsername.GetHashCode() : 0)
                   ^ (ProxyPassword != null ? ProxyPassword.GetHashCode() : 0);
        }

        internal BeldazaXmlProxySettings ToSerializableSettings()
        {
            return new BeldazaXmlProxySettings
            {
                ProxySetting = this.ProxySetting,
                ProxyHost = this.ProxyHost,
                ProxyPort = this.ProxyPort,
                ProxyUsername = this.ProxyUsername,
                ProxyPassword = this.ProxyPassword
            };
        }

        /// <summary>
        /// Overwrites every field, so whatever the XML object holds, including null, replaces the
        /// current value; a null argument throws NullReferenceException.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlProxySettings serializableSettings)
        {
            ProxySetting = serializableSettings.ProxySetting;
            ProxyHost = serializableSettings.ProxyHost;
            ProxyPort = serializableSettings.ProxyPort;
            ProxyUsername = serializableSettings.ProxyUsername;
            ProxyPassword = serializableSettings.ProxyPassword;
        }
    }
}
