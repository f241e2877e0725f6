/*
 * Grid column for bool values whose parser is ParseBooleanValues, so only text bool.TryParse
 * accepts, such as "true" or "False", is taken.
 */
namespace MelvoMex.Gui.Grid
{
    public class SmartTableBooleanColumn : SmartTableColumn<bool>
    {
        public SmartTableBooleanColumn()
            : this(string.Empty, string.Empty)
        {
        }

        public SmartTableBooleanColumn(string name, string caption)
            : base(name, caption)
        {
            ParseFunction = ParseBooleanValues;
        }
    }
}
