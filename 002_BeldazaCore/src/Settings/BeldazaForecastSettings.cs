/*
 * Holds the forecast settings: two raster source paths and three nullable period durations, each
 * starting at three hours. Every setter passes its value to the inherited
 * ChangePropertyWithNotifications along with a lambda that writes the backing field, so the field
 * changes only inside that call. The properties are marked XmlIgnore. Persistence goes through
 * ToSerializableSettings and FromSerializableSettings instead, which turn each duration into a
 * whole number of minutes in BeldazaXmlForecastSettings and back. Clone and AssignFrom copy all
 * five values through the same setters.
 */
using System;
using System.Xml.Serialization;
using FenteLio;
using Beldaza.Core.Settings.Xml;

namespace Beldaza.Core.Settings
{
    [Serializable]
    public class BeldazaForecastSettings : BeldazaSettingsSet, IBeldazaForecastSettings
    {
        #region Fields

        private string m_realtimeRasterPath;
        private string m_forecastRasterPath;

        #endregion Fields

        #region Properties

        [XmlIgnore]
        public string RealtimeRasterPath
        {
            get { return m_realtimeRasterPath; }
            set
            {
                // The expression names the property for the base-class call, and the lambda is the
                // only place the field is written; every setter in this class follows the same
                // shape.
                ChangePropertyWithNotifications(value, () => RealtimeRasterPath, newValue => m_realtimeRasterPath = newValue);
            }
        }

        [XmlIgnore]
        public string ForecastRasterPath
        {
            get { return m_forecastRasterPath; }
            set
            {
                ChangePropertyWithNotifications(value, () => ForecastRasterPath, newValue => m_forecastRasterPath = newValue);
            }
        }

        /// <summary>
        /// Starts at three hours, as do the other two durations. Null is allowed and is written as
        /// zero minutes by ToSerializableSettings.
        /// </summary>
        private TimeSpan? m_realTimeRasterPeriodDuration = TimeSpan.FromHours(3);
        [XmlIgnore]
        public TimeSpan? RealTimeRasterPeriodDuration
        {
            get { return m_realTimeRasterPeriodDuration; }
            set
            {
                ChangePropertyWithNotifications(value, () => RealTimeRasterPeriodDuration, newValue => m_realTimeRasterPeriodDuration = newValue);
            }
        }

        private TimeSpan? m_forecastRasterPeriodDuration = TimeSpan.FromHours(3);
       [XmlIgnore]
        public TimeSpan? ForecastRasterPeriodDuration
        {
            get { return m_forecastRasterPeriodDuration; }
            set
            {
                ChangePropertyWithNotifications(value, () => ForecastRasterPeriodDuration, newValue => m_forecastRasterPeriodDuration = newValue);
            }
        }

        private TimeSpan? m_diagramPeriodDuration = TimeSpan.FromHours(3);
        [XmlIgnore]
        public TimeSpan? DiagramPeriodDuration
        {
            get { return m_diagramPeriodDuration; }
            set
            {
                ChangePropertyWithNotifications(value, () => DiagramPeriodDuration, newValue => m_diagramPeriodDuration = newValue);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds a new instance through an object initializer, so each value passes through its
        /// setter on the new object. Strings and nullable TimeSpans cannot be changed in place, so
        /// the copy shares nothing mutable with the original.
        /// </summary>
        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaForecastSettings()
                       {
                           RealtimeRasterPath = RealtimeRasterPath, ForecastRasterPath = ForecastRasterPath,
                           RealTimeRasterPeriodDuration = RealTimeRasterPeriodDuration,
                           ForecastRasterPeriodDuration = ForecastRasterPeriodDuration,
                           DiagramPeriodDuration = DiagramPeriodDuration
                       };
        }

        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            // Any IBeldazaForecastSettings implementation is accepted, not only this class.
            if (!(other is IBeldazaForecastSettings))
            {
                throw new InvalidCastException("other parameter is expected to be IBeldazaForecastSettings");
            }

            var otherForecastSettings = (IBeldazaForecastSettings)other;

            RealtimeRasterPath = otherForecastSettings.RealtimeRasterPath;
            ForecastRasterPath = otherForecastSettings.ForecastRasterPath;
            RealTimeRasterPeriodDuration = otherForecastSettings.RealTimeRasterPeriodDuration;
            ForecastRasterPeriodDuration = otherForecastSettings.ForecastRasterPeriodDuration;
            DiagramPeriodDuration = otherForecastSettings.DiagramPeriodDuration;
        }

        /// <summary>
        /// Equality is by value and accepts any IBeldazaForecastSettings. It compares the two paths
        /// and the real-time and forecast durations; DiagramPeriodDuration takes no part. Nullable
        /// TimeSpan == is true when both sides are null or both hold the same span.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is IBeldazaForecastSettings))
                return false;
            IBeldazaForecastSettings fs = (IBeldazaForecastSettings)obj;
            return RealtimeRasterPath == fs.RealtimeRasterPath &&
                ForecastRasterPath == fs.ForecastRasterPath && ForecastRasterPeriodDuration == fs.ForecastRasterPeriodDuration
                && RealTimeRasterPeriodDuration == fs.RealTimeRasterPeriodDuration;
        }

        /// <summary>
        /// Combines only RealtimeRasterPath and RealTimeRasterPeriodDuration, both of which Equals
        /// compares, so settings that compare equal give the same hash. A null path or a null
        /// duration contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            return (RealtimeRasterPath != null ? RealtimeRasterPath.GetHashCode() : 0) ^ (RealTimeRasterPeriodDuration.HasValue?RealTimeRasterPeriodDuration.GetHashCode():0);
        }

        /// <summary>
        /// A null duration becomes 0. A set duration is cast to whole minutes, and the cast drops
        /// any fraction: 3 hours gives 180, and 90 seconds (1.5 minutes) gives 1.
        /// </summary>
        internal BeldazaXmlForecastSettings ToSerializableSettings()
        {
            var serializableSettings = 
            new BeldazaXmlForecastSettings()
             {
                 RealtimeRasterPath = RealtimeRasterPath,
                 ForecastRasterPath = ForecastRasterPath,
                 RealTimeRasterPeriodDurationInMinutes = RealTimeRasterPeriodDuration==null?0:(int)RealTimeRasterPeriodDuration.Value.TotalMinutes,
                 ForecastRasterPeriodDurationInMinutes = ForecastRasterPeriodDuration == null ? 0 : (int)ForecastRasterPeriodDuration.Value.TotalMinutes,
                 DiagramPeriodDurationInMinutes = DiagramPeriodDuration == null ? 0 : (int)DiagramPeriodDuration.Value.TotalMinutes,
             };
            return serializableSettings;
        }

        /// <summary>
        /// Reverses the minute conversion, so 180 becomes a three-hour TimeSpan. A stored 0 comes
        /// back as TimeSpan.Zero rather than null, so a null duration does not survive a save and a
        /// load.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlForecastSettings serializableSettings)
        {
            RealtimeRasterPath = serializableSettings.RealtimeRasterPath;
            ForecastRasterPath = serializableSettings.ForecastRasterPath;
            RealTimeRasterPeriodDuration = TimeSpan.FromMinutes(serializableSettings.RealTimeRasterPeriodDurationInMinutes);
            ForecastRasterPeriodDuration = TimeSpan.FromMinutes(serializableSettings.ForecastRasterPeriodDurationInMinutes);
            DiagramPeriodDuration = TimeSpan.FromMinutes(serializableSettings.DiagramPeriodDurationInMinutes);
        }
        #endregion
    }
}
