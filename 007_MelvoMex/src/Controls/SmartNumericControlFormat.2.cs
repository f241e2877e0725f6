/*
 * Shared base for the typed numeric formats. Each subclass supplies parsing, conversion and
 * formatting for one struct type and sets its bounds in its constructor through ResetMin and
 * ResetMax. The object-typed interface members box or unbox through these typed hooks. Every
 * parse, including both validity checks, passes through the range-checking TryParse helper.
 */
using System;
using System.Collections.Generic;

namespace MelvoMex.Controls
{
    public abstract class SmartNumericControlFormat<T> : ISmartNumericControlFormat
        where T : struct, IComparable<T>
    {
        protected SmartNumericControlFormat(SmartNumericControl.NumericType dataType)
        {
            DataType = dataType;
        }

        public SmartNumericControl.NumericType DataType { get; private set; }

        protected abstract void ResetMin();
        protected abstract void ResetMax();

        public T TypedMin { get; protected set; }
        public T TypedMax { get; protected set; }

        /// <summary>
        /// Max and Min box the typed bounds; assigning runs ConvertToType, so it accepts any value
        /// that conversion accepts and throws where that conversion throws.
        /// </summary>
        public object Max
        {
            get { return TypedMax; }
            set { TypedMax = ConvertToType(value); }
        }

        public object Min
        {
            get { return TypedMin; }
            set { TypedMin = ConvertToType(value); }
        }

        /// <summary>
        /// Runs the converter, then rejects results below TypedMin or above TypedMax, with both
        /// bounds inclusive. Example: with Min 0 and Max 10, "10" passes and "11" gives null.
        /// </summary>
        protected Nullable<TResult> TryParse<TResult>(string text, Func<string, TResult?> converter) 
            where TResult : struct
        {
            TResult? result = converter.Invoke(text);
            if (result == null)
            {
                return null;
            }

            // The bounds are converted to TResult first, so the comparison uses TResult's default
            // comparer.
            if (Comparer<TResult>.Default.Compare((TResult)Convert.ChangeType(TypedMin, Type.GetTypeCode(typeof(TResult))), result.Value) > 0)
            {
                return null;
            }

            if (Comparer<TResult>.Default.Compare((TResult)Convert.ChangeType(TypedMax, Type.GetTypeCode(typeof(TResult))), result.Value) < 0)
            {
                return null;
            }

            return result;
        }

        public abstract Nullable<T> TryParseToType(string valueToParse);
        public object TryParse(string text)
        {
            return TryParseToType(text);
        }

        public abstract T ConvertToType(object value);

        public abstract string TypedValueToString(T value);
        public string ToString(object value)
        {
            // The value must be a boxed T; a boxed value of another numeric type throws
            // InvalidCastException.
            return TypedValueToString((T)value);
        }

        public bool IsPossiblyValid(string text)
        {
            // Empty text and a lone minus sign count as possibly valid, along with any in-range
            // number, so these partial entries are not rejected.
            return TryParse(text) != null || text == string.Empty || text == "-";
        }

        public bool IsStrictlyValid(string text)
        {
            // Min and Max box struct values and are never null, so the result always comes from
            // TryParse.
            if (Min == null)
            {
                if (Max == null)
                {
                    return true;
                }
                return TryParse(text) != null;
            }
            return TryParse(text) != null;
        }
    }
}
