/*
 * Declares a point sensor as a named smart parameter with a station, an optional measurement type,
 * a sensor type, optional X and Y values and a separate ArcGIS point shape. It can build a ground
 * sensor name and validate itself.
 */
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Geometry;

namespace FenteLio
{
    public interface IBeldazaPointSensor : ISmartParameter, ISmartParameterBuffer, ISmartRowProvider, IDistinguishable, IRenamable
    {
        string Name { get; set; }
        string Station { get; set; }
        BeldazaGroundMeasurementType? MeasurementType { get; set; }
        BeldazaPointSensorType SensorType { get; set; }
        double? X { get; set; }
        double? Y { get; set; }
        IPoint Shape { get; set; }

        IBeldazaGroundSensorName CreateGroundSensorName();
        void Validate();
    }
}
