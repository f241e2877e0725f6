/*
 * Holds the historic data settings: paths to the raster data, the point measurements and a
 * cumulative symbology settings file, plus start and end times for the raster, diagram and
 * point-measurement periods. Every date setter first passes its value through RemoveSeconds, so
 * each stored time falls on a whole minute. It then hands the value to the inherited
 * ChangePropertyWithNotifications with a lambda that writes the field. Because the setters do the
 * truncation, Clone, AssignFrom and FromSerializableSettings store minute-aligned values without
 * truncating anything themselves. The properties are marked XmlIgnore, and
 * BeldazaXmlHistoricSettings carries the values for XML, with each null time written as
 * default(DateTime).
 */
using System;
using System.Xml.Serialization;
using FenteLio;
using Beldaza.Core.Settings.Xml;

namespace Beldaza.Core.Settings
{
    [Serializable]
    public class BeldazaHistoricSettings : BeldazaSettingsSet, IBeldazaHistoricSettings
    {
        #region Fields

        private string m_rasterPath;
        private string m_pointMeasurementsPath;

        /// <summary>
        /// Each pair is a nullable start and end, and null means the time is not set. The setters
        /// truncate these values to the minute, and no ordering between start and end is enforced
        /// in this class.
        /// </summary>
        private DateTime? m_rasterPeriodStart;
        private DateTime? m_rasterPeriodEnd;

        private DateTime? m_diagramPeriodStart;
        private DateTime? m_diagramPeriodEnd;

        private DateTime? m_pointMeasurementsPeriodStart;
        private DateTime? m_pointMeasurementsPeriodEnd;

        private string m_cummulativeSymbologySettingsFilePath;

        #endregion Fields

        #region Properties
       [XmlIgnore]
        public string RasterPath
        {
            get { return m_rasterPath; }
            set
            {
                ChangePropertyWithNotifications(value, () => RasterPath, newValue => m_rasterPath = newValue);
            }
        }

        [XmlIgnore]
        public string PointMeasurementsPath
        {
            get { return m_pointMeasurementsPath; }
            set
            {
                ChangePropertyWithNotifications(value, () => PointMeasurementsPath, newValue => m_pointMeasurementsPath = newValue);
            }
        }

        [XmlIgnore]
        public DateTime? RasterPeriodStart
        {
            get { return m_rasterPeriodStart; }
            set
            {
                // Truncation happens before the base-class call, so the value that gets stored is
                // already minute-aligned: assigning 08:15:40 stores 08:15:00.
                ChangePropertyWithNotifications(RemoveSeconds(value), () => RasterPeriodStart, newValue => m_rasterPeriodStart = newValue);
            }
        }

        [XmlIgnore]
        public DateTime? RasterPeriodEnd
        {
            get { return m_rasterPeriodEnd; }
            set
            {
                ChangePropertyWithNotifications(RemoveSeconds(value), () => RasterPeriodEnd, newValue => m_rasterPeriodEnd = newValue);
            }
        }

        [XmlIgnore]
        public DateTime? DiagramPeriodStart
        {
            get { return m_diagramPeriodStart; }
            set
            {
                ChangePropertyWithNotifications(RemoveSeconds(value), () => DiagramPeriodStart, newValue => m_diagramPeriodStart = newValue);
            }
        }

        [XmlIgnore]
        public DateTime? DiagramPeriodEnd
        {
            get { return m_diagramPeriodEnd; }
            set
            {
                ChangePropertyWithNotifications(RemoveSeconds(value), () => DiagramPeriodEnd, newValue => m_diagramPeriodEnd = newValue);
            }
        }

        [XmlIgnore]
        public DateTime? PointMeasurementsPeriodStart
        {
            get { return m_pointMeasurementsPeriodStart; }
            set
            {
                ChangePropertyWithNotifications(RemoveSeconds(value), () => PointMeasurementsPeriodStart, newValue => m_pointMeasurementsPeriodStart = newValue);
            }
        }

        [XmlIgnore]
        public DateTime? PointMeasurementsPeriodEnd
        {
            get { return m_pointMeasurementsPeriodEnd; }
            set
            {
                ChangePropertyWithNotifications(RemoveSeconds(value), () => PointMeasurementsPeriodEnd, newValue => m_pointMeasurementsPeriodEnd = newValue);
            }
        }

        [XmlIgnore]
        public string CummulativeSymbologySettingsFilePath
        {
            get { return m_cummulativeSymbologySettingsFilePath; }
            set
            {
                ChangePropertyWithNotifications(value, () => CummulativeSymbologySettingsFilePath, newValue => m_cummulativeSymbologySettingsFilePath = newValue);
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns null unchanged, and returns a value whose seconds and milliseconds are both zero
        /// as it is. Any other value is rebuilt from its year, month, day, hour and minute, so
        /// 14:37:45.250 becomes 14:37:00 on the same day. The constructor used takes no
        /// DateTimeKind, so a rebuilt value has Kind Unspecified, while a value returned as it is
        /// keeps its original Kind.
        /// </summary>
        private static DateTime? RemoveSeconds(DateTime? value)
        {
            if (value.HasValue)
            {
                if (value.Value.Second > 0 || value.Value.Millisecond>0)
                {
                    value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, 0);
                }
            }
            return value;
        }
        /// <summary>
        /// Copying through the setters applies RemoveSeconds again, which leaves the already
        /// truncated values unchanged.
        /// </summary>
        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaHistoricSettings()
                       {
                           PointMeasurementsPeriodEnd = PointMeasurementsPeriodEnd,
                           PointMeasurementsPeriodStart = PointMeasurementsPeriodStart,
                           DiagramPeriodEnd = DiagramPeriodEnd,
                           DiagramPeriodStart = DiagramPeriodStart,
                           PointMeasurementsPath = PointMeasurementsPath,
                           RasterPath = RasterPath,
                           CummulativeSymbologySettingsFilePath = CummulativeSymbologySettingsFilePath,
                           RasterPeriodEnd = RasterPeriodEnd,
                           RasterPeriodStart = RasterPeriodStart
                       };
        }

        /// <summary>
        /// Any IBeldazaHistoricSettings implementation is accepted. Incoming dates are truncated to
        /// the minute through the setters.
        /// </summary>
        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            if (!(other is IBeldazaHistoricSettings))
            {
                throw new InvalidCastException("other parameter is expected to be IBeldazaHistoricSettings");
            }

            var otherHistoricSettings = (IBeldazaHistoricSettings)other;

            PointMeasurementsPeriodEnd = otherHistoricSettings.PointMeasurementsPeriodEnd;
            PointMeasurementsPeriodStart = otherHistoricSettings.PointMeasurementsPeriodStart;
            DiagramPeriodEnd = otherHistoricSettings.DiagramPeriodEnd;
            DiagramPeriodStart = otherHistoricSettings.DiagramPeriodStart;
            PointMeasurementsPath = otherHistoricSettings.PointMeasurementsPath;
            RasterPath = otherHistoricSettings.RasterPath;
            CummulativeSymbologySettingsFilePath = otherHistoricSettings.CummulativeSymbologySettingsFilePath;
            RasterPeriodEnd = otherHistoricSettings.RasterPeriodEnd;
            RasterPeriodStart = otherHistoricSettings.RasterPeriodStart;
        }

        /// <summary>
        /// Compares the raster and point-measurement paths and the raster period bounds. The
        /// diagram and point-measurement periods and the symbology file path take no part. Nullable
        /// DateTime == is true for two nulls and otherwise compares ticks, ignoring Kind.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is IBeldazaHistoricSettings))
                return false;
            IBeldazaHistoricSettings hs = (IBeldazaHistoricSettings)obj;
            return RasterPath == hs.RasterPath && PointMeasurementsPath == hs.PointMeasurementsPath
                && RasterPeriodStart == hs.RasterPeriodStart && RasterPeriodEnd == hs.RasterPeriodEnd;
        }

        /// <summary>
        /// Uses only the two paths, and Equals compares both of them, so settings that compare
        /// equal hash alike. A null path contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            return (RasterPath != null ? RasterPath.GetHashCode() : 0) ^
                   (PointMeasurementsPath != null ? PointMeasurementsPath.GetHashCode() : 0);
        }

        /// <summary>
        /// GetValueOrDefault turns each unset period bound into DateTime.MinValue, so the
        /// serializable object carries a DateTime for every bound even when none was set. The paths
        /// are copied as they are, including null.
        /// </summary>
        internal BeldazaXmlHistoricSettings ToSerializableSettings()
        {
            var serializableSettings = 
                new BeldazaXmlHistoricSettings()
                    {
                        PointMeasurementsPeriodEnd = PointMeasurementsPeriodEnd.GetValueOrDefault(),
                        PointMeasurementsPeriodStart = PointMeasurementsPeriodStart.GetValueOrDefault(),
                        DiagramPeriodEnd = DiagramPeriodEnd.GetValueOrDefault(),
                        DiagramPeriodStart = DiagramPeriodStart.GetValueOrDefault(),
                        PointMeasurementsPath = PointMeasurementsPath,
                        CummulativeSymbologySettingsFilePath = CummulativeSymbologySettingsFilePath,
                        RasterPath = RasterPath,
                        RasterPeriodEnd = RasterPeriodEnd.GetValueOrDefault(),
                        RasterPeriodStart = RasterPeriodStart.GetValueOrDefault()
                    };
            return serializableSettings;
        }

        /// <summary>
        /// Each value passes through its setter, so the times read back are truncated to the
        /// minute. A bound written as DateTime.MinValue because it was null comes back as that
        /// non-null value, not as null.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlHistoricSettings serializableSettings)
        {
            PointMeasurementsPeriodEnd = serializableSettings.PointMeasurementsPeriodEnd;
            PointMeasurementsPeriodStart = serializableSettings.PointMeasurementsPeriodStart;
            DiagramPeriodEnd = serializableSettings.DiagramPeriodEnd;
            DiagramPeriodStart = serializableSettings.DiagramPeriodStart;
            PointMeasurementsPath = serializableSettings.PointMeasurementsPath;
            CummulativeSymbologySettingsFilePath = serializableSettings.CummulativeSymbologySettingsFilePath;
            RasterPath = serializableSettings.RasterPath;
            RasterPeriodEnd = serializableSettings.RasterPeriodEnd;
            RasterPeriodStart = serializableSettings.RasterPeriodStart;
        }
        #endregion Methods
    }
}
