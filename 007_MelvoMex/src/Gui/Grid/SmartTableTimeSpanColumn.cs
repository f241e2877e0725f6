/*
 * Grid column for TimeSpan values, parsed with ParseTimeSpanValues, which accepts whatever
 * TimeSpan.TryParse accepts and fails otherwise.
 */
using System;

namespace MelvoMex.Gui.Grid
{
    public class SmartTableTimeSpanColumn : SmartTableColumn<TimeSpan>
    {
        public SmartTableTimeSpanColumn() 
            : this (string.Empty, string.Empty)
        {
        }

        public SmartTableTimeSpanColumn(string name, string caption)
            : base(name, caption)
        {
            ParseFunction = ParseTimeSpanValues;
        }
    }
}
