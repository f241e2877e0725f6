/*
 * Builds a 16-class renderer for cumulative values. Breaks come from natural-breaks classification
 * of a dynamic histogram, and colors come from the bicolor ramp. Histogram must be assigned before
 * the base class asks for breaks. Labels divide values by 100 and round to one decimal.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using FenteLio.MelvoMex;
using FenteLio;

namespace Beldaza.Core.Raster.Rendering
{
    class BeldazaCummulativeRasterRendererConstructor : BeldazaPregeneratedClassRendererConstructor, IBeldazaDynamicHistrogramAssignable
    {
        const int CLASS_COUNT = 16;
        const double DEFAULT_DIAGRAM_MAX = 100;
        const int VALUE_ROUNDING_PRECISION = 1;

        public BeldazaCummulativeRasterRendererConstructor()
        {
            ColorRampConstructor = new BeldazaBiColorRampConstructor();
        }

        public IDynamicResultHistogram Histogram { get; set; }

        protected override double[] GetClassBreaks()
        {
            // Natural breaks places boundaries where the histogram's value distribution has gaps,
            // rather than at equal intervals.
            IClassifyGEN breaks = new NaturalBreaksClass();

            double[] arrayValues;
            long[] arrayCounts;
            Histogram.GetHistogramValues(out arrayValues, out arrayCounts);

            int count = CLASS_COUNT;
            // The count is passed by reference, so Classify can change it. It is reset below only
            // in the fallback case.
            breaks.Classify(arrayValues, arrayCounts, ref count);

            double[] classBreaks = (double[])breaks.ClassBreaks;

            // If classification yields nothing, or only NaN, breaks are spaced evenly from 0 to
            // 100. For example, 17 values 0, 6.25, 12.5, …, 100 appear as labels 0, 0.1, 0.1, …,
            // 1.
            if (classBreaks.Length == 0 || (classBreaks.Length == 1 && double.IsNaN(classBreaks[0])))
            {
                count = CLASS_COUNT;
                classBreaks = new double[count + 1];

                for (int i = 0; i < count + 1; i++)
                {
                    classBreaks[i] = DEFAULT_DIAGRAM_MAX * i / count;
                }
            }
            else
            {
                Array vals = arrayValues;
                // The top break is replaced by the last histogram value, so the highest class ends
                // at that value.
                classBreaks[classBreaks.Length - 1] = (double)vals.GetValue(vals.Length - 1);
            }
            return classBreaks;
        }

        protected override double GetFormattedValue(double value)
        {
            return Math.Round(value / 100, VALUE_ROUNDING_PRECISION);
        }

        protected override string GetLableFormatString(int formatIndex)
        {
            return string.Format("{{{0}:#0.#}}", formatIndex);
        }
    }
}
