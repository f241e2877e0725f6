// The ArcObjects stand-in (ESRI.ArcGIS.esriSystem: helpers that compute). ArcMap and its ArcObjects API are a
// host program that is not rebuilt here.
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
    /// <summary>Converts between units; decimal degrees count as arc length on the WGS 1984 equator.</summary>
    public class UnitConverterClass : IUnitConverter
    {
        private static readonly Dictionary<esriUnits, double> MetersPerUnit = new Dictionary<esriUnits, double>
        {
            { esriUnits.esriUnknownUnits, 1.0 },
            { esriUnits.esriInches, 0.0254 },
            { esriUnits.esriPoints, 0.0254 / 72.0 },
            { esriUnits.esriFeet, 0.3048 },
            { esriUnits.esriYards, 0.9144 },
            { esriUnits.esriMiles, 1609.344 },
            { esriUnits.esriNauticalMiles, 1852.0 },
            { esriUnits.esriMillimeters, 0.001 },
            { esriUnits.esriCentimeters, 0.01 },
            { esriUnits.esriMeters, 1.0 },
            { esriUnits.esriKilometers, 1000.0 },
            { esriUnits.esriDecimalDegrees, Math.PI * 6378137.0 / 180.0 },
            { esriUnits.esriDecimeters, 0.1 }
        };

        public double ConvertUnits(double value, esriUnits inUnits, esriUnits outUnits)
        {
            return value * MetersPerUnit[inUnits] / MetersPerUnit[outUnits];
        }
    }

    /// <summary>Natural breaks (Jenks) classification of a histogram: ascending values with their frequencies.</summary>
    public class NaturalBreaksClass : IClassifyGEN
    {
        private double[] m_breaks = new double[0];

        /// <summary>The lowest value, then the upper bound of each class.</summary>
        public object ClassBreaks { get { return m_breaks; } }

        /// <summary>Finds the breaks that minimise the variance within the classes (fewer classes where there are fewer values).</summary>
        public void Classify(object doubleArrayValues, object longArrayFrequencies, ref int numClasses)
        {
            var values = (double[])doubleArrayValues;
            var weights = (long[])longArrayFrequencies;
            int n = values.Length;
            int k = Math.Min(numClasses, n);
            if (n == 0 || k < 1)
            {
                m_breaks = new double[0];
                return;
            }
            var lower = new int[n + 1, k + 1];
            var variance = new double[n + 1, k + 1];
            for (int j = 1; j <= k; j++)
            {
                lower[1, j] = 1;
                for (int i = 2; i <= n; i++) variance[i, j] = double.PositiveInfinity;
            }
            for (int l = 2; l <= n; l++)
            {
                double sum = 0, squares = 0, weight = 0, v = 0;
                for (int m = 1; m <= l; m++)
                {
                    int i3 = l - m + 1;
                    double value = values[i3 - 1], w = weights[i3 - 1];
                    squares += w * value * value;
                    sum += w * value;
                    weight += w;
                    v = weight > 0 ? squares - sum * sum / weight : 0;
                    int i4 = i3 - 1;
                    if (i4 == 0) continue;
                    for (int j = 2; j <= k; j++)
                    {
                        if (variance[l, j] >= v + variance[i4, j - 1])
                        {
                            lower[l, j] = i3;
                            variance[l, j] = v + variance[i4, j - 1];
                        }
                    }
                }
                lower[l, 1] = 1;
                variance[l, 1] = v;
            }
            var breaks = new double[k + 1];
            breaks[0] = values[0];
            breaks[k] = values[n - 1];
            for (int count = k, last = n; count >= 2; count--)
            {
                int index = lower[last, count] - 2;
                breaks[count - 1] = values[Math.Max(0, index)];
                last = lower[last, count] - 1;
            }
            m_breaks = breaks;
            numClasses = k;
        }
    }
}
