using System;
using System.Collections.Generic;
using FenteLio.MelvoMex;

namespace MelvoMex.Utils
{
    /// <summary>
    /// Dynamic implementation of IDynamicResultHistogram handling all the trouble in retrieving numbers 
    /// of value ranges. Instead use: IDynamicResultHistogram.AddValue() and retrieve the histogram 
    /// with DynamicResultHistogram.GetHistogramValues().
    /// </summary>
    public class DynamicResultHistogram : IDynamicResultHistogram
    {

        #region Fields

        private double[] m_values;
        private long[] m_frequencies;

        /// <summary>
        /// Keys are the rounded values kept in ascending order; the values are how many times each
        /// occurred.
        /// </summary>
        private readonly SortedList<double, long> m_internalHistogram = new SortedList<double, long>();
        private double m_maxValue = double.MinValue;
        private double m_minValue = double.MaxValue;

        #endregion // Fields

        #region Constructors

        public DynamicResultHistogram()
        {
            Precision = 2;
            AsAbsolute = false;
        }

        #endregion // Constructors

        #region IDynamicResultHistogram Members

        public int Precision { get; set; }

        public bool AsAbsolute { get; set; }

        public void AddValue(double currentValue)
        {
            // With AsAbsolute, negative values count with their positive counterparts.
            currentValue = AsAbsolute ? Math.Abs(currentValue) : currentValue;
            

            // Min and max are kept before rounding so the edge padding can tell whether rounding
            // moved the ends inward.
            if (currentValue > m_maxValue)
            {
                m_maxValue = currentValue;
            }
            if (currentValue < m_minValue)
            {
                m_minValue = currentValue;
            }

            // A negative Precision turns off rounding and also the edge padding.
            if (Precision >= 0) {
                currentValue = Math.Round(currentValue, Precision);
            }


            AddValueToHistogramUnchanged(currentValue);
        }

        /// <summary>
        /// Base implementation of adding an already precision rounded value
        /// to the internal sorted histogram.
        /// </summary>
        /// <param name="currentValue">Precision rounded value</param>
        private void AddValueToHistogramUnchanged(double currentValue) {
            long freq;
            if (!m_internalHistogram.TryGetValue(currentValue, out freq)) {
                freq = 0;
            }
            m_internalHistogram[currentValue] = freq + 1;
        }

        public void Clear()
        {
            m_internalHistogram.Clear();
            m_maxValue = double.MinValue;
            m_minValue = double.MaxValue;
            m_values = null;
            m_frequencies = null;
        }

        /// <summary>
        /// Gets the histogram as over a double array of values and a long array of frequencies.
        /// </summary>
        /// <param name="values">value boundaries of the histogram</param>
        /// <param name="frequencies">frequenctes of each bar in histogram. The length is the same as that of values</param>
        public void GetHistogramValues(out double[] values, out long[] frequencies)
        {
            // The result is built once and cached; values added later are not reflected until
            // Clear is called.
            if (m_frequencies == null || m_values == null)
            {
                // Ensuring that the histogram is always an odd number of values. Otherwise we would have
                // the exact middle value displayed twice.
                if (m_internalHistogram.Count%2 == 0) {
                    m_internalHistogram.RemoveAt(m_internalHistogram.Count/2);
                }


                // The padding happens after the odd-count trim, so the final count can be even
                // again.
                this.MakeSureMaxAndMinAreWithinHistogram();

                m_values = new double[m_internalHistogram.Count];
                m_internalHistogram.Keys.CopyTo(m_values, 0);

                m_frequencies = new long[m_internalHistogram.Count];
                m_internalHistogram.Values.CopyTo(m_frequencies, 0);
            }

            values = m_values;
            frequencies = m_frequencies;
        }


        private void MakeSureMaxAndMinAreWithinHistogram() {
            var histogramValues = this.m_internalHistogram.Keys;

            if (!HistogramHasAnyValues(histogramValues) || Precision < 0) return;
            // One rounding step, e.g. 0.01 at Precision 2.
            var stepSize = Math.Pow(0.1d, Precision);

            // If the minimum rounded upward (1.006 becomes 1.01), a zero-count bin one step below
            // is added (1.00), so the true minimum lies inside the range.
            if (histogramValues[0] > m_minValue) {
                AddValueToHistogramUnchanged(Math.Round(m_minValue, Precision) - stepSize);
            }
            if (histogramValues[histogramValues.Count - 1] < m_maxValue) {
                AddValueToHistogramUnchanged(Math.Round(m_maxValue, Precision) + stepSize);
            }
        }

        private bool HistogramHasAnyValues(IList<double> mainRoundedValues) {
            // A max still at either sentinel means nothing has been added since construction.
            return m_maxValue != double.MinValue && m_maxValue != double.MaxValue && mainRoundedValues.Count > 0;
        }

        #endregion
    }
}
