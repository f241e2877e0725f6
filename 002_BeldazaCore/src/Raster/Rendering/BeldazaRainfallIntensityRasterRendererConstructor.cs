/*
 * Builds a rainfall intensity renderer from a fixed list of 17 breaks, colored with the spectrum
 * ramp. Labels divide values by 100 and show up to two decimals.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using FenteLio.MelvoMex;
using FenteLio;

namespace Beldaza.Core.Raster.Rendering
{
    class BeldazaRainfallIntensityRasterRendererConstructor : BeldazaAbsoluteRasterRendererConstructor
    {
        const int VALUE_ROUNDING_PRECISION = 2;

        public BeldazaRainfallIntensityRasterRendererConstructor()
        {
            ColorRampConstructor = new BeldazaColorspectraRampConstructor();
        }

        protected override double[] GetClassBreaks()
        {
            // Example: 0.0416 / 100 rounds to 0, so the first class (0 to 0.0416) is labeled just
            // "0" and the second is labeled "0 - 0.02".
            return new[] { 0, 0.0416,
                         2, 4, 6, 8, 10, 20, 40, 60, 80, 100, 200, 400, 600, 800, 1000};
        }
        
        protected override double GetFormattedValue(double value)
        {
            return Math.Round(value / 100, VALUE_ROUNDING_PRECISION);
        }

        protected override string GetLableFormatString(int formatIndex)
        {
            return string.Format("{{{0}:#0.##}}", formatIndex);
        }
    }
}
