/*
 * Enumerable collection of ground-measurement filters that can be looked up by sensor name and
 * reports its widest interval of interest.
 */
using System.Collections.Generic;
using Beldaza.Core.Animation;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    public interface IBeldazaPointMeasurementAccumulatedFilter : IEnumerable<IBeldazaGroundMeasurementFilter>
    {
        void AddFilter(IBeldazaGroundMeasurementFilter filter);

        /// <summary>
        /// Looks up the filter for the given sensor name.
        /// </summary>
        IBeldazaGroundMeasurementFilter this[IBeldazaGroundSensorName sensorName] { get; }

        IEnumerable<IBeldazaGroundSensorName> MeasurementNames { get; }

        BeldazaInterval GetMaxIntervalOfInterest();

        bool IsEmpty { get; }
    }
}
