/*
 * Stores where rain gauge data comes from: a source type and a time zone, both enums, plus the SQL
 * server URL, user name, password and initial catalog. Clone, AssignFrom, ToSerializableSettings
 * and FromSerializableSettings each copy all six values, either to another
 * IBeldazaRaingaugeDataSettings or to the BeldazaXmlRaingaugeDataSettings object used for XML.
 * Writes go through the property setters and so through the base class's
 * ChangePropertyWithNotifications.
 */
using System;
using Beldaza.Core.Settings.Xml;
using FenteLio;

namespace Beldaza.Core.Settings
{
    public class BeldazaRaingaugeDataSettings : BeldazaSettingsSet, IBeldazaRaingaugeDataSettings
    {
        /// <summary>
        /// Copies all six values into a new instance through its setters. A new member must also be
        /// added here, in AssignFrom, in Equals, in GetHashCode and in both XML conversions, or
        /// copies drop it.
        /// </summary>
        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaRaingaugeDataSettings
            {
                SourceType = SourceType,
                TimeZone = TimeZone,
                UrlSqlServer = UrlSqlServer,
                SqlUserName = SqlUserName,
                SqlPassword = SqlPassword,
                SqlInitialCatalog = SqlInitialCatalog
            };
        }

        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            // A null argument fails this test too and gets InvalidCastException. The check runs
            // before any assignment, so a rejected call changes nothing.
            if (!(other is IBeldazaRaingaugeDataSettings))
            {
                throw new InvalidCastException("other parameter is expected to be IBeldazaRaingaugeDataSettings");
            }
            var typedOther = (IBeldazaRaingaugeDataSettings)other;
            this.SourceType = typedOther.SourceType;
            this.TimeZone = typedOther.TimeZone;
            this.UrlSqlServer = typedOther.UrlSqlServer;
            this.SqlUserName = typedOther.SqlUserName;
            this.SqlPassword = typedOther.SqlPassword;
            this.SqlInitialCatalog = typedOther.SqlInitialCatalog;
        }

        /// <summary>
        /// An enum field, so it starts at the enum's zero value rather than null and, unlike the
        /// strings, can never be missing.
        /// </summary>
        private RaingaugeDataTimeZone m_timeZone;
        public RaingaugeDataTimeZone TimeZone
        {
            get { return m_timeZone; }
            set { ChangePropertyWithNotifications(value, () => TimeZone, newValue => m_timeZone = newValue); }
        }

        private RaingaugeDataSourceType m_SourceType;
        public RaingaugeDataSourceType SourceType
        {
            get { return m_SourceType; }
            set { ChangePropertyWithNotifications(value, () => SourceType, newValue => m_SourceType = newValue); }
        }

        private string m_urlSqlServer;
        public string UrlSqlServer
        {
            get { return m_urlSqlServer; }
            set { ChangePropertyWithNotifications(value, () => UrlSqlServer, newValue => m_urlSqlServer = newValue); }
        }

        private string m_sqlUserName;
        public string SqlUserName
        {
            get { return m_sqlUserName; }
            set { ChangePropertyWithNotifications(value, () => SqlUserName, newValue => m_sqlUserName = newValue); }
        }

        private string m_sqlPassword;
        public string SqlPassword
        {
            get { return m_sqlPassword; }
            set { ChangePropertyWithNotifications(value, () => SqlPassword, newValue => m_sqlPassword = newValue); }
        }

        private string m_sqlInitialCatalog;
        public string SqlInitialCatalog
        {
            get { return m_sqlInitialCatalog; }
            set { ChangePropertyWithNotifications(value, () => SqlInitialCatalog, newValue => m_sqlInitialCatalog = newValue); }
        }

        /// <summary>
        /// Compares with any IBeldazaRaingaugeDataSettings, not only this class. Enums compare by
        /// value, and strings compare ordinally and case-sensitively.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is IBeldazaRaingaugeDataSettings))
            {
                return false;
            }
            var typedObj = (IBeldazaRaingaugeDataSettings)obj;
            return SourceType == typedObj.SourceType
                && TimeZone == typedObj.TimeZone
                && UrlSqlServer == typedObj.UrlSqlServer
                && SqlUserName == typedObj.SqlUserName
                && SqlPassword == typedObj.SqlPassword
                && SqlInitialCatalog == typedObj.SqlInitialCatalog;
        }

        /// <summary>
        /// The enums are never null, so their hashes are used directly, while each null string adds
        /// 0; the parts are combined with XOR.
        /// </summary>
        public override int GetHashCode()
        {
            return (SourceType.GetHashCode())
                   ^ (TimeZone.GetHashCode())
                   ^ (UrlSqlServer != null ? UrlSqlServer.GetHashCode() : 0)
                   ^ (SqlUserName != null ? SqlUserName.GetHashCode() : 0)
                   ^ (SqlPassword != null ? SqlPassword.GetHashCode() : 0)
                   ^ (SqlInitialCatalog != null ? SqlInitialCatalog.GetHashCode() : 0);
        }

        /// <summary>
        /// Builds a new XML object from the current values; the password is copied like any other
        /// field.
        /// </summary>
        internal BeldazaXmlRaingaugeDataSettings ToSerializableSettings()
        {
            return new BeldazaXmlRaingaugeDataSettings
            {
                SourceType = SourceType,
                TimeZone = TimeZone,
                UrlSqlServer = UrlSqlServer,
                SqlUserName = SqlUserName,
                SqlPassword = SqlPassword,
                SqlInitialCatalog = SqlInitialCatalog
            };
        }

        /// <summary>
        /// Assigns every field, so whatever the XML object holds, including null strings, replaces
        /// the current values; a null argument throws NullReferenceException at the first line.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlRaingaugeDataSettings serializableSettings)
        {
            SourceType = serializableSettings.SourceType;
            TimeZone = serializableSettings.TimeZone;
            UrlSqlServer = serializableSettings.UrlSqlServer;
            SqlUserName = serializableSettings.SqlUserName;
            SqlPassword = serializableSettings.SqlPassword;
            SqlInitialCatalog = serializableSettings.SqlInitialCatalog;
        }
    }
}
