/*
 * Writes an accumulated raster's values into a named raster dataset of RasterWorkspace, which must
 * be set before any call. Overwriting deletes any dataset with that name, creates an empty
 * one-band dataset from the accumulated raster's properties, and fills it with a single pixel
 * block covering the whole raster. Updating opens the existing dataset and rewrites its stored
 * tiles through raw blocks, and falls back to overwriting when the name is not found. Both paths
 * first check that the accumulated extent fits the dataset's spatial reference, and they copy the
 * accumulated properties onto a full raster before writing.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Editing;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative
{
    public class BeldazaCumulativeDatasetWriter : IBeldazaCumulativeDatasetWriter
    {
        /// <summary>
        /// Used to check names, open, create and delete datasets. RasterExists also casts it to
        /// IWorkspace2, so the object must support that interface too.
        /// </summary>
        public IRasterWorkspaceEx RasterWorkspace { get; set; }
        public ISmartApplicationContext ApplicationContext { get; set; }

        #region IBeldazaCumulativeDatasetWriter Members
        public void OverwriteAccumulatedRaster(string targetRasterName, IBeldazaAccumulatedRaster accumulatedRaster)
        {
            // The new dataset is created under the same name, so an existing dataset is removed
            // first.
            if (RasterExists(targetRasterName))
            {
                DeleteRasterDataset(targetRasterName);
            }

            // The cast to IRasterDataset2 is needed because CreateNewRaster calls
            // CreateFullRaster, which is declared on that interface.
            var datasetEmpty = CreateEmptyRasterDataset(targetRasterName, accumulatedRaster.RasterProperties);
            CreateNewRaster((IRasterDataset2)datasetEmpty, accumulatedRaster);
        }

        public void UpdateAccumulatedRaster(string targetRasterName, IBeldazaAccumulatedRaster accumulatedRaster)
        {
            if (!RasterExists(targetRasterName))
            {
                // A missing target is handled as a first write, so callers can use update without
                // checking first.
                OverwriteAccumulatedRaster(targetRasterName, accumulatedRaster);
                return;
            }
            // Only the opened dataset's values are rewritten; its storage layout is kept as it is.
            IRasterDataset rasterDataset = RasterWorkspace.OpenRasterDataset(targetRasterName);
            UpdateRasterValues((IRasterDataset2)rasterDataset, accumulatedRaster);
        }

        #endregion

        private bool RasterExists(string rasterName)
        {
            // Only the raster dataset type is checked, so another kind of dataset with the same
            // name does not count as existing.
            return ((IWorkspace2)RasterWorkspace).get_NameExists(esriDatasetType.esriDTRasterDataset, rasterName);
        }

        private void CreateNewRaster(IRasterDataset2 rasterDataset, IBeldazaAccumulatedRaster accumulatedRaster)
        {
            try
            {
                var accumulatedRasterProperties = accumulatedRaster.RasterProperties;
                ISpatialReference datasetSpatialReference = ((IGeoDataset)rasterDataset).SpatialReference;

                // The check runs before any pixel is touched, so an incompatible raster fails
                // without a partial write.
                if (!accumulatedRasterProperties.Extent.IsShapeCompatibleWithSpatialReference(datasetSpatialReference))
                {
                    throw new ValidationException(Resources.INCOMPATIBLE_RASTER_IS_USED);
                }

                IRaster raster = rasterDataset.CreateFullRaster();
                // Extent, size and pixel type come from the accumulated raster, and NoData becomes
                // 0, so the raster matches the values about to be written.
                accumulatedRasterProperties.ToRasterProps((IRasterProps)raster);

                WriteDirectly(raster, accumulatedRaster);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void UpdateRasterValues(IRasterDataset2 rasterDataset, IBeldazaAccumulatedRaster accumulatedRaster)
        {
            try
            {
                var accumulatedRasterProperties = accumulatedRaster.RasterProperties;
                ISpatialReference datasetSpatialReference = ((IGeoDataset)rasterDataset).SpatialReference;

                if (!accumulatedRasterProperties.Extent.IsShapeCompatibleWithSpatialReference(datasetSpatialReference))
                {
                    throw new ValidationException(Resources.INCOMPATIBLE_RASTER_IS_USED);
                }

                IRaster raster = rasterDataset.CreateFullRaster();
                accumulatedRasterProperties.ToRasterProps((IRasterProps)raster);

                // Unlike CreateNewRaster, this path writes into the dataset's existing tiles
                // instead of one whole-raster block.
                WriteViaRawBlocks(raster, accumulatedRaster);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One pixel block as large as the whole raster is filled and written at pixel 0,0, so the
        /// dataset must be small enough to fit in memory at once.
        /// </summary>
        private static void WriteDirectly(IRaster raster, IBeldazaAccumulatedRaster accumulatedRaster)
        {
            IBeldazaRasterProperties accumulatedRasterProperties = accumulatedRaster.RasterProperties;

            IPnt pnt = new PntClass();
            pnt.SetCoords(accumulatedRasterProperties.WidthInPixels, accumulatedRasterProperties.HeightInPixels);

            IPixelBlock3 pixelBlock = (IPixelBlock3)raster.CreatePixelBlock(pnt);
            System.Array pixels = (System.Array)pixelBlock.get_PixelData(0);

            for (int i = 0; i < pixelBlock.Width; i++)
            {
                for (int k = 0; k < pixelBlock.Height; k++)
                {
                    // The pixel array is indexed (column, row). The value is cast to int, which
                    // truncates toward zero, so 2.9 is stored as 2.
                    pixels.SetValue((int) accumulatedRaster.GetRasterValue(i, k), i, k);
                }
            }

            pixelBlock.set_PixelData(0, pixels);

            IPnt xTopLeft = new PntClass();

            // top-Left 0,0 coordinate of write-window
            xTopLeft.SetCoords(0, 0);

            var rasterEdit = (IRasterEdit)raster;
            rasterEdit.Write(xTopLeft, (IPixelBlock)pixelBlock);
            rasterEdit.Refresh(); // Save pixels written
            // The edit interface is released only after Refresh has saved the written pixels.
            CommonUtils.ReleaseComObject(rasterEdit);
        }

        /// <summary>
        /// The cursor is sized to the whole raster, so exactly one block is expected. Values are
        /// cast to int and placed by (column, row), as in WriteDirectly.
        /// </summary>
        private static void WriteViaCursor(IRaster raster, IBeldazaAccumulatedRaster accumulatedRaster)
        {
            IBeldazaRasterProperties accumulatedRasterProperties = accumulatedRaster.RasterProperties;

            IPnt pnt = new PntClass();
            pnt.SetCoords(accumulatedRasterProperties.WidthInPixels, accumulatedRasterProperties.HeightInPixels);

            IRasterCursor rasterCursor = ((IRaster2)raster).CreateCursorEx(pnt);
            IPixelBlock3 pixelBlock = (IPixelBlock3)rasterCursor.PixelBlock;
            pixelBlock.Mask(((IRasterProps)raster).NoDataValue);
            System.Array pixels = (System.Array)pixelBlock.get_PixelData(0);

            for (int i = 0; i < pixelBlock.Width; i++)
            {
                for (int k = 0; k < pixelBlock.Height; k++)
                {
                    pixels.SetValue((int)accumulatedRaster.GetRasterValue(i, k), i, k);
                }
            }

            pixelBlock.set_PixelData(0, pixels);

            IPnt xTopLeft = rasterCursor.TopLeft;
            var rasterEdit = (IRasterEdit)raster;
            rasterEdit.Write(xTopLeft, (IPixelBlock)pixelBlock);
            // If Next returns true, the raster spans more than one block, and the single block
            // written above did not cover it.
            if (rasterCursor.Next())
                throw new Exception("Invalid cursor");

            CommonUtils.ReleaseComObject(rasterCursor);

            rasterEdit.Refresh(); // Save pixels written
            CommonUtils.ReleaseComObject(rasterEdit);
        }

        private static void WriteViaRawBlocks(IRaster raster, IBeldazaAccumulatedRaster accumulatedRaster)
        {
            IBeldazaRasterProperties accumulatedRasterProperties = accumulatedRaster.RasterProperties;

            // Band 0's raw blocks give direct access to the dataset's stored tiles by tile index.
            var rawBlocks = ((IRawBlocks)((IRasterBandCollection)raster).Item(0));
            IRasterInfo rasterInfo = rawBlocks.RasterInfo;
            IPixelBlock pixelBlock = rawBlocks.CreatePixelBlock();

            // The tile index range is found from the extent's distance to the origin. With origin
            // X 0, extent 0 to 1000, cell size 1 and BlockWidth 128, this gives floor(0) = 0 and
            // ceil(7.8125) = 8, so tiles 0 to 7 cover 1024 columns.
            int blockXmin = (int)Math.Floor((rasterInfo.Extent.Envelope.XMin - rasterInfo.Origin.X) / (rasterInfo.BlockWidth * rasterInfo.CellSize.X));
            int blockXmax = (int)Math.Ceiling((rasterInfo.Extent.Envelope.XMax - rasterInfo.Origin.X) / (rasterInfo.BlockWidth * rasterInfo.CellSize.X));
            // Rows are counted downward from the origin's Y, so the top edge (YMax) gives the
            // first tile row.
            int blockYmin = (int)Math.Floor((rasterInfo.Origin.Y - rasterInfo.Extent.Envelope.YMax) / (rasterInfo.BlockHeight * rasterInfo.CellSize.Y));
            int blockYmax = (int)Math.Ceiling((rasterInfo.Origin.Y - rasterInfo.Extent.Envelope.YMin) / (rasterInfo.BlockHeight * rasterInfo.CellSize.Y));

            for (int y = blockYmin; y < blockYmax; y++)
            {
                for (int x = blockXmin; x < blockXmax; x++)
                {
                    // Each tile is read before it is changed, so cells outside the accumulated
                    // width and height keep their stored values.
                    rawBlocks.ReadBlock(x, y, 0, pixelBlock);

                    System.Array pixels = (System.Array)pixelBlock.get_SafeArray(0);
                    for (int k = 0; k < pixelBlock.Height; k++)
                    {
                        for (int i = 0; i < pixelBlock.Width; i++)
                        {
                            // The tile index times the tile size plus the offset inside the tile
                            // gives the position in the whole raster. For example, tile 2 of width
                            // 128 at offset 5 gives column 261.
                            int rasterPixelX = x * rasterInfo.BlockWidth + i;
                            int rasterPixelY = y * rasterInfo.BlockHeight + k;

                            // Edge tiles can reach past the raster. With a width of 1000, columns
                            // 1000 to 1023 of the last tile are skipped.
                            if ((rasterPixelX < accumulatedRasterProperties.WidthInPixels) && 
                                (rasterPixelY < accumulatedRasterProperties.HeightInPixels))
                            {
                                int value = (int)accumulatedRaster.GetRasterValue(rasterPixelX, rasterPixelY);
                                pixels.SetValue(value, i, k);
                            }
                        }
                    }

                    pixelBlock.set_SafeArray(0, pixels);
                    // The tile is written back at the same index it was read from.
                    rawBlocks.WriteBlock(x, y, 0, pixelBlock);
                }
            }
        }

        private IRasterDataset CreateEmptyRasterDataset(string rasterName, IBeldazaRasterProperties rasterProperties)
        {
            // The storage definition makes one tile as large as the whole raster.
            var rasterStorageDef = rasterProperties.ToRasterStorageDef(rasterProperties);
            var rasterDef = rasterProperties.ToRasterDef();

            // The dataset is created with a single band, matching the single band written by both
            // write paths.
            return RasterWorkspace.CreateRasterDataset(rasterName, 1, rasterProperties.PixelType, rasterStorageDef, null, rasterDef, null);
        }

        public void DeleteRasterDataset(string datasetName)
        {
            try
            {
                RasterWorkspace.DeleteRasterDataset(datasetName);
            }
            catch (COMException ex)
            {
                // This single COM error code is turned into NoWriteAccessToDataException. Every
                // other COM error is rethrown unchanged.
                if (ex.ErrorCode == unchecked((int)2147746326L))
                {
                    throw new NoWriteAccessToDataException();
                }
                throw;
            }
        }
    }
}
