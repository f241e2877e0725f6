/*
 * Base class for the rasters: a width-by-height grid of doubles indexed [x, y], where x is the
 * column. The grid stays null until one of the InitializeByRaster overloads sizes it from an ESRI
 * raster or copies another raster's properties. GetRasterValue and ValidateCoordinates need that
 * grid, so they may only be called after initialization. Each instance owns a reader that
 * subclasses point at themselves.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;

namespace Beldaza.Core.Raster.Cumulative
{
    /// <summary>
    /// Basic implementation of <see cref="IBeldazaRaster"/>.
    /// </summary>
    [DebuggerDisplay("Wxh {RasterProperties.WidthInPixels}x{RasterProperties.HeightInPixels}")]
    public abstract class BeldazaRaster : IBeldazaRaster
    {
        protected double[,] m_rasterValues;

        protected BeldazaRaster()
        {
            RasterProperties = new BeldazaRasterProperties();
            RasterReader = new BeldazaRasterReader();
        }

        public IBeldazaRasterProperties RasterProperties { get; protected set; }

        public IBeldazaRasterReader RasterReader { get; set; }

        /// <summary>
        /// Is the raster initialized?
        /// </summary>
        /// <value>
        /// 	<c>true</c> if not initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotInitialized { get { return m_rasterValues == null; } }

        /// <summary>
        /// Reads the size from the ESRI raster into RasterProperties, then allocates the grid to
        /// that size, so properties and array always agree.
        /// </summary>
        protected virtual void InitializeByRaster(IRaster raster)
        {
            RasterProperties.FromRaster(raster);
            m_rasterValues = new double[RasterProperties.WidthInPixels, RasterProperties.HeightInPixels];
            NullifyValues();
        }

        /// <summary>
        /// Loops are bounded by RasterProperties, so this resets every cell to 0.0 only while the
        /// properties still match the allocated grid.
        /// </summary>
        public void NullifyValues()
        {
            for (int i = 0; i < RasterProperties.WidthInPixels; ++i)
            {
                for (int j = 0; j < RasterProperties.HeightInPixels; ++j)
                {
                    m_rasterValues[i, j] = 0.0;
                }
            }
        }

        /// <summary>
        /// Copies the other raster's properties but not its values; every cell starts at 0.0 and
        /// values are added later.
        /// </summary>
        protected virtual void InitializeByRaster(IBeldazaIndependentRaster raster)
        {
            RasterProperties.AssignFrom(raster.RasterProperties);
            m_rasterValues = new double[RasterProperties.WidthInPixels, RasterProperties.HeightInPixels];
            for (int i = 0; i < RasterProperties.WidthInPixels; ++i)
            {
                for (int j = 0; j < RasterProperties.HeightInPixels; ++j)
                {
                    m_rasterValues[i, j] = 0.0;
                }
            }
        }

        public double GetRasterValue(int x, int y)
        {
            ValidateCoordinates(x, y);
            return m_rasterValues[x, y];
        }

        protected void ValidateCoordinates(int x, int y)
        {
            // Example: on a 3x2 grid, x = 3 throws for "x" and y = 2 throws for "y"; negative
            // values throw as well.
            if (x < 0 || x >= m_rasterValues.GetLength(0))
            {
                throw new ArgumentOutOfRangeException("x");
            }
            if (y < 0 || y >= m_rasterValues.GetLength(1))
            {
                throw new ArgumentOutOfRangeException("y");
            }
        }
    }
}
