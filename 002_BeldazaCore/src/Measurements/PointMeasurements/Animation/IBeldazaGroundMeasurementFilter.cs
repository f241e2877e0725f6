/*
 * Read-only filter for one ground sensor, bounded by start and end times.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    public interface IBeldazaGroundMeasurementFilter
    {
        IBeldazaGroundSensorName SensorName { get; }
        DateTime Start { get; }
        DateTime End { get; }
    }
}
