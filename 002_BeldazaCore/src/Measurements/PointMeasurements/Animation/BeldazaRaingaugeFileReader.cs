using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using System.Diagnostics.Contracts;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    /// <summary>
    /// An implementation of <see cref="IBeldazaPointMeasurementAccumulatedFilter" />.
    /// </summary>
    class BeldazaPointMeasurementAccumulatedFilter : IBeldazaPointMeasurementAccumulatedFilter
    {
        /// <summary>
        /// Creates a new instance of <see cref="BeldazaPointMeasurementAccumulatedFilter" />.
        /// </summary>
        public BeldazaPointMeasurementAccumulatedFilter()
        {
            // Keyed by sensor name, so each sensor has at most one filter.
            SeparateFiltersByName = new Dictionary<IBeldazaGroundSensorName, IBeldazaGroundMeasurementFilter>();
        }

        /// <summary>
        /// Dictionary of filters, indexed by their <see cref="IBeldazaGroundMeasurementFilter.SensorName" />.
        /// </summary>
        IDictionary<IBeldazaGroundSensorName, IBeldazaGroundMeasurementFilter> SeparateFiltersByName { get; set; }

        /// <summary>
        /// Adds a <see cref="IBeldazaGroundMeasurementFilter" /> to this instance.
        /// </summary>
        /// <param name="filter">An instance of <see cref="IBeldazaGroundMeasurementFilter" />.</param>
        /// <exception cref="System.ArgumentException">If <c>filter.SensorName</c> is <c>null</c>.</exception>
        public void AddFilter(IBeldazaGroundMeasurementFilter filter)
        {
            // A null filter fails here with NullReferenceException before the name check.
            if (filter.SensorName == null || string.IsNullOrEmpty(filter.SensorName.StationName))
            {
                throw new ArgumentException(Properties.Resources.MEASUREMENT_FILTER_HAS_NO_NAME, "filter");
            }
            // Dictionary.Add throws ArgumentException when a filter with an equal sensor name is
            // already present; filters are never replaced.
            SeparateFiltersByName.Add(filter.SensorName, filter);
        }

        /// <summary>
        /// Returns the filter for the specified measurement.
        /// </summary>
        /// <param name="sensorName">An instance of <see cref="IBeldazaGroundSensorName" />.</param>
        /// <returns>An instance of <see cref="IBeldazaGroundMeasurementFilter" />, if available, otherwise <c>null</c>.</returns>
        public IBeldazaGroundMeasurementFilter this[IBeldazaGroundSensorName sensorName]
        {
            get
            {
                IBeldazaGroundMeasurementFilter filter;
                // TryGetValue leaves filter null on a miss, so unknown sensors give null; a null
                // key throws ArgumentNullException.
                SeparateFiltersByName.TryGetValue(sensorName, out filter);
                return filter;
            }
        }

        /// <summary>
        /// The names of available measurements as an Enumerable of <see cref="IBeldazaGroundSensorName" />.
        /// </summary>
        public IEnumerable<IBeldazaGroundSensorName> MeasurementNames
        {
            // Live view of the keys; order is not defined by the dictionary.
            get { return SeparateFiltersByName.Keys; }
        }

        /// <summary>
        /// <c>true</c> if the accumulated filter does not contain any filters, <c>false</c> otherwise.
        /// </summary>
        public bool IsEmpty
        {
            get { return SeparateFiltersByName.Count == 0; }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the internal list of filters.
        /// </summary>
        /// <returns>An IEnumerator for <see cref="IBeldazaGroundMeasurementFilter" />.</returns>
        public System.Collections.Generic.IEnumerator<IBeldazaGroundMeasurementFilter> GetEnumerator()
        {
            return SeparateFiltersByName.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the smallest interval covering every filter's Start and End, or null when there
        /// are no filters.
        /// </summary>
        public Core.Animation.BeldazaInterval GetMaxIntervalOfInterest()
        {
            // The seed is inverted (start MaxValue, end MinValue) so that any real date widens it.
            var interval = SeparateFiltersByName.Values.Aggregate(new Core.Animation.BeldazaInterval(DateTime.MaxValue, DateTime.MinValue),
                (Core.Animation.BeldazaInterval combinedInterval, IBeldazaGroundMeasurementFilter filter) =>
                {
                    combinedInterval.Add(filter.Start);
                    combinedInterval.Add(filter.End);
                    return combinedInterval;
                }
            );
            // Start is still after End only when no filter was added, so the seed is reported as
            // null.
            if (interval.Start > interval.End)
            {
                return null;
            }
            return interval;
        }
    }

    /// <summary>
    /// An implementation of <see cref="IBeldazaGroundMeasurementFilter" />.
    /// </summary>
    class BeldazaGroundMeasurementFilter : IBeldazaGroundMeasurementFilter
    {
        /// <summary>
        /// Create a new instance of <see cref="BeldazaGroundMeasurementFilter" />.
        /// </summary>
        /// <param name="stationName">A <see cref="string" /> containing the station name.</param>
        /// <param name="measurementType">An instance of <see cref="BeldazaGroundMeasurementType" />.</param>
        public BeldazaGroundMeasurementFilter(string stationName, BeldazaGroundMeasurementType measurementType)
        {
            // Builds the sensor name from station and type; the name cannot be changed later.
            SensorName = new Model.PointSensors.BeldazaGroundSensorName(stationName, measurementType);
        }

        /// <summary>
        /// Create a new instance of <see cref="BeldazaGroundMeasurementFilter" />.
        /// </summary>
        /// <param name="sensorName">An instance of <see cref="IBeldazaGroundSensorName" />.</param>
        public BeldazaGroundMeasurementFilter(IBeldazaGroundSensorName sensorName)
        {
            // The name is stored as given; AddFilter later rejects a null name or an empty station
            // name.
            SensorName = sensorName;
        }

        /// <summary>
        /// The <see cref="IBeldazaGroundSensorName" /> to be filtered.
        /// </summary>
        public IBeldazaGroundSensorName SensorName
        {
            get;
            private set;
        }

        /// <summary>
        /// The start of the period of interest.
        /// </summary>
        public DateTime Start
        {
            // Start and End are not checked against each other here.
            get;
            set;
        }

        /// <summary>
        /// The end of the period of interest.
        /// </summary>
        public DateTime End
        {
            get;
            set;
        }
    }
}
