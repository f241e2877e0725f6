namespace FenteLio
{
    /// <summary>
    /// Where the rain rasters come from. Stored by name in the settings file, so the names that
    /// other parts use stand as aliases of equal value: the DX radar product (5 minute rasters,
    /// read from files: StaticDx, DX, Radarprocessing, File), RADOLAN (hourly rasters: Radolan,
    /// RadolanHystem), stored RADOLAN NetCDF rasters (RadolanNetcdf, RadolanStored) and the COSMO
    /// forecast.
    /// </summary>
    public enum RasterDataSource
    {
        Undefined,
        StaticDx,
        Radolan,
        RadolanNetcdf,
        Cosmo,
        DX = StaticDx,
        Radarprocessing = StaticDx,
        File = StaticDx,
        RadolanHystem = Radolan,
        RadolanStored = RadolanNetcdf
    }
}
