/*
 * Grid column for int values that parses text in the current culture and then the invariant
 * culture, and clamps the result to MinValue..MaxValue. The default limits are the full int range,
 * so clamping only matters once a caller narrows them. Text that overflows int fails parsing
 * instead of being clamped.
 */
using System;
using System.Globalization;

namespace MelvoMex.Gui.Grid
{
    public class SmartTableIntegerColumn : SmartTableColumn<int>
    {
        public SmartTableIntegerColumn() 
            : this(string.Empty, string.Empty) 
        {
            Initialize();
        }

        public SmartTableIntegerColumn(string name, string caption)
            : base(name, caption)
        {
            Initialize();
        }

        private void Initialize()
        {
            ParseFunction = ParseIntegerValues;
            MinValue = int.MinValue;
            MaxValue = int.MaxValue;
        }

        private int ParseIntegerValues(string cellValue)
        {
            int retVal = ParseIntegerValuesWithoutLimitation(cellValue);
            // With MinValue set to 0, "-5" becomes 0; the default limits change nothing.
            if (retVal < MinValue) retVal = MinValue;
            if (retVal > MaxValue ) retVal = MaxValue ;
            return retVal;
        }

        private int ParseIntegerValuesWithoutLimitation(string cellValue)
        {
            int retVal;

            // NumberStyles.Integer allows only a leading sign and surrounding white space, so
            // "1,000" or "99999999999" fails both attempts and the parse fails.
            if (int.TryParse(cellValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out retVal) || 
                int.TryParse(cellValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out retVal) )
            {
                return retVal;
            }
            throw new ArgumentException();
        }

        public int MinValue { get; set; }
        public int MaxValue { get; set; }
    }
}
