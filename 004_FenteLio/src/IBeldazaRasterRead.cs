namespace FenteLio
{
    /// <summary>
    /// A raster that takes its values from a raster reader.
    /// </summary>
    public interface IBeldazaRasterRead
    {
        IBeldazaRasterReader RasterReader { get; set; }
    }
}
