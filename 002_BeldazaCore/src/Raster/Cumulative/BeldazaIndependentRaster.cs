/*
 * Holds one raster snapshot that does not follow the animation clock. SetRaster builds a full
 * raster from the dataset and sizes the cell grid on the first call only. It then lets the shared
 * reader fill the grid, passing the timer's current time, and releases the COM raster afterwards.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative
{
    /// <summary>
    /// Encapsulates a raster which is not dependent on the current time of the animation / time settings.
    /// </summary>
    public class BeldazaIndependentRaster : BeldazaRaster, IBeldazaIndependentRaster, IBeldazaRasterEdit
    {
        #region IBeldazaIndependentRaster implementation

        public void SetRaster(IRasterDataset2 dataset)
        {
            if (dataset == null)
            {
                throw new ArgumentNullException("dataset");
            }
            
            var raster = dataset.CreateFullRaster();

            // Only the first dataset sets width and height; later datasets are read into that same
            // grid.
            if (IsNotInitialized)
            {
                InitializeByRaster(raster);
            }

            ReadRaster(raster);

            CommonUtils.ReleaseComObject(raster);
        }

        #endregion

        #region Implementation

        private void ReadRaster(IRaster raster)
        {
            RasterReader.Target = this;
            RasterReader.ReadRaster(raster, BeldazaAnimationTimer.Default.Now);
        }

        public void AppendRasterValue(int x, int y, double value, DateTime rasterTime)
        {
            ValidateCoordinates(x, y);
            // Overwrites the cell instead of adding to it, so the latest read wins; rasterTime is
            // not used.
            m_rasterValues[x, y] = value;
        }

        #endregion
    }
}
