/*
 * Pairs a ground sensor name with a latest date. Both are set in the constructor and stay writable
 * afterwards.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    class BeldazaUpperPointTimeSerieBoundary : IBeldazaUpperPointTimeSerieBoundary
    {
        public BeldazaUpperPointTimeSerieBoundary(IBeldazaGroundSensorName pointSensorId, DateTime maxDate)
        {
            SensorName = pointSensorId;
            MaxDate = maxDate;
        }

        public IBeldazaGroundSensorName SensorName { get; set; }
        public DateTime MaxDate { get; set; }
    }
}
