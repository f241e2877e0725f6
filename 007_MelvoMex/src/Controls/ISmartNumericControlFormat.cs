/*
 * Contract for a numeric text format, with boxed bounds, parsing, formatting and loose and strict
 * validity checks; a second internal interface adds a settable precision.
 */
namespace MelvoMex.Controls
{
    public interface ISmartNumericControlFormat
    {
        SmartNumericControl.NumericType DataType { get; }
        object Max { get; set; }
        object Min { get; set; }
        object TryParse(string text);
        string ToString(object value);
        bool IsPossiblyValid(string text);
        bool IsStrictlyValid(string text);
    }

    internal interface ISmartPrecisionAwareNumericControlFormat
    {
        int Precision { get; set; }
    }
}
