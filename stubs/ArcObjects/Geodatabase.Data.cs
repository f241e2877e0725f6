// The ArcObjects stand-in (ESRI.ArcGIS.Geodatabase: classes that work on tables through their interfaces).
// ArcMap and its ArcObjects API are a host program that is not rebuilt here. Workspaces, tables, feature
// classes, rows and cursors themselves are in Geodatabase.Workspace.cs, Geodatabase.Table.cs, Geodatabase.Rows.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>A cursor over rows that were read before.</summary>
    internal sealed class ListCursor : ICursor
    {
        private readonly IList<IRow> m_rows;
        private int m_position;

        public ListCursor(IList<IRow> rows)
        {
            m_rows = rows;
        }

        public int FindField(string name)
        {
            return m_rows.Count == 0 ? -1 : m_rows[0].Fields.FindField(name);
        }

        public IRow NextRow()
        {
            return m_position < m_rows.Count ? m_rows[m_position++] : null;
        }

        public object InsertRow(IRowBuffer buffer) { throw new NotSupportedException(); }
        public void UpdateRow(IRow row) { throw new NotSupportedException(); }
        public void DeleteRow() { throw new NotSupportedException(); }
        public void Flush() { }
    }

    /// <summary>Sorts the rows of a table that a filter selects, by one field, with an optional comparer.</summary>
    public class TableSortClass : ITableSort
    {
        private readonly Dictionary<string, bool> m_ascending = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public string Fields { get; set; }
        public IQueryFilter QueryFilter { get; set; }
        public ITable Table { get; set; }
        public ITableSortCallBack Compare { get; set; }
        public ICursor Rows { get; private set; }

        public void set_Ascending(string field, bool value)
        {
            m_ascending[field] = value;
        }

        public void Sort(ITrackCancel trackCancel)
        {
            var rows = new List<IRow>();
            var cursor = Table.Search(QueryFilter, false);
            for (var row = cursor.NextRow(); row != null; row = cursor.NextRow())
            {
                rows.Add(row);
            }

            var fieldNames = (Fields ?? string.Empty).Split(',').Select(f => f.Trim()).Where(f => f.Length > 0).ToList();
            Comparison<IRow> comparison = (a, b) =>
            {
                for (int sortIndex = 0; sortIndex < fieldNames.Count; sortIndex++)
                {
                    int fieldIndex = Table.FindField(fieldNames[sortIndex]);
                    object x = a.get_Value(fieldIndex), y = b.get_Value(fieldIndex);
                    int result = Compare != null ? Compare.Compare(x, y, fieldIndex, sortIndex) : Comparer.Default.Compare(x, y);
                    bool ascending;
                    if (!m_ascending.TryGetValue(fieldNames[sortIndex], out ascending)) ascending = true;
                    if (result != 0) return ascending ? result : -result;
                }
                return 0;
            };
            // A stable sort keeps the search order of equal rows.
            Rows = new ListCursor(rows.Select((r, i) => new { r, i })
                .OrderBy(x => x.r, Comparer<IRow>.Create(comparison)).ThenBy(x => x.i).Select(x => x.r).ToList());
        }
    }

    /// <summary>Statistics of one field over the rows of a cursor: its distinct values.</summary>
    public class DataStatisticsClass : IDataStatistics
    {
        private List<object> m_uniqueValues;
        private ICursor m_cursor;

        public ICursor Cursor
        {
            get { return m_cursor; }
            set { m_cursor = value; m_uniqueValues = null; }
        }

        public string Field { get; set; }

        public int SampleRate { get; set; }

        public IEnumerator UniqueValues { get { return ReadUniqueValues().GetEnumerator(); } }

        public int UniqueValueCount { get { return ReadUniqueValues().Count; } }

        private List<object> ReadUniqueValues()
        {
            if (m_uniqueValues == null)
            {
                var values = new List<object>();
                int fieldIndex = Cursor.FindField(Field);
                for (var row = Cursor.NextRow(); row != null; row = Cursor.NextRow())
                {
                    object value = row.get_Value(fieldIndex);
                    if (!(value is DBNull) && value != null && !values.Contains(value)) values.Add(value);
                }
                values.Sort(Comparer.Default.Compare);
                m_uniqueValues = values;
            }
            return m_uniqueValues;
        }
    }

    /// <summary>The shapes of the features that a filter selects from a feature class, one after the other.</summary>
    public class EnumFeatureGeometryClass : IEnumGeometryBind, IEnumGeometry
    {
        private IQueryFilter m_filter;
        private object m_source;

        public void BindGeometrySource(object outputFilter, object source)
        {
            m_filter = outputFilter as IQueryFilter;
            m_source = source;
        }

        internal IEnumerable<IGeometry> Geometries()
        {
            var featureClass = m_source as IFeatureClass;
            if (featureClass != null)
            {
                var cursor = featureClass.Search(m_filter, false);
                for (var feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
                {
                    yield return feature.ShapeCopy;
                }
                yield break;
            }
            var selectionSet = m_source as ISelectionSet;
            if (selectionSet != null)
            {
                ICursor cursor;
                selectionSet.Search(m_filter, false, out cursor);
                for (var row = cursor.NextRow(); row != null; row = cursor.NextRow())
                {
                    yield return ((IFeature)row).ShapeCopy;
                }
            }
        }
    }

    /// <summary>
    /// A spatial index of a feature class. The code asks no query of it (IIndexQuery2 has no member here), so
    /// building it has nothing to keep.
    /// </summary>
    public class FeatureIndexClass : IFeatureIndex2, IIndexQuery2
    {
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureCursor FeatureCursor { get; set; }

        public void Index(ITrackCancel trackCancel, IEnvelope envelope)
        {
        }
    }
}
