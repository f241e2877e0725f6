/*
 * Parses and formats double values in the current culture, with the full double range as the
 * default bounds. Parsing runs Double.TryParse, then the base class turns any result outside
 * Min..Max into null. Formatting uses a pattern that is rebuilt every time Precision is set.
 */
using System;
using System.Globalization;
using System.Linq;

namespace MelvoMex.Controls
{
    sealed class SmartNumericControlDoubleFormat : SmartNumericControlFormat<double>, ISmartPrecisionAwareNumericControlFormat
    {
        public SmartNumericControlDoubleFormat()
            : base(SmartNumericControl.NumericType.Double)
        {
            ResetMax();
            ResetMin();
            // Setting Precision here also builds OutputFormat; -1 means no rounding and at most 15
            // fractional digits shown.
            Precision = -1;
        }

        protected override void ResetMin()
        {
            TypedMin = Double.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Double.MaxValue;
        }

        private int m_precision;

        public int Precision
        {
            get { return m_precision; }
            set
            {
                m_precision = value;
                // Example: Precision 2 gives the pattern 0.##, so 3.14159 prints as 3.14 and 2.5
                // as 2.5; any negative value uses 15 places.
                int actualPrecision = (Precision > -1) ? Precision : 15;
                OutputFormat = "0.";
                for (int i = 0; i < actualPrecision; i++)
                {
                    OutputFormat += "#";
                }
            }
        }

        private string OutputFormat { get; set; }

        public override Nullable<double> TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
                                              {
                                                  double result;
                                                  // NumberStyles.Any accepts group separators,
                                                  // currency symbols, exponents and parentheses in the
                                                  // current culture's form; a failed parse gives null
                                                  // before any range check.
                                                  return Double.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture,
                                                                         out result) ? result : (Double?) null;
                                              });
        }

        public override double ConvertToType(object value)
        {
            return Convert.ToDouble(value);
        }

        public override string TypedValueToString(double value)
        {
            if (Precision > -1)
            {
                // Rounding happens before formatting; with no precision set, the pattern alone
                // limits the digits shown.
                value = Math.Round(value, Precision);
            }

            return value.ToString(OutputFormat, CultureInfo.CurrentCulture);
        }
    }
}
