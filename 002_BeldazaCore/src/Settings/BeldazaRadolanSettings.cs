/*
 * Keeps four string settings, a raster path, a raw data path and two URLs, and moves them between
 * this object, other IBeldazaRadolanSettings instances and the BeldazaXmlRadolanSettings object
 * used for XML. Every property write passes through the base class's
 * ChangePropertyWithNotifications, so Clone, AssignFrom and FromSerializableSettings take the same
 * path as a caller setting a property.
 */
using System;
using FenteLio;
using Beldaza.Core.Settings.Xml;

namespace Beldaza.Core.Settings
{
    public class BeldazaRadolanSettings : BeldazaSettingsSet, IBeldazaRadolanSettings
    {
        private string m_rasterPath;
        public string RasterPath
        {
            get { return m_rasterPath; }
            set { ChangePropertyWithNotifications(value, () => RasterPath, newValue => m_rasterPath = newValue); }
        }

        private string m_rawDataPath;
        public string RawDataPath
        {
            get { return m_rawDataPath; }
            set { ChangePropertyWithNotifications(value, () => RawDataPath, newValue => m_rawDataPath = newValue); }
        }

        private string m_urlRecent;
        public string UrlRecent
        {
            get { return m_urlRecent; }
            set { ChangePropertyWithNotifications(value, () => UrlRecent, newValue => m_urlRecent = newValue); }
        }

        private string m_urlHistoric;
        public string UrlHistoric
        {
            get { return m_urlHistoric; }
            set { ChangePropertyWithNotifications(value, () => UrlHistoric, newValue => m_urlHistoric = newValue); }
        }

        /// <summary>
        /// The copy is built with an object initializer, so each value is assigned through its
        /// setter on the fresh instance. The strings are shared, which is harmless because they are
        /// immutable.
        /// </summary>
        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaRadolanSettings
            {
                RasterPath = this.RasterPath,
                RawDataPath = this.RawDataPath,
                UrlRecent = this.UrlRecent,
                UrlHistoric = this.UrlHistoric
            };
        }

        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            // Rejects null and every type that does not implement IBeldazaRadolanSettings before
            // any field is touched, so a failed call leaves this set unchanged.
            if (!(other is IBeldazaRadolanSettings))
            {
                throw new InvalidCastException(
                    "other parameter is expected to be IBeldazaRadolanSettings");
            }
            var typedOther = (IBeldazaRadolanSettings)other;
            this.RasterPath = typedOther.RasterPath;
            this.RawDataPath = typedOther.RawDataPath;
            this.UrlRecent = typedOther.UrlRecent;
            this.UrlHistoric = typedOther.UrlHistoric;
        }

        public override bool Equals(object obj)
        {
            // The is test also returns false for null. Field comparison uses string ==, which is
            // ordinal and case-sensitive, so paths that differ only in letter case are unequal.
            if (!(obj is IBeldazaRadolanSettings))
            {
                return false;
            }
            var typedObj = (IBeldazaRadolanSettings)obj;
            return RasterPath == typedObj.RasterPath
                   && RawDataPath == typedObj.RawDataPath
                   && UrlRecent == typedObj.UrlRecent
                   && UrlHistoric == typedObj.UrlHistoric;
        }

        /// <summary>
        /// XOR of the four string hashes, with 0 for each null, so sets that Equals calls equal
        /// always hash alike; all four null gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            return (RasterPath != null ? RasterPath.GetHashCode() : 0)
                   ^ (RawDataPath != null ? RawDataPath.GetHashCode() : 0)
                   ^ (UrlRecent != null ? UrlRecent.GetHashCode() : 0)
                   ^ (UrlHistoric != null ? UrlHistoric.GetHashCode() : 0);
        }

        internal BeldazaXmlRadolanSettings ToSerializableSettings()
        {
            return new BeldazaXmlRadolanSettings
            {
                RasterPath = this.RasterPath,
                RawDataPath = this.RawDataPath,
                UrlRecent = this.UrlRecent,
                UrlHistoric = this.UrlHistoric
            };
        }

        internal void FromSerializableSettings(BeldazaXmlRadolanSettings serializableSettings)
        {
            RasterPath = serializableSettings.RasterPath;
            RawDataPath = serializableSettings.RawDataPath;
            UrlRecent = serializableSettings.UrlRecent;
            UrlHistoric = serializableSettings.UrlHistoric;
        }
    }
}
