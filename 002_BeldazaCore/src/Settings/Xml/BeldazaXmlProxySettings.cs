/*
 * XML form of the proxy settings. The proxy mode is nullable, so a file may carry no mode, and the
 * port is kept as text rather than as a number.
 */
using System;
using System.Xml.Serialization;
using FenteLio;

namespace Beldaza.Core.Settings.Xml
{
    [Serializable]
    public class BeldazaXmlProxySettings
    {
        [XmlElement("ProxySetting")]
        public E_ProxySettings? ProxySetting { get; set; }

        [XmlElement("ProxyHost")]
        public string ProxyHost { get; set; }

        [XmlElement("ProxyPort")]
        public string ProxyPort { get; set; }

        [XmlElement("ProxyUsername")]
        public string ProxyUsername { get; set; }

        [XmlElement("ProxyPassword")]
        public string ProxyPassword { get; set; }
    }
}
