using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Lifecycle state of a row relative to the database.
    /// </summary>
    public enum SmartRowStatus
    {
        /// <summary>
        /// The state has not been set.
        /// </summary>
        Unknown,
        Created,
        Deleted,
        Modified,
        Unchanged
    }

    /// <summary>
    /// previousValue holds the value the field had before the change at valueIndex.
    /// </summary>
    public delegate void OnRowValueChanged(ISmartRow sender, int valueIndex, object previousValue);

    /// <summary>
    /// In-memory copy of a geodatabase row with typed access by field index or internal field name.
    /// </summary>
    public interface ISmartRow : IDistinguishable, ISmartRowProvider
    {
        IDatabaseElement Element { get; }
        object GetValue(int index);
        /// <summary>
        /// Returns null where the field is null; T must be a value type.
        /// </summary>
        T? GetNullableRowValue<T>(string internalFieldName) where T : struct;
        /// <summary>
        /// Typed value for reference-type fields.
        /// </summary>
        T GetRowValue<T>(string internalFieldName) where T : class;
        object this[int index] { get; set; }
        object this[string internalFieldName] { get; set; }
        /// <summary>
        /// Object id of the row in the database.
        /// </summary>
        int OID { get; }

        /// <summary>
        /// Update internal object reference and detach it from underlying row buffer object
        /// </summary>
        /// <param name="oid"></param>
        void OnNewRowInserted(int oid);
        /// <summary>
        /// Geometry of the row.
        /// </summary>
        IGeometry Shape { get; set; }
        /// <summary>
        /// Status the dataset uses to decide whether to insert, update or delete the row when
        /// saving.
        /// </summary>
        SmartRowStatus RowStatus { get; set; }
        /// <summary>
        /// Copies all values including the geometry from the buffer into this row.
        /// </summary>
        void FromRowBuffer(IRowBuffer rowBuffer);
        /// <summary>
        /// Same as FromRowBuffer but leaves the geometry as it is.
        /// </summary>
        void FromRowBufferWithoutGeometry(IRowBuffer rowBuffer);
        /// <summary>
        /// Writes this row's values into the buffer.
        /// </summary>
        void ToRowBuffer(IRowBuffer rowBuffer);
        /// <summary>
        /// Copies values from another smart row.
        /// </summary>
        void FromSmartRow(ISmartRow row);
        ISmartRow Clone();

        /// <summary>
        /// An event fired when one of the values has changed
        /// </summary>
        event OnRowValueChanged RowValueChanged;

        /// <summary>
        /// Changes made inside the returned session count as internal; dispose the session to end
        /// it.
        /// </summary>
        IDisposable CreateInternalUpdateSession();
    }
}
