namespace FenteLio
{
    /// <summary>
    /// A raster read from a RADOLAN file.
    /// </summary>
    public interface IRadolanRaster
    {
    }
}
