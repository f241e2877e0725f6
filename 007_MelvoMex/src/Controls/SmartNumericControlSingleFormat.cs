/*
 * Parses and formats float values in the current culture, with the full Single range as the
 * default bounds. After Single.TryParse succeeds, the base class applies the Min..Max check.
 * Output is optionally rounded to Precision digits and then formatted with a pattern that is
 * rebuilt when Precision is set.
 */
using System;
using System.Globalization;

namespace MelvoMex.Controls
{
    internal sealed class SmartNumericControlSingleFormat : SmartNumericControlFormat<Single>,
                                                            ISmartPrecisionAwareNumericControlFormat
    {
        public SmartNumericControlSingleFormat()
            : base(SmartNumericControl.NumericType.Single)
        {
            ResetMax();
            ResetMin();
            // Setting Precision here builds the first OutputFormat; -1 means no rounding and a
            // pattern with 15 optional fractional digits.
            Precision = -1;
        }

        protected override void ResetMin()
        {
            TypedMin = Single.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Single.MaxValue;
        }

        private int m_precision;

        public int Precision
        {
            get { return m_precision; }
            set
            {
                m_precision = value;
                // Example: Precision 3 builds 0.###, and 0 builds a pattern with no optional
                // digits after the point.
                int actualPrecision = (Precision > -1) ? Precision : 15;
                OutputFormat = "0.";
                for (int i = 0; i < actualPrecision; i++)
                {
                    OutputFormat += "#";
                }
            }
        }

        private string OutputFormat { get; set; }

        public override Nullable<Single> TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
                                              {
                                                  Single result;
                                                  // Parse failure, including text outside the Single
                                                  // range in whatever way Single.TryParse reports it,
                                                  // gives null before the bounds check.
                                                  return Single.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture,
                                                                         out result) ? result : (Single?) null;
                                              });
        }

        public override Single ConvertToType(object value)
        {
            return System.Convert.ToSingle(value);
        }

        public override string TypedValueToString(Single value)
        {
            if (Precision > -1) 
            {
                // The float is widened to double for Math.Round and narrowed back with
                // Convert.ToSingle; 1.23456f at Precision 2 becomes 1.23f.
                value = Convert.ToSingle(Math.Round(value, Precision));
            }

            return value.ToString(OutputFormat, CultureInfo.CurrentCulture);
        }
    }
}
