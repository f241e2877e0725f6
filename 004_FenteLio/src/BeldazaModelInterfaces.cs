using FenteLio.MelvoMex;

namespace FenteLio
{
    /// <summary>
    /// The point sensors of a project; their diagrams and catchment links depend on them.
    /// </summary>
    public interface IBeldazaPointSensorDataset : ISmartParentObjectDataset<IBeldazaPointSensor>
    {
    }

    /// <summary>
    /// Links a point sensor to a catchment.
    /// </summary>
    public interface IBeldazaPointMeasurementCatchment : ISmartParameterBuffer
    {
        string PointMeasurementId { get; set; }
        string CatchmentId { get; set; }
    }

    /// <summary>
    /// One stored value of a point sensor's time series.
    /// </summary>
    public interface IBeldazaPointMeasurementTimeSerie : ISmartParameterBuffer
    {
        string PointMeasurementId { get; set; }
    }
}
