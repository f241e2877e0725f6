using System;
using System.Globalization;
using MelvoMex.Utils;

namespace MelvoMex.Controls
{
    /// <summary>
    /// Non-generic class to simulate abstract base class
    /// Abstract class containing logic for control. 
    /// All fields are project to public interface of the control.
    /// </summary>
    public abstract class SmartNumericControlFormat : ISmartNumericControlFormat
    {
        /// <summary>
        /// Non-generic base that lets the control hold any typed format through one reference.
        /// Values cross it as object.
        /// </summary>
        public abstract object TryParse(string text);
        public abstract string ToString(object value);

        public abstract object Max { get; set; }
        public abstract object Min { get; set; }

        protected SmartNumericControlFormat(SmartNumericControl.NumericType dataType)
        {
            DataType = dataType;
        }

        public SmartNumericControl.NumericType DataType { get; private set; }

        /// <summary>
        /// Checks whether user supplied value could potentially represent a valid value (masked).
        /// Used on changing control content.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public abstract bool IsPossiblyValid(string text);

        /// <summary>
        /// Checks whether user supplied value could represent valid value (masked) and is within allowable range.
        /// Used on leave control.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public abstract bool IsStrictlyValid(string text);
    }

    /// <summary>
    /// The class true implementation of validation and conversion logic.
    /// </summary>
    public abstract class SmartNumericControlFormat<T> : SmartNumericControlFormat
        where T : struct, IComparable
    {
        protected SmartNumericControlFormat(SmartNumericControl.NumericType dataType)
            : base(dataType)
        {
        }

        public T TypedMax { get; set; }

        public T TypedMin { get; set; }

        protected abstract void ResetMin();
        protected abstract void ResetMax();

        public override object Max
        {
            get { return TypedMax; }
            set
            {
                if (value == null)
                {
                    ResetMax();
                    return;
                }
                TypedMax = ConvertToType(value);
            }
        }

        public override object Min
        {
            get { return TypedMin; }
            set
            {
                if (value == null)
                {
                    ResetMin();
                    return;
                }
                TypedMin = ConvertToType(value);
            }
        }

        /// <summary>
        /// Tries to parse given string into value.
        /// It is used to support end-user convenience, i.e. it allows using of both comma and dot as decimal separator.
        /// </summary>
        /// <param name="text">String to parse</param>
        /// <returns>Null if parsing failed, value of type T otherwise</returns>
        public override object TryParse(string text)
        {
            return TryParseToType(text);
        }

        /// <summary>
        /// Two passes. The first only pads a missing zero. The second also changes both '.' and ','
        /// to the current decimal separator. The riskier replacement is therefore tried only when
        /// the text as typed does not parse.
        /// </summary>
        protected T? TryParse(string value, Func<string, T?> parser)
        {
            value = CorrectMisformattedValueWithoutRisk(value);
            var result = parser(value);
            if (result != null)
            {
                return new T?(result.Value);
            }

            value = CorrectMisformattedValueWithRisk(value);
            return parser(value);
        }

        /// <summary>
        /// Replaces both dots and commas with the current decimal separator
        /// and then completes a missed zero at the beginning or at the end of the string.
        /// </summary>
        /// <param name="val">Incoming value to parse</param>
        /// <returns>Value that can (potentially) be successfully parsed</returns>
        private string CorrectMisformattedValueWithRisk(string val)
        {
            if (string.IsNullOrEmpty(val)) return val;
            var sep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // For example, with ',' as the separator, "1.5" becomes "1,5".
            val = val.Replace(".", sep).Replace(",", sep);
            return CorrectMisformattedValueWithoutRisk(val);
        }

        private string CorrectMisformattedValueWithoutRisk(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            var sep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

            //special case of "," and "." parsing
            if (value.StartsWith(sep))
            {
                value = "0" + value;
            }

            if (value.EndsWith(sep))
            {
                value += "0";
            }
            return value;
        }

        /// <summary>
        /// Converts value of type T to string.
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <returns>String representation of given value</returns>
        public override string ToString(object value)
        {
            // Strings are refused so that callers parse text with TryParse and do not rely on
            // Convert's string handling.
            if (value is string)
            {
                throw new ArgumentException("Argument type can't be string");
            }
            var strongTypedValue = ConvertToTypeSafe(value);
            return ((strongTypedValue == null) ? string.Empty : TypedValueToString(strongTypedValue.Value));
        }

        public T? ConvertToTypeSafe(object value)
        {
            try
            {
                // Null and values that fail to convert both give null, which ToString shows as
                // empty text.
                if (CommonUtils.IsNull(value))
                {
                    return null;
                }
                var valueToSet = ConvertToType(value);
                return valueToSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public abstract System.Nullable<T> TryParseToType(string valueToParse);
        public abstract T ConvertToType(object value);
        public abstract string TypedValueToString(T value);

        public override bool IsStrictlyValid(string text)
        {
            // Empty text counts as valid, so clearing the control is always allowed and leaves
            // Value null.
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }

            //if it isn't possible to convert it into value the text is definitely incorrect
            var value = TryParseToType(text);
            if (value == null)
            {
                return false;
            }

            // Both bounds are inclusive.
            return ((TypedMin.CompareTo(value.Value) <= 0) && (TypedMax.CompareTo(value.Value) >= 0));
        }

        public override bool IsPossiblyValid(string text)
        {
            // minus is special case
            if (text == "-")
            {
                return (TypedMin.CompareTo(ConvertToType(0)) < 0);
            }
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }

            // While typing, a value may still lie between zero and the nearer bound,
            // so only the bound on the side of its sign is enforced.
            var value = TryParseToType(text);
            if (value == null)
            {
                return false;
            }
            return (value.Value.CompareTo(ConvertToType(0)) >= 0)
                       ? (TypedMax.CompareTo(value.Value) >= 0)
                       : (TypedMin.CompareTo(value.Value) <= 0);
        }
    }

    /// <summary>
    /// Internal implementation
    /// </summary>
    internal sealed class SmartNumericControlShortFormat : SmartNumericControlFormat<Int16>
    {
        public SmartNumericControlShortFormat()
            : base(SmartNumericControl.NumericType.Short)
        {
            // The bounds start at the full Int16 range until Min or Max is set.
            ResetMax();
            ResetMin();
        }

        #region overrides

        protected override void ResetMin()
        {
            TypedMin = Int16.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Int16.MaxValue;
        }

        public override short? TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse,
                            (v) =>
                            {
                                short result;

                                // NumberStyles.Any also accepts group separators, white space,
                                // currency symbols and exponents in the current culture.
                                return Int16.TryParse(
                                            v,
                                            NumberStyles.Any,
                                            CultureInfo.CurrentCulture,
                                            out result)
                                           ? result
                                           : (short?)null;
                            });
        }

        public override short ConvertToType(object value)
        {
            return Convert.ToInt16(value);
        }

        public override string TypedValueToString(short value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
