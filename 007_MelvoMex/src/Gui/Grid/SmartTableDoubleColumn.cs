/*
 * Grid column for double values that parses text in the current culture and then the invariant
 * culture, and clamps the result to MinValue..MaxValue. The limits start at the int range and can
 * be changed. Out-of-range input is clamped rather than rejected, while unparsable text fails.
 */
using System;
using System.Globalization;

namespace MelvoMex.Gui.Grid
{
    public class SmartTableDoubleColumn : SmartTableColumn<double>
    {
        public SmartTableDoubleColumn() 
            : this (string.Empty, string.Empty)
        {
            // The chained constructor has already run Initialize, so for this constructor it runs
            // twice and sets the same values again.
            Initialize();
        }

        public SmartTableDoubleColumn(string name, string caption)
            : base(name, caption)
        {
            Initialize();
        }

        private void Initialize()
        {
            ParseFunction = ParseDoubleValues;
            MinValue = -2147483648;
            MaxValue = 2147483647;
        }

        private double ParseDoubleValues(string cellValue)
        {
            double retVal = ParseDoubleValuesWithoutLimitation(cellValue);
            // Clamps: with the default limits, "3e10" becomes 2147483647.
            if (retVal < MinValue) retVal = MinValue;
            if (retVal > MaxValue) retVal = MaxValue;
            return retVal;
        }

        private double ParseDoubleValuesWithoutLimitation(string cellValue)
        {
            double retVal;

            // NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding
            // white space, but no thousands separators. In a culture with a comma decimal
            // separator, "1.5" fails the first attempt and parses as 1.5 in the invariant culture.
            if (double.TryParse(cellValue, NumberStyles.Float, CultureInfo.CurrentCulture, out retVal) ||
                double.TryParse(cellValue, NumberStyles.Float, CultureInfo.InvariantCulture, out retVal))
            {
                return retVal;
            }
            throw new ArgumentException();
        }

        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
