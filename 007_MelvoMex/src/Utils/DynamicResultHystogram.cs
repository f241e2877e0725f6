using System;
using System.Collections.Generic;
using FenteLio.MelvoMex;

namespace MelvoMex.Utils
{
    /// <summary>
    /// Class used to calculate frequency of result value.
    /// </summary>
    public class DynamicResultHystogram : IDynamicResultHystogram
    {
        /// <summary>
        /// Hystogram values for generated results.
        /// </summary>
        private readonly SortedList<double, long> m_internalHystogram = new SortedList<double, long>();

        /// <summary>
        /// Maximum result value.
        /// </summary>
        private double m_maxValue = double.MinValue;

        /// <summary>
        /// Minimum result value.
        /// </summary>
        private double m_minValue = double.MaxValue;
        
        /// <summary>
        /// Initializes a new instance of the DynamicResultHystogram class.
        /// </summary>
        public DynamicResultHystogram()
        {
            this.Precision = 2;
            this.AsAbsolute = false;
        }

        /// <summary>
        /// Gets or sets rounding precision.
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether to use absolute values.
        /// </summary>
        public bool AsAbsolute { get; set; }

        /// <summary>
        /// Adds new result value.
        /// </summary>
        /// <param name="currentValue">Result value to add.</param>
        public void AddValue(double currentValue)
        {
            currentValue = this.AsAbsolute ? Math.Abs(currentValue) : currentValue;

            // Extremes are taken before rounding, after AsAbsolute, so they keep full precision
            // for widening the histogram later.
            if (currentValue > this.m_maxValue)
            {
                this.m_maxValue = currentValue;
            }

            if (currentValue < this.m_minValue)
            {
                this.m_minValue = currentValue;
            }

            // A negative precision counts values unrounded, since Math.Round rejects negative
            // digits.
            if (this.Precision >= 0)
            {
                currentValue = Math.Round(currentValue, this.Precision);
            }

            this.AddValueToHystogramUnchanged(currentValue);
        }

        /// <summary>
        /// Increments frequency of given value.
        /// </summary>
        /// <param name="currentValue">Result value to add.</param>
        private void AddValueToHystogramUnchanged(double currentValue)
        {
            long outValue;
            // A value not yet present ends up with a count of one.
            if (!this.m_internalHystogram.TryGetValue(currentValue, out outValue))
            {
                outValue = 0;
            }

            this.m_internalHystogram[currentValue] = outValue + 1;
        }

        private double[] m_values;
        private long[] m_frequencies;

        /// <summary>
        /// Gets hystogram values on X and Y axis.
        /// </summary>
        /// <param name="values">X axis values.</param>
        /// <param name="frequencies">Y axis values.</param>
        public void GetHystogramValues(out double[] values, out long[] frequencies)
        {
            // Arrays are built once and cached; values added afterwards are not reflected until
            // Clear is called.
            if ((this.m_frequencies == null) || (this.m_values == null))
            {
                if ((this.m_internalHystogram.Count % 2) == 0)
                {
                    this.m_internalHystogram.RemoveAt(this.m_internalHystogram.Count / 2);
                }

                this.MakeSureMaxAndMinAreWithinHystogram();

                this.m_values = new double[this.m_internalHystogram.Count];
                this.m_internalHystogram.Keys.CopyTo(this.m_values, 0);

                this.m_frequencies = new long[this.m_internalHystogram.Count];
                this.m_internalHystogram.Values.CopyTo(this.m_frequencies, 0);
            }

            // Callers receive the cached arrays themselves, so edits to them persist across calls.
            values = this.m_values;
            frequencies = this.m_frequencies;
        }

        private void MakeSureMaxAndMinAreWithinHystogram()
        {
            var mainRoundedValues = this.m_internalHystogram.Keys;
            if (this.HystogramHasAnyValues(mainRoundedValues) && (this.Precision >= 0))
            {
                // One rounding step, e.g. Precision 2 gives 0.01.
                var mainRoundedValueStep = Math.Pow(0.1, this.Precision);

                // When rounding lifted the lowest key above the true minimum, e.g. 1.236 to 1.24,
                // a key one step below (about 1.23) gains one count.
                if (mainRoundedValues[0] > this.m_minValue)
                {
                    this.AddValueToHystogramUnchanged(Math.Round(this.m_minValue, this.Precision) - mainRoundedValueStep);
                }

                // Same for the top: a maximum of 1.234 rounds to 1.23, so about 1.24 gains one
                // count.
                if (mainRoundedValues[mainRoundedValues.Count - 1] < this.m_maxValue)
                {
                    this.AddValueToHystogramUnchanged(Math.Round(this.m_maxValue, this.Precision) + mainRoundedValueStep);
                }
            }
        }

        private bool HystogramHasAnyValues(IList<double> mainRoundedValues)
        {
            // The sentinel extremes mean no value was added since construction or Clear.
            return ((this.m_maxValue != double.MinValue) && (this.m_maxValue != double.MaxValue)) && (mainRoundedValues.Count > 0);
        }

        /// <summary>
        /// Clears all calculations.
        /// </summary>
        public void Clear()
        {
            this.m_internalHystogram.Clear();
            this.m_maxValue = double.MinValue;
            this.m_minValue = double.MaxValue;

            // Dropping the cache forces the next GetHystogramValues call to rebuild.
            this.m_values = null;
            this.m_frequencies = null;
        }
    }
}
