/*
 * Builds a histogram of an accumulated raster by adding each pixel value to a new
 * DynamicResultHystogram. A shared instance is exposed through Default, and SetForTest can replace
 * it.
 */
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Cumulative
{
    public class BeldazaRasterHystogramConstructor : IBeldazaRasterHystogramConstructor 
    {
        private static IBeldazaRasterHystogramConstructor m_default;

        public static IBeldazaRasterHystogramConstructor Default
        {
            get
            {
                // The instance is created on first read and reused after that. Setting null
                // through SetForTest makes the next read create a new one.
                if (m_default == null)
                {
                    m_default = new BeldazaRasterHystogramConstructor();
                }
                return m_default;
            }
        }

        public static void SetForTest(IBeldazaRasterHystogramConstructor @default)
        {
            m_default = @default;
        }

        public IDynamicResultHystogram FromAccumulatedRaster(IBeldazaAccumulatedRaster raster)
        {
            IDynamicResultHystogram result = new DynamicResultHystogram();
            // Columns form the outer loop and rows the inner one, so a 2x3 raster adds six values.
            // Zero width or height returns an empty histogram.
            for (int colIdx = 0; colIdx < raster.RasterProperties.WidthInPixels; colIdx++)
            {
                for (int rowIdx = 0; rowIdx < raster.RasterProperties.HeightInPixels; rowIdx++)
                {
                    result.AddValue(raster.GetRasterValue(colIdx, rowIdx));
                }
            }
            return result;
        }
    }
}
