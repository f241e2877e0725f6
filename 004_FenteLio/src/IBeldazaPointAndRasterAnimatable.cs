/*
 * Declares an animatable that holds separate settable file services for raster data and for point
 * data.
 */
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaPointAndRasterAnimatable : IBeldazaAnimatable
    {
        IBeldazaFileService RasterFileService { get; set; }
        IBeldazaFileService PointFileService { get; set; }
    }
}
