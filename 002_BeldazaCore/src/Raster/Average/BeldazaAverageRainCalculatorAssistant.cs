/*
 * Computes an area-weighted average of raster cell values over one catchment polygon. Initialize
 * resets the running sum and, on its first call only, builds the cell mask from CatchmentShape, so
 * CatchmentShape must be set before then, and later rasters reuse the first mask.
 * AppendRasterValue adds value times weight for masked cells. AggregateCalculated divides that sum
 * by the mask's total weight.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;

namespace Beldaza.Core.Raster.Average
{
    internal class BeldazaAverageRainCalculatorAssistant : IBeldazaAverageRainCalculatorAssistant
    {
        public IPolygon CatchmentShape { get; set; }
        private double m_average;
        private RasterMask Mask { get; set; }

        public void Initialize(IRaster raster)
        {
            m_average = 0;
            if (Mask == null)
            {
                InitializeMask(raster);
            }
        }

        public double AggregateCalculated()
        {
            // A mask with no weight, such as a catchment lying outside the raster, yields 0
            // instead of dividing by zero.
            if (Mask.TotalWeight < double.Epsilon)//i. e. equals 0
            {
                return 0;
            }
            // Example: values 4 and 2 with weights 1 and 0.5 give 5 / 1.5 = 3.33.
            return m_average / Mask.TotalWeight;
        }

        /// <summary>
        /// Prepares RainMask for the assistant.
        /// </summary>
        /// <remarks>
        /// Processed in front (outside) of the loop.
        /// </remarks>
        private void InitializeMask(IRaster raster)
        {
            Mask = new RasterMaskConstructor().CreateMask(CatchmentShape, raster);
        }
        
        public void AppendRasterValue(int x, int y, double value, DateTime rasterTime)
        {
            if (Mask.TotalWeight < double.Epsilon)//i. e. equals 0
            {
                return;
            }
            if (!Mask.ContainsCell(x, y))
            {
                return;
            }
            m_average += value*Mask.GetWeight(x,y);
        }
    }
}
