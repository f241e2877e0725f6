// The ArcObjects stand-in (ESRI.ArcGIS.DataSourcesRaster: interfaces). ArcMap and its ArcObjects API are a host
// program that is not rebuilt here: only the types and members that the project's code uses. Raster datasets
// (ESRI ASCII grids) and their pixel access are in DataSourcesRaster.Grid.cs.
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.DataSourcesRaster
{
    public interface IPixelBlock3 : IPixelBlock
    {
        object get_PixelData(int plane);
        void set_PixelData(int plane, object value);
        void Mask(object maskValue);
    }

    public interface IRaster2 : IRaster
    {
        IRasterDataset RasterDataset { get; }
        IRasterCursor CreateCursorEx(IPnt pixelBlockSize);
    }

    public interface IRasterEdit
    {
        void Write(IPnt tlc, IPixelBlock pixelBlock);
        void Refresh();
    }

    public interface IRasterInfo
    {
        int BlockWidth { get; }
        int BlockHeight { get; }
        IPnt CellSize { get; }
        IEnvelope Extent { get; }
        IPoint Origin { get; }
    }

    public interface IRasterProps
    {
        int Width { get; set; }
        int Height { get; set; }
        IEnvelope Extent { get; set; }
        object NoDataValue { get; set; }
        rstPixelType PixelType { get; set; }
        IPnt MeanCellSize();
    }

    public interface IRasterWorkspace
    {
        IRasterDataset OpenRasterDataset(string name);
    }

    public interface IRasterBand
    {
    }

    public interface IRasterBandCollection
    {
        IRasterBand Item(int index);
    }

    public interface IRawBlocks
    {
        IRasterInfo RasterInfo { get; }
        IPixelBlock CreatePixelBlock();
        void ReadBlock(int tx, int ty, int level, IPixelBlock pixelBlock);
        void WriteBlock(int tx, int ty, int level, IPixelBlock pixelBlock);
    }
}
