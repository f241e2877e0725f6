using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using System.Diagnostics.Contracts;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    /// <summary>
    /// An implementation of <see cref="IBeldazaRaingaugeFileContent" />.
    /// </summary>
    public class BeldazaRaingaugeFileContent : IBeldazaRaingaugeFileContent
    {
        /// <summary>
        /// Creates a new instance of <see cref="BeldazaRaingaugeFileContent" />.
        /// </summary>
        public BeldazaRaingaugeFileContent()
        {
            // One time series per sensor name; key equality is that of IBeldazaGroundSensorName.
            TimeSeriesByName = new Dictionary<IBeldazaGroundSensorName, IBeldazaRaingaugeTimeSerie>();
        }

        /// <summary>
        /// Dictionary of time series, indexed by their station name.
        /// </summary>
        IDictionary<IBeldazaGroundSensorName, IBeldazaRaingaugeTimeSerie> TimeSeriesByName { get; set; }

        /// <summary>
        /// Adds a new measurement series with the given <paramref name="sensorName" />.
        /// </summary>
        /// <param name="sensorName">An instance of <see cref="IBeldazaGroundSensorName" />.</param>
        /// <exception cref="System.ArgumentException">If <c>sensorName.StationName</c> is <c>null</c> or empty.</exception>
        public void AddTimeSerie(IBeldazaGroundSensorName sensorName)
        {
            // A null name throws before StationName is read, giving ArgumentNullException rather
            // than NullReferenceException.
            if (sensorName == null)
            {
                throw new ArgumentNullException("sensorName");
            }

            if (string.IsNullOrEmpty(sensorName.StationName))
            {
                throw new ArgumentException(Properties.Resources.STATION_NAME_IS_EMPTY, "sensorName");
            }
            // Dictionary.Add throws ArgumentException if this sensor already has a series, so each
            // name may be added only once.
            TimeSeriesByName.Add(sensorName, new BeldazaRaingaugeTimeSerie { SensorName = sensorName });
        }

        /// <summary>
        /// Adds a new measurement value to the measurement with the given <paramref name="sensorName" />.
        /// </summary>
        /// <param name="sensorName">An instance of <see cref="IBeldazaGroundSensorName" />.</param>
        /// <param name="timeSerieValue">An instance of <see cref="IBeldazaRaingaugeTimeSerieValue" />, whose value will be added to the measurement series.</param>
        /// <exception cref="System.ArgumentException">If <c>sensorName.StationName</c> is <c>null</c> or empty.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="timeSerieValue" /> is <c>null</c>.</exception>
        public void AppendValue(IBeldazaGroundSensorName sensorName, IBeldazaRaingaugeTimeSerieValue timeSerieValue)
        {
            // Argument checks run before the lookup so that bad input gives argument exceptions.
            if (sensorName == null)
            {
                throw new ArgumentNullException("sensorName");
            }

            if (string.IsNullOrEmpty(sensorName.StationName))
            {
                throw new ArgumentException(Properties.Resources.STATION_NAME_IS_EMPTY, "sensorName");
            }

            if (timeSerieValue == null)
            {
                throw new ArgumentNullException("timeSerieValue");
            }
            // The series must have been added first: the indexer returns null for an unknown
            // sensor and this line then throws NullReferenceException.
            this[sensorName].Values.Add(timeSerieValue);
        }

        /// <summary>
        /// Returns the <see cref="IBeldazaRaingaugeTimeSerie" /> for the given measurement.
        /// </summary>
        /// <param name="sensorName">An instance of <see cref="IBeldazaGroundSensorName" />.</param>
        /// <returns>An instance of <see cref="IBeldazaRaingaugeTimeSerie" />, if available, otherwise <c>null</c>.</returns>
        public IBeldazaRaingaugeTimeSerie this[IBeldazaGroundSensorName sensorName]
        {
            get
            {
                IBeldazaRaingaugeTimeSerie series;
                // Misses leave series null rather than throwing.
                TimeSeriesByName.TryGetValue(sensorName, out series);
                return series;
            }
        }

        /// <summary>
        /// <c>true</c> if this instance does not contain any <see cref="IBeldazaRaingaugeTimeSerie" />, <c>false</c> otherwise.
        /// </summary>
        public bool IsEmpty
        {
            // True also when series exist but hold no values; only the number of series counts.
            get { return TimeSeriesByName.Count == 0; }
        }

        /// <summary>
        /// The names of available measurements as an Enumerable of <see cref="IBeldazaGroundSensorName" />.
        /// </summary>
        public IEnumerable<IBeldazaGroundSensorName> MeasurementNames
        {
            get { return TimeSeriesByName.Keys; }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the internal list of time series.
        /// </summary>
        /// <returns>An IEnumerator for <see cref="IBeldazaRaingaugeTimeSerie" />.</returns>
        public System.Collections.Generic.IEnumerator<IBeldazaRaingaugeTimeSerie> GetEnumerator()
        {
            // Enumerates the dictionary values; the order is not defined.
            return TimeSeriesByName.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
