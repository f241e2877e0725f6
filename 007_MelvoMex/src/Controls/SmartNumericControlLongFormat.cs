/*
 * Parses and formats long values in the current culture. The bounds default to the full Int64
 * range, so by default the range check in the base class rejects nothing that Int64.TryParse
 * accepts.
 */
using System;
using System.Globalization;
using System.Linq;

namespace MelvoMex.Controls
{
    sealed class SmartNumericControlLongFormat : SmartNumericControlFormat<long>
    {
        public SmartNumericControlLongFormat()
            : base(SmartNumericControl.NumericType.Long)
        {
            ResetMax();
            ResetMin();
        }

        protected override void ResetMin()
        {
            TypedMin = Int64.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Int64.MaxValue;
        }

        public override Nullable<long> TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
                                              {
                                                  long result;
                                                  // Text beyond the Int64 range fails here and yields
                                                  // null rather than an exception.
                                                  return Int64.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture,
                                                                        out result) ? result : (Int64?) null;
                                              });
        }

        public override long ConvertToType(object value)
        {
            // Convert.ToInt64 takes numeric types and numeric strings; a boxed double such as 2.5
            // rounds to the even value 2.
            return Convert.ToInt64(value);
        }

        public override string TypedValueToString(long value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
}
