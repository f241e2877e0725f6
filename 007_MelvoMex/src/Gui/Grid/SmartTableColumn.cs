/*
 * Base grid column behavior for one value type, holding name, caption, units, read-only state and
 * a replaceable ParseFunction. TryParse calls ParseFunction and treats any exception as a failed
 * parse, so the shared Parse helpers signal bad text by throwing ArgumentException. Derived
 * columns choose which helper becomes the ParseFunction.
 */
using System;
using FenteLio.MelvoMex;
using System.Globalization;

namespace MelvoMex.Gui.Grid
{
    public class SmartTableColumn<TValue> : ISmartTableColumn
    {
        public SmartTableColumn(string name, string caption)
        {
            Name = name;
            Caption = caption;
            Units = string.Empty;
            ValueType = typeof(TValue);
        }

        public string Name { get; private set; }
        public string Caption { get; private set; }
        public string Units { get; set; }
        public bool IsReadOnly { get; set; }
        public Type ValueType { get; private set; }
        public bool TryParse(string cellValue, out object parsedValue)
        {
            // On failure the output is the type's default value, for example 0 or null, and the
            // caller must check the return value.
            parsedValue = default(TValue);
            TValue value;
            if (TryParseInternal(cellValue, out value))
            {
                parsedValue = value;
                return true;
            }
            return false;
        }

        public Func<string, TValue> ParseFunction { get; set; }

        private bool TryParseInternal(string cellValue, out TValue parsedValue)
        {
            // A missing parse function is a setup error; it throws instead of reporting a failed
            // parse, and the exception passes out of TryParse.
            if (ParseFunction == null)
            {
                throw new InvalidOperationException("Parse function is not specified");
            }
            
            parsedValue = default(TValue);

            try
            {
                parsedValue = ParseFunction(cellValue);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public TimeSpan ParseTimeSpanValues(string cellValue)
        {
            TimeSpan retVal;
            if (TimeSpan.TryParse(cellValue, out retVal ))
            {
                return retVal;
            }
            throw new ArgumentException();
        }

        public DateTime ParseDateTimeValues(string cellValue)
        {
            DateTime retVal;

            // Tries the current culture first, then the invariant culture, so text in either form
            // is accepted; leading, trailing and inner white space is allowed.
            if (DateTime.TryParse(cellValue, System.Globalization.CultureInfo.CurrentCulture, 
                DateTimeStyles.AllowWhiteSpaces, out retVal) || 
                DateTime.TryParse(cellValue, System.Globalization.CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces, out retVal) )
            {
                return retVal;
            }
            throw new ArgumentException();
        }

        public bool ParseBooleanValues(string cellValue)
        {
            bool retVal;
            if (bool.TryParse(cellValue, out retVal))
            {
                return retVal;
            }
            // Throwing rather than returning a value lets TryParseInternal report the failure as
            // false.
            throw new ArgumentException();
        }
    }
}
