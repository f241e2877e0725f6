/*
 * Holds a raster's extent, pixel dimensions, pixel type, spatial reference and cell sizes. These
 * are filled from an ArcObjects raster or from another properties object, and converted back into
 * raster properties, a storage definition, a raster definition or a polygon geometry definition.
 * In both fill methods, SpatialReference is taken from the extent rather than set separately.
 */
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative
{
    public class BeldazaRasterProperties : IBeldazaRasterProperties
    {
        #region IBeldazaRasterProperties Members
        public IEnvelope Extent { get; set; }
        public int HeightInPixels { get; set; }
        public int WidthInPixels { get; set; }
        public rstPixelType PixelType { get; set; }
        public ISpatialReference SpatialReference { get; set; }
        public double CellSizeX { get; set; }
        public double CellSizeY { get; set; }

        public void FromRaster(IRaster raster)
        {
            var rasterProps = (IRasterProps)raster;

            Extent = rasterProps.Extent.CreateCopy<IEnvelope>();
            SpatialReference = Extent.SpatialReference;
            HeightInPixels = rasterProps.Height;
            WidthInPixels = rasterProps.Width;
            PixelType = rasterProps.PixelType;

            // MeanCellSize returns a point whose X and Y are the cell width and height. The point
            // is released once both values have been read.
            var pnt = rasterProps.MeanCellSize();
            CellSizeX = pnt.X;
            CellSizeY = pnt.Y;
            pnt.ReleaseComObject();
        }

        public void AssignFrom(IBeldazaRasterProperties properties)
        {
            Extent = properties.Extent.CreateCopy<IEnvelope>();
            SpatialReference = Extent.SpatialReference;
            HeightInPixels = properties.HeightInPixels;
            WidthInPixels = properties.WidthInPixels;
            PixelType = properties.PixelType;

            CellSizeX = properties.CellSizeX;
            CellSizeY = properties.CellSizeY;
        }

        public void ToRasterProps(IRasterProps rasterProps)
        {
            // NoData is fixed at 0, so cells holding 0 count as NoData in the target raster.
            rasterProps.NoDataValue = 0;
            rasterProps.Extent = Extent.CreateCopy<IEnvelope>();
            rasterProps.Height = HeightInPixels;
            rasterProps.Width = WidthInPixels;
            rasterProps.PixelType = PixelType;
        }

        /// <summary>
        /// Cell size comes from this object, while tile dimensions come from the argument. For a
        /// 500 by 400 pixel raster, storage is one 500 by 400 tile.
        /// </summary>
        public IRasterStorageDef ToRasterStorageDef(IBeldazaRasterProperties properties)
        {
            var rasterStorageDef = new RasterStorageDefClass();
            rasterStorageDef.CellSize = new PntClass {X = CellSizeX, Y = CellSizeY};
            rasterStorageDef.TileHeight = properties.HeightInPixels;
            rasterStorageDef.TileWidth = properties.WidthInPixels;
            return rasterStorageDef;
        }

        public IRasterDef ToRasterDef()
        {
            var rasterDef = new RasterDefClass();
            rasterDef.SpatialReference = SpatialReference;
            return rasterDef;
        }

        /// <summary>
        /// Builds a polygon geometry definition in the same spatial reference as the raster.
        /// </summary>
        public IGeometryDef ToGeometryDef()
        {
            IGeometryDefEdit geometryDefEdit = new GeometryDefClass();
            geometryDefEdit.GeometryType_2 = esriGeometryType.esriGeometryPolygon;
            geometryDefEdit.SpatialReference_2 = SpatialReference;

            var geometryDef = (IGeometryDef)geometryDefEdit;
            return geometryDef;
        }
        #endregion
    }
}
