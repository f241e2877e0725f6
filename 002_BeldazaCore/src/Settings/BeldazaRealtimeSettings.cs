using System;
using System.Linq;
using Beldaza.Core.Settings.Xml;
using FenteLio;

namespace Beldaza.Core.Settings
{
    /// <summary>
    /// Describes settings related to realtime activity feature of BELDAZA.
    /// </summary>
    public class BeldazaRealtimeSettings : BeldazaSettingsSet, IBeldazaRealtimeSettings 
    {
        private string m_rasterPath;
        private string m_pointMeasurementsPath;
        /// <summary>
        /// Every period duration starts at three hours, so a new instance (and one built by Clone)
        /// has a three-hour window for raster, diagram and point data until it is set otherwise.
        /// </summary>
        private TimeSpan? m_rasterPeriodDuration = TimeSpan.FromHours(3);
        private TimeSpan? m_diagramPeriodDuration = TimeSpan.FromHours(3);
        private TimeSpan? m_pointMeasurementsPeriodDuration = TimeSpan.FromHours(3);

        /// <summary>
        /// Gets or sets the raster path.
        /// </summary>
        /// <value>
        /// The raster path.
        /// </value>
        public string RasterPath
        {
            get { return m_rasterPath; }
            set
            {
                // Setting goes through ChangePropertyWithNotifications, so a change raises the
                // base set's notifications and the field is written only through the lambda.
                this.ChangePropertyWithNotifications(value, () => RasterPath, newValue => m_rasterPath = newValue);
            }
        }

        /// <summary>
        /// Gets or sets the point measurements path.
        /// </summary>
        /// <value>
        /// The point measurements path.
        /// </value>
        public string PointMeasurementsPath
        {
            get { return m_pointMeasurementsPath; }
            set
            {
                this.ChangePropertyWithNotifications(value, () => PointMeasurementsPath, newValue => m_pointMeasurementsPath = newValue);
            }
        }
        
        /// <summary>
        /// Gets or sets the raster period duration.
        /// </summary>
        /// <value>
        /// The raster period duration.
        /// </value>
        public TimeSpan? RasterPeriodDuration
        {
            get { return m_rasterPeriodDuration; }
            set
            {
                this.ChangePropertyWithNotifications(value, () => RasterPeriodDuration, newValue => m_rasterPeriodDuration = newValue);
            }
        }

        /// <summary>
        /// Gets or sets the diagram period duration.
        /// </summary>
        /// <value>
        /// The diagram period duration.
        /// </value>
        public TimeSpan? DiagramPeriodDuration
        {
            get { return m_diagramPeriodDuration; }
            set
            {
                this.ChangePropertyWithNotifications(value, () => DiagramPeriodDuration, newValue => m_diagramPeriodDuration = newValue);
            }
        }

        /// <summary>
        /// Gets or sets the point measurements period duration.
        /// </summary>
        /// <value>
        /// The point measurements period duration.
        /// </value>
        public TimeSpan? PointMeasurementsPeriodDuration
        {
            get { return m_pointMeasurementsPeriodDuration; }
            set
            {
                this.ChangePropertyWithNotifications(value, () => PointMeasurementsPeriodDuration, newValue => m_pointMeasurementsPeriodDuration = newValue);
            }
        }

        /// <summary>
        /// Creates a duplicate of the current object.
        /// </summary>
        /// <returns>
        /// Duplicate of the current object.
        /// </returns>
        public override IBeldazaSettingsSet Clone()
        {
            // Values are copied through the public setters, so building the copy raises the same
            // change notifications as assigning each property.
            BeldazaRealtimeSettings realtime = new BeldazaRealtimeSettings()
            {
                RasterPath = RasterPath,
                PointMeasurementsPath = PointMeasurementsPath,
                RasterPeriodDuration = RasterPeriodDuration,
                DiagramPeriodDuration = DiagramPeriodDuration,
                PointMeasurementsPeriodDuration = PointMeasurementsPeriodDuration,
            };

            return realtime;
        }

        /// <summary>
        /// Assignes all values from <paramref name="other"/> to the current object.
        /// </summary>
        /// <param name="other">Object, whose values should be assigned to the current object.</param>
        /// <exception cref="InvalidCastException">Thrown when <paramref name="other"/> is not compatible to the current object, and values can not be copied.</exception>
        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            // A mismatched type throws before any property is written, so a failed call leaves the
            // current values as they were.
            if (!(other is IBeldazaRealtimeSettings))
            {
                throw new InvalidCastException("other parameter is expected to be IBeldazaRealtimeSettings");
            }

            IBeldazaRealtimeSettings realtime = (IBeldazaRealtimeSettings)other;
            // Each assignment goes through a notifying setter, so one AssignFrom can raise up to
            // five separate notifications.
            RasterPath = realtime.RasterPath;
            PointMeasurementsPath = realtime.PointMeasurementsPath;
            RasterPeriodDuration = realtime.RasterPeriodDuration;
            DiagramPeriodDuration = realtime.DiagramPeriodDuration;
            PointMeasurementsPeriodDuration = realtime.PointMeasurementsPeriodDuration;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if ((obj == null) || (!(obj is IBeldazaRealtimeSettings))) return false;

            var realtime = (IBeldazaRealtimeSettings)obj;
            // Only the two paths and the raster duration are compared; the diagram and point
            // measurement durations play no part in equality.
            return RasterPath == realtime.RasterPath &&
                PointMeasurementsPath == realtime.PointMeasurementsPath &&
                RasterPeriodDuration == realtime.RasterPeriodDuration;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses the same three values as Equals, which keeps equal instances hashing
            // alike; a null value counts as 0.
            return (RasterPath != null ? RasterPath.GetHashCode() : 0) ^
                (PointMeasurementsPath != null ? PointMeasurementsPath.GetHashCode() : 0) ^
                (RasterPeriodDuration.HasValue ? RasterPeriodDuration.GetHashCode() : 0);
        }

        internal BeldazaXmlRealtimeSettings ToSerializableSettings()
        {
            // A null duration is written as 0 minutes, and the cast to int drops seconds, so 90.5
            // minutes is saved as 90.
            var realtime = new BeldazaXmlRealtimeSettings()
                {
                    RasterPath = RasterPath,
                    PointMeasurementsPath = PointMeasurementsPath,
                    DiagramDurationInMinutes = DiagramPeriodDuration.HasValue ? (int) DiagramPeriodDuration.Value.TotalMinutes : 0,
                    PointMeasurementsPeriodDurationInMinutes = PointMeasurementsPeriodDuration.HasValue ? (int)PointMeasurementsPeriodDuration.Value.TotalMinutes : 0,
                    RasterPeriodDurationInMinutes = RasterPeriodDuration.HasValue ? (int) RasterPeriodDuration.Value.TotalMinutes : 0
                };
            return realtime;
        }

        /// <summary>
        /// Reading back never restores null: a saved 0 becomes TimeSpan.Zero, so a null duration
        /// comes back as a zero-length window.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlRealtimeSettings serializableSettings)
        {
            RasterPath = serializableSettings.RasterPath;
            PointMeasurementsPath = serializableSettings.PointMeasurementsPath;
            DiagramPeriodDuration = TimeSpan.FromMinutes(serializableSettings.DiagramDurationInMinutes);
            PointMeasurementsPeriodDuration = TimeSpan.FromMinutes(serializableSettings.PointMeasurementsPeriodDurationInMinutes);
            RasterPeriodDuration = TimeSpan.FromMinutes(serializableSettings.RasterPeriodDurationInMinutes);
        }
    }
}
