/*
 * A filter names a field by index and builds a where-clause string against a given table.
 */
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Controls
{
    public interface ITableFieldFilter
    {
        int FieldIndex { get; set; }
        string BuildQuery(ITable table);
    }
}
