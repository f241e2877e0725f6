namespace FenteLio
{
    /// <summary>
    /// Kind of a point sensor, stored as an integer in the SensorType field of the point sensors
    /// (the values are the codes of its domain). A remote sensor takes its values from the rain
    /// rasters; it is stored as 0 or as null.
    /// </summary>
    public enum BeldazaPointSensorType
    {
        RemoteSensor = 0,
        RainGauge = 1,
        Disdrometer = 2,
        AutomaticWeatherStation = 3
    }
}
