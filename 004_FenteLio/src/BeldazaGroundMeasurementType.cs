namespace FenteLio
{
    /// <summary>
    /// What a point sensor measures, stored as an integer in the MeasurementType field of the point
    /// sensors (the values are the codes of its domain). The rain gauge files name them by their
    /// column codes: R rainfall [mm], RH intensity [mm/h], T temperature [°C], Z reflectivity
    /// [dBZ], SY discharge.
    /// </summary>
    public enum BeldazaGroundMeasurementType
    {
        Rainfall = 0,
        Intensity = 1,
        Temperature = 2,
        Reflectivity = 3,
        Discharge = 4,
        Interval = 5
    }
}
