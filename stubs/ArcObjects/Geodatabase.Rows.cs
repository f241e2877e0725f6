// The ArcObjects stand-in (ESRI.ArcGIS.Geodatabase: rows, cursors, selection sets, where clauses). ArcMap and its
// ArcObjects API are a host program that is not rebuilt here. Values come back as ArcObjects gives them: DBNull
// for none, object ids and integers as int, dates as DateTime, BLOBs as memory blob streams, shapes as geometries
// in the class's spatial reference.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>A row of a table (or a row buffer not yet inserted: object id -1).</summary>
    internal class Row : IRow, IObject, IRowChanges, IRowSubtypes
    {
        internal readonly object[] m_values;
        private readonly object[] m_original;

        internal Row(Table table, DataRow dataRow)
        {
            Table = table;
            int count = table.Fields.FieldCount;
            m_values = new object[count];
            for (int i = 0; i < count; i++) m_values[i] = dataRow != null ? dataRow[i] : DBNull.Value;
            m_original = (object[])m_values.Clone();
            OID = dataRow != null ? (int)dataRow[table.OidIndex] : -1;
            Value = new IndexedProperty<int, object>(get_Value, set_Value);
        }

        public ITable Table { get; private set; }

        internal Table Owner { get { return (Table)Table; } }

        public IFields Fields { get { return Table.Fields; } }

        public bool HasOID { get { return true; } }

        public int OID { get; private set; }

        public int SubtypeCode { get; set; }

        public IndexedProperty<int, object> Value { get; private set; }

        public object get_Value(int index)
        {
            if (index == Owner.OidIndex) return OID < 0 ? (object)DBNull.Value : OID;
            object value = Present(index, m_values[index]);
            m_values[index] = value;
            return value is byte[] ? Blob((byte[])value) : value;
        }

        public void set_Value(int index, object value)
        {
            if (index == Owner.OidIndex) return;
            m_values[index] = Owner.Coerce(index, value);
        }

        public object get_OriginalValue(int index)
        {
            if (index == Owner.OidIndex) return OID;
            object value = Present(index, m_original[index]);
            return value is byte[] ? Blob((byte[])value) : value;
        }

        /// <summary>A kept value as the caller sees it: a shape as a geometry, a catalog's raster as a raster dataset.</summary>
        private object Present(int index, object value)
        {
            var shape = value as Nts.Geometry;
            if (shape != null) return ((FeatureClass)Owner).ToGeometry(shape);
            var catalog = Owner as RasterCatalog;
            var relative = value as string;
            if (catalog != null && relative != null && index == catalog.RasterIndex) return catalog.OpenRaster(relative);
            return value;
        }

        private static object Blob(byte[] bytes)
        {
            var blob = new MemoryBlobStreamClass();
            blob.ImportFromVariant(bytes);
            return blob;
        }
    }

    /// <summary>A feature (and a feature buffer, and a raster catalog item).</summary>
    internal sealed class Feature : Row, IFeature, IFeatureBuffer, IRasterCatalogItem
    {
        internal Feature(FeatureClass featureClass, DataRow dataRow) : base(featureClass, dataRow)
        {
        }

        private FeatureClass Class { get { return (FeatureClass)Table; } }

        public IGeometry Shape
        {
            get { return get_Value(Class.ShapeIndex) as IGeometry; }
            set { set_Value(Class.ShapeIndex, value); }
        }

        public IGeometry ShapeCopy
        {
            get
            {
                var shape = Shape;
                return shape == null ? null : (IGeometry)((IClone)shape).Clone();
            }
        }

        /// <summary>The row's raster; a raster set on a row without a shape gives it the raster's extent as its footprint.</summary>
        public IRasterDataset RasterDataset
        {
            get
            {
                var catalog = Table as RasterCatalog;
                return catalog == null ? null : get_Value(catalog.RasterIndex) as IRasterDataset;
            }
            set
            {
                var catalog = Table as RasterCatalog;
                if (catalog == null)
                {
                    throw GdbErrors.Error("The feature class " + Table + " is no raster catalog.", GdbErrors.Failed);
                }
                set_Value(catalog.RasterIndex, value);
                if (Shape == null || Shape.IsEmpty)
                {
                    var extent = ((IGeoDataset)value).Extent;
                    var footprint = new PolygonClass { SpatialReference = extent.SpatialReference };
                    footprint.SetRectangle(extent);
                    Shape = footprint;
                }
            }
        }
    }

    internal enum CursorMode
    {
        Search,
        Update,
        Insert
    }

    /// <summary>A search, update or insert cursor on a table (also a feature cursor).</summary>
    internal sealed class Cursor : ICursor, IFeatureCursor
    {
        private readonly Table m_table;
        private readonly CursorMode m_mode;
        private readonly List<DataRow> m_rows;
        private int m_position;
        private Row m_current;

        public Cursor(Table table, CursorMode mode, List<DataRow> rows)
        {
            m_table = table;
            m_mode = mode;
            m_rows = rows;
        }

        public int FindField(string name)
        {
            return m_table.FindField(name);
        }

        /// <summary>The next row that still exists; at the end an update cursor writes its table.</summary>
        public IRow NextRow()
        {
            while (m_position < m_rows.Count)
            {
                var dataRow = m_rows[m_position++];
                if (dataRow.RowState == DataRowState.Deleted || dataRow.RowState == DataRowState.Detached) continue;
                return m_current = m_table.MakeRow(dataRow);
            }
            m_current = null;
            // An update cursor read to its end saves its table when the table is dirty;
            // ArcObjects' cursors take no such step at their end.
            if (m_mode == CursorMode.Update && m_table.IsDirty) m_table.Save();
            return null;
        }

        public IFeature NextFeature()
        {
            return (IFeature)NextRow();
        }

        public object InsertRow(IRowBuffer buffer)
        {
            Require(CursorMode.Insert);
            return m_table.Insert(buffer);
        }

        public object InsertFeature(IFeatureBuffer buffer)
        {
            return InsertRow(buffer);
        }

        public void UpdateRow(IRow row)
        {
            Require(CursorMode.Update);
            m_table.Update(row);
        }

        public void DeleteRow()
        {
            Require(CursorMode.Update);
            if (m_current == null)
            {
                throw GdbErrors.Error("The cursor stands on no row.", GdbErrors.Failed);
            }
            var dataRow = m_table.Data.Rows.Find(m_current.OID);
            if (dataRow != null) m_table.Delete(dataRow);
        }

        public void Flush()
        {
            if (m_table.IsDirty) m_table.Save();
        }

        private void Require(CursorMode mode)
        {
            if (m_mode != mode)
            {
                throw GdbErrors.Error("This is a " + m_mode.ToString().ToLowerInvariant() + " cursor.", GdbErrors.Failed);
            }
        }
    }

    /// <summary>A set of object ids of one feature class.</summary>
    internal sealed class SelectionSet : ISelectionSet2
    {
        private readonly FeatureClass m_class;
        private readonly List<int> m_oids;

        public SelectionSet(FeatureClass featureClass, IEnumerable<int> oids)
        {
            m_class = featureClass;
            m_oids = oids.Distinct().ToList();
        }

        public int Count { get { return m_oids.Count; } }

        public IEnumIDs IDs { get { return new EnumIDs(m_oids); } }

        public void Search(IQueryFilter queryFilter, bool recycling, out ICursor cursor)
        {
            // The recycling flag is ignored: each NextRow builds a new row object, whereas a
            // recycling cursor in ArcObjects hands back one reused row, so code that keeps rows
            // from a recycling search works here but may not in ArcMap.
            cursor = new Cursor(m_class, CursorMode.Search, Rows(queryFilter));
        }

        public void Update(IQueryFilter queryFilter, bool recycling, out ICursor cursor)
        {
            m_class.Workspace.CheckWritable();
            // As in Search, the recycling flag is ignored here.
            cursor = new Cursor(m_class, CursorMode.Update, Rows(queryFilter));
        }

        private List<DataRow> Rows(IQueryFilter queryFilter)
        {
            var oids = new HashSet<int>(m_oids);
            return m_class.Select(queryFilter).Where(r => oids.Contains((int)r[m_class.OidIndex])).ToList();
        }

        public void Combine(ISelectionSet otherSet, esriSetOperation setOp, out ISelectionSet resultSet)
        {
            // Only another set of this stub can be combined: any other ISelectionSet fails this
            // cast. The other set's feature class is not compared with this one, so ids of another
            // class are mixed in without an error.
            var other = new HashSet<int>(((SelectionSet)otherSet).m_oids);
            IEnumerable<int> result;
            switch (setOp)
            {
                case esriSetOperation.esriSetUnion: result = m_oids.Concat(other); break;
                case esriSetOperation.esriSetIntersection: result = m_oids.Where(other.Contains); break;
                case esriSetOperation.esriSetDifference: result = m_oids.Where(o => !other.Contains(o)); break;
                default: result = m_oids.Where(o => !other.Contains(o)).Concat(other.Where(o => !m_oids.Contains(o))); break;
            }
            resultSet = new SelectionSet(m_class, result);
        }

        internal void Add(IEnumerable<int> oids)
        {
            m_oids.AddRange(oids.Where(o => !m_oids.Contains(o)).Distinct());
        }

        internal void Remove(IEnumerable<int> oids)
        {
            var removed = new HashSet<int>(oids);
            m_oids.RemoveAll(removed.Contains);
        }
    }

    internal sealed class EnumIDs : IEnumIDs
    {
        private readonly List<int> m_ids;
        private int m_position;

        public EnumIDs(IEnumerable<int> ids)
        {
            m_ids = ids.ToList();
        }

        /// <summary>The next id, -1 at the end.</summary>
        public int Next()
        {
            return m_position < m_ids.Count ? m_ids[m_position++] : -1;
        }

        public void Reset()
        {
            m_position = 0;
        }
    }

    /// <summary>The GeoDatabaseHelper coclass: <c>new GeoDatabaseHelper()</c> creates a <see cref="GeoDatabaseHelperClass"/>.</summary>
    [ComImport, Guid("6E8B9AF5-0E1B-5C13-B0E8-0D4F2A9B5C31"), CoClass(typeof(GeoDatabaseHelperClass))]
    public interface GeoDatabaseHelper : IGeoDatabaseBridge2
    {
    }

    /// <summary>Adds object ids to a selection set and removes them.</summary>
    public class GeoDatabaseHelperClass : GeoDatabaseHelper
    {
        public void AddList(ISelectionSet selectionSet, ref int[] oidList)
        {
            ((SelectionSet)selectionSet).Add(oidList);
        }

        public void RemoveList(ISelectionSet selectionSet, ref int[] oidList)
        {
            ((SelectionSet)selectionSet).Remove(oidList);
        }
    }

    /// <summary>
    /// Turns a geodatabase where clause into a DataTable filter: field names (also qualified "table.field") are
    /// bracketed, the file geodatabase's <c>date 'yyyy-MM-dd HH:mm:ss'</c> and the Access <c>#date#</c> literal
    /// (written in the current culture) become DataTable date literals, <c>!=</c> becomes <c>&lt;&gt;</c>.
    /// </summary>
    internal static class WhereClause
    {
        public static string Translate(string where, DataTable data)
        {
            var result = new StringBuilder();
            int i = 0;
            while (i < where.Length)
            {
                char c = where[i];
                if (c == '\'')
                {
                    int end = EndOfString(where, i);
                    result.Append(where, i, end - i);
                    i = end;
                }
                else if (c == '#')
                {
                    int end = where.IndexOf('#', i + 1);
                    if (end < 0) throw new SyntaxErrorException("A date literal is not closed.");
                    result.Append(DateLiteral(where.Substring(i + 1, end - i - 1), CultureInfo.CurrentCulture));
                    i = end + 1;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < where.Length && (char.IsLetterOrDigit(where[i]) || where[i] == '_' || where[i] == '.')) i++;
                    string word = where.Substring(start, i - start);
                    int quote = i;
                    while (quote < where.Length && char.IsWhiteSpace(where[quote])) quote++;
                    if (word.Equals("date", StringComparison.OrdinalIgnoreCase) && quote < where.Length && where[quote] == '\'')
                    {
                        int end = EndOfString(where, quote);
                        result.Append(DateLiteral(where.Substring(quote + 1, end - quote - 2).Replace("''", "'"), CultureInfo.InvariantCulture));
                        i = end;
                        continue;
                    }
                    string column = word.Substring(word.LastIndexOf('.') + 1);
                    if (data.Columns.Contains(column))
                    {
                        result.Append('[').Append(data.Columns[column].ColumnName).Append(']');
                    }
                    else
                    {
                        result.Append(word);
                    }
                }
                else if (c == '!' && i + 1 < where.Length && where[i + 1] == '=')
                {
                    result.Append("<>");
                    i += 2;
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }
            return result.ToString();
        }

        private static int EndOfString(string text, int start)
        {
            int i = start + 1;
            while (i < text.Length)
            {
                if (text[i] == '\'')
                {
                    if (i + 1 < text.Length && text[i + 1] == '\'')
                    {
                        i += 2;
                        continue;
                    }
                    return i + 1;
                }
                i++;
            }
            throw new SyntaxErrorException("A string literal is not closed.");
        }

        private static string DateLiteral(string text, CultureInfo culture)
        {
            DateTime date;
            if (!DateTime.TryParse(text.Trim(), culture, DateTimeStyles.None, out date)
                && !DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new FormatException("'" + text + "' is no date.");
            }
            return "#" + date.ToString("MM/dd/yyyy HH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "#";
        }
    }
}
