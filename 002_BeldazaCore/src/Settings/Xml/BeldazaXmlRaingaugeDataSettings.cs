/*
 * XML form of the rain gauge data settings. The source type and time zone are stored as enum
 * values, next to the URL, user name, password and initial catalog of an SQL server.
 */
using System;
using System.Xml.Serialization;
using FenteLio;

namespace Beldaza.Core.Settings.Xml
{
    [Serializable]
    public class BeldazaXmlRaingaugeDataSettings
    {
        [XmlElement("SourceType")]
        public RaingaugeDataSourceType SourceType { get; set; }

        [XmlElement("TimeZone")]
        public RaingaugeDataTimeZone TimeZone { get; set; }

        [XmlElement("UrlSqlServer")]
        public string UrlSqlServer { get; set; }

        [XmlElement("SqlUserName")]
        public string SqlUserName { get; set; }

        [XmlElement("SqlPassword")]
        public string SqlPassword { get; set; }

        [XmlElement("SqlInitialCatalog")]
        public string SqlInitialCatalog { get; set; }
    }
}
