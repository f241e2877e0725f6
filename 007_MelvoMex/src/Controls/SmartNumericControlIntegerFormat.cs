/*
 * Parses and formats int values in the current culture. The bounds default to the full Int32
 * range, so until Min or Max is set, only text that cannot be parsed or that overflows is
 * rejected.
 */
using System;
using System.Globalization;
using System.Linq;

namespace MelvoMex.Controls
{
    sealed class SmartNumericControlIntegerFormat : SmartNumericControlFormat<int>
    {
        public SmartNumericControlIntegerFormat()
            : base(SmartNumericControl.NumericType.Integer)
        {
            ResetMax();
            ResetMin();
        }

        protected override void ResetMin()
        {
            TypedMin = Int32.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Int32.MaxValue;
        }

        public override Nullable<int> TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
                                              {
                                                  int result;
                                                  // With NumberStyles.Any, "1.0" parses as 1 but "1.5"
                                                  // fails; in a culture that groups with commas,
                                                  // "1,000" parses as 1000.
                                                  return Int32.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture,
                                                                        out result) ? result : (Int32?) null;
                                              });
        }

        public override int ConvertToType(object value)
        {
            // Convert.ToInt32 rounds a fractional double to the nearest even number and throws
            // OverflowException outside Int32, so assigning Min or Max can throw.
            return Convert.ToInt32(value);
        }

        public override string TypedValueToString(int value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
}
