/*
 * Builds a histogram of every cell value of an accumulated raster. Default is a cached shared
 * instance that SetForTest can replace, which also changes what
 * BeldazaSimpleAccumulatedRaster.CreateHistogram returns. A raster with zero width or height
 * yields an empty histogram.
 */
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative
{
    public class BeldazaRasterHistogramConstructor : IBeldazaRasterHistogramConstructor
    {
        private static IBeldazaRasterHistogramConstructor m_default;

        public static IBeldazaRasterHistogramConstructor Default
        {
            get { return m_default ?? (m_default = new BeldazaRasterHistogramConstructor()); }
        }

        public static void SetForTest(IBeldazaRasterHistogramConstructor @default)
        {
            m_default = @default;
        }

        public IDynamicResultHistogram FromAccumulatedRaster(IBeldazaAccumulatedRaster raster)
        {
            IDynamicResultHistogram result = new DynamicResultHistogram();

            // Walks column by column and adds each cell value once, so the histogram holds width
            // times height values.
            for (int i = 0; i < raster.RasterProperties.WidthInPixels; ++i)
            {
                for (int j = 0; j < raster.RasterProperties.HeightInPixels; ++j)
                {
                    result.AddValue(raster.GetRasterValue(i, j));
                }
            }
            return result;
        }
    }
}
