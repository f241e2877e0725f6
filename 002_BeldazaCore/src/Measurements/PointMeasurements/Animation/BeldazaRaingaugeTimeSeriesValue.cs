using System;
using System.Collections.Generic;
using FenteLio;
using System.Diagnostics.Contracts;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    /// <summary>
    /// The Values list is created once; its reference never changes, so callers add to it directly.
    /// </summary>
    class BeldazaRaingaugeTimeSerie : IBeldazaRaingaugeTimeSerie
    {
        public BeldazaRaingaugeTimeSerie()
        {
            Values = new List<IBeldazaRaingaugeTimeSerieValue>();
        }

        public IBeldazaGroundSensorName SensorName
        {
            get;
            set;
        }

        public IList<IBeldazaRaingaugeTimeSerieValue> Values
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// An implementation of <see cref="IBeldazaRaingaugeTimeSerieValue" />.
    /// </summary>
    class BeldazaRaingaugeTimeSerieValue : IBeldazaRaingaugeTimeSerieValue
    {
        /// <summary>
        /// Gets or sets the timestamp of the measurement.
        /// </summary>
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Gets or sets the measured value.
        /// </summary>
        public double Measurement { get; set; }
    }
}
