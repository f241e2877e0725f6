/*
 * Holds one settings value, a raster path, and converts it to and from the BeldazaXmlCosmoSettings
 * object used for XML. Its setter goes through the base class's ChangePropertyWithNotifications,
 * and Clone, AssignFrom and FromSerializableSettings all assign through that setter.
 */
using System;
using Beldaza.Core.Settings.Xml;
using FenteLio;

namespace Beldaza.Core.Settings
{
    class BeldazaCosmoSettings : BeldazaSettingsSet, IBeldazaCosmoSettings
    {
        private string m_rasterPath;
        public string RasterPath
        {
            get { return m_rasterPath; }
            set { ChangePropertyWithNotifications(value, () => RasterPath, newValue => m_rasterPath = newValue); }
        }

        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaCosmoSettings
            {
                RasterPath = this.RasterPath
            };
        }

        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            // A null argument also fails the is test and gets this InvalidCastException rather
            // than an ArgumentNullException.
            if (!(other is IBeldazaCosmoSettings))
            {
                throw new InvalidCastException("other parameter is expected to be IBeldazaCosmoSettings");
            }
            var typedOther = (IBeldazaCosmoSettings) other;
            RasterPath = typedOther.RasterPath;
        }

        /// <summary>
        /// Compares against any IBeldazaCosmoSettings, not just this class; the comparison is ordinal
        /// and case-sensitive.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is IBeldazaCosmoSettings))
            {
                return false;
            }
            var typedObj = (IBeldazaCosmoSettings)obj;
            return RasterPath == typedObj.RasterPath;
        }

        public override int GetHashCode()
        {
            // Null maps to 0, so two sets with no raster path, which Equals treats as equal, share
            // a hash code.
            if (RasterPath == null)
            {
                return 0;
            }
            return RasterPath.GetHashCode();
        }

        internal BeldazaXmlCosmoSettings ToSerializableSettings()
        {
            return new BeldazaXmlCosmoSettings
            {
                RasterPath = this.RasterPath
            };
        }

        /// <summary>
        /// Assigns through the property setter; a null argument throws NullReferenceException.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlCosmoSettings serializableSettings)
        {
            RasterPath = serializableSettings.RasterPath;
        }
    }
}
