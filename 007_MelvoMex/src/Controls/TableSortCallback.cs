/*
 * Adapts a .NET IComparer to the geodatabase table-sort callback, so a table sort can order values
 * with a custom comparison. The parameterless constructor uses the culture-sensitive default
 * comparer.
 */
using System;
using System.Collections;
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Controls
{
    public class TableSortCallback : ITableSortCallBack
    {
        public TableSortCallback()
            : this(System.Collections.Comparer.Default)
        {}

        public TableSortCallback(IComparer comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            Comparer = comparer;
        }

        public IComparer Comparer { get; private set; }

        int ITableSortCallBack.Compare(object value1, object value2, int fieldIndex, int fieldSortIndex)
        {
            // Values that are not IComparable reach the comparer as null; the field index
            // arguments are unused, so every sort field is compared the same way.
            var valueComparable1 = value1 as IComparable;
            var valueComparable2 = value2 as IComparable;
            return Comparer.Compare(valueComparable1, valueComparable2);
        }
    }
}
