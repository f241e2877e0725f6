/*
 * Grid column for plain text whose parser returns the text unchanged, so parsing never fails. It
 * also carries an optional Lookup for ISmartTableColumnWithLookup.
 */
using System.Linq;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui.Grid
{
    public class SmartTableStringColumn : SmartTableColumn<string>, ISmartTableColumnWithLookup
    {
        public SmartTableStringColumn() 
            : this(string.Empty, string.Empty) { }

        public SmartTableStringColumn(string name, string caption)
            : base(name, caption)
        {
            // An identity parser, so a null cell value stays null.
            ParseFunction = (text) => text;
        }

        #region ISmartTableColumnWithLookup Members

        public ISmartTableColumnLookup Lookup { get; set; }

        #endregion
    }
}
