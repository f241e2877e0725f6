/*
 * Sums rasters cell by cell for one-way time series and tracks the times that were added. Both
 * AddRaster overloads size the grid from the first input and start TotalInterval as a zero-length
 * interval at its timestamp. Each later input is added into the same grid. One overload reads an
 * ESRI dataset through the reader, using the file name's timestamp. The other copies an
 * independent raster cell by cell.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative
{
    /// <summary>
    /// Encapsulates a cumulative raster for one way time series.
    /// </summary>
    public class BeldazaSimpleAccumulatedRaster : BeldazaRaster, IBeldazaAccumulatedRaster, IBeldazaAccumulatedRaster2, IBeldazaRasterEdit
    {
        #region IBeldazaAccumulatedRaster implementation

        public IBeldazaInterval TotalInterval { get; private set; }

        public void AddRaster(IRasterDataset2 dataset, IBeldazaFileName fileName)
        {
            // The file name is checked before the dataset, so when both are null the exception
            // names "fileName".
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            if (dataset == null)
            {
                throw new ArgumentNullException("dataset");
            }
            var raster = dataset.CreateFullRaster();

            if (IsNotInitialized)
            {
                InitializeByRaster(raster);
                // The interval starts and ends at the first timestamp. AppendRaster then passes
                // the same timestamp to Add again.
                TotalInterval = new BeldazaInterval(fileName.FileTimestamp, fileName.FileTimestamp);
            }

            AppendRaster(raster, fileName);

            CommonUtils.ReleaseComObject(raster);
        }

        public void AddRaster(IBeldazaIndependentRaster raster, DateTime timestamp)
        {
            if (raster == null)
            {
                throw new ArgumentNullException("raster");
            }
           
            if (IsNotInitialized)
            {
                // Takes size and properties from the given raster, with all cells at 0.0, so this
                // first raster is also added in full below.
                InitializeByRaster(raster);
                TotalInterval = new BeldazaInterval(timestamp, timestamp);
            }

            AppendRaster(raster, timestamp);
        }

        #endregion

        #region Implementatiom
        private void AppendRaster(IRaster raster, IBeldazaFileName fileName)
        {
            var fileTimestamp = fileName.FileTimestamp;
            RasterReader.Target = this;
            RasterReader.ReadRaster(raster, fileTimestamp);

            TotalInterval.Add(fileTimestamp);
        }

        private void AppendRaster(IBeldazaIndependentRaster raster, DateTime rasterTime)
        {
            // simply add all to current
            for (int col = 0; col < raster.RasterProperties.WidthInPixels; ++col)
            {
                for (int row = 0; row < raster.RasterProperties.HeightInPixels; ++row)
                {
                    // The loop runs over the added raster's size; cells beyond this grid throw
                    // ArgumentOutOfRangeException from ValidateCoordinates.
                    AppendRasterValue(col, row, raster.GetRasterValue(col, row), rasterTime);
                }
            }

            TotalInterval.Add(rasterTime);
        }

        public void AppendRasterValue(int x, int y, double value, DateTime rasterTime)
        {
            ValidateCoordinates(x, y);
            // Adds to the cell. Example: adding 0.5 and then 1.2 to a cell that starts at 0.0
            // leaves 1.7.
            m_rasterValues[x, y] += value;
        }
        #endregion

        public IDynamicResultHistogram CreateHistogram()
        {
            // Goes through the shared Default constructor, so a test replacement set with
            // SetForTest is used here.
            return BeldazaRasterHistogramConstructor.Default.FromAccumulatedRaster(this);
        }
    }
}
