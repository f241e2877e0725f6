/*
 * Grid column for DateTime values, parsed with ParseDateTimeValues, which tries the current
 * culture and then the invariant culture.
 */
using System;

namespace MelvoMex.Gui.Grid
{
    public class SmartTableDateTimeColumn : SmartTableColumn<DateTime>
    {
        public SmartTableDateTimeColumn()
            : this(string.Empty, string.Empty)
        {
        }

        public SmartTableDateTimeColumn(string name, string caption)
            : base(name, caption)
        {
            ParseFunction = ParseDateTimeValues;
        }
    }
}
