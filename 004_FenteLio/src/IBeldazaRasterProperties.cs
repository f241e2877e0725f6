using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FenteLio
{
    /// <summary>
    /// Size, cell size, extent and pixel type of a raster, read from one raster and written to
    /// the definitions a new raster dataset is created with.
    /// </summary>
    public interface IBeldazaRasterProperties
    {
        IEnvelope Extent { get; set; }
        int HeightInPixels { get; set; }
        int WidthInPixels { get; set; }
        rstPixelType PixelType { get; set; }
        double CellSizeX { get; set; }
        double CellSizeY { get; set; }
        void FromRaster(IRaster raster);
        void AssignFrom(IBeldazaRasterProperties properties);
        void ToRasterProps(IRasterProps rasterProps);
        IRasterStorageDef ToRasterStorageDef(IBeldazaRasterProperties properties);
        IRasterDef ToRasterDef();
    }
}
