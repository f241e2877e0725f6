namespace FenteLio
{
    /// <summary>
    /// How a cumulated raster over a period is split into files.
    /// </summary>
    public enum TimeSeparationType
    {
        OneFilePerPeriod,
        OneFilePerYear,
        OneFilePerMonth,
        OneFilePerDay
    }
}
