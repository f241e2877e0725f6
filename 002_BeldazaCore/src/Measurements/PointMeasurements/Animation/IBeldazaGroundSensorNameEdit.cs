/*
 * Editable station name and measurement type of a ground sensor.
 */
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    interface IBeldazaGroundSensorNameEdit
    {
        string StationName { get; set; }
        BeldazaGroundMeasurementType MeasurementType { get; set; }
    }
}
