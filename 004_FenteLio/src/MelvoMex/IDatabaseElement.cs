using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// One table or feature class of a database structure, tied to its map layer and its field
    /// mapping.
    /// </summary>
    public interface IDatabaseElement
    {
        /// <summary>
        /// Opens the dataset and maps the fields; throws when the dataset can't be opened.
        /// </summary>
        void Attach();

        /// <summary>
        /// Like Attach, but a missing dataset leaves EsriTable null.
        /// </summary>
        void TryAttach();

        /// <summary>
        /// Creates the dataset in the structure's workspace and attaches it.
        /// </summary>
        void Create();

        IDatabaseStructure Structure { get; }
        string InternalName { get; }
        string DatabaseName { get; }
        string LayerName { get; }
        ElementGeometryType GeometryType { get; }
        IWorkspace Workspace { get; }
        ITable EsriTable { get; }
        IElementFields Fields { get; }
        bool IsFeatureClass { get; }
        IFeatureClass EsriFeatureClass { get; }
        int FeatureCount { get; }
        ISpatialReference EsriSpatialReference { get; }

        /// <summary>
        /// The map layer that shows this element, or null when there is none.
        /// </summary>
        IFeatureLayer EsriFeatureLayer { get; }
        bool IsFeatureLayer { get; }
        bool IsExistSelection { get; }

        void SetRowValue(IRowBuffer rowBuffer, string internalFieldName, object value);
        object GetRowValue(IRowBuffer rowBuffer, string internalFieldName);
        T? GetNullableRowValue<T>(IRowBuffer rowBuffer, string internalFieldName) where T : struct;
        T GetRowValue<T>(IRowBuffer rowBuffer, string internalFieldName) where T : class;

        /// <summary>
        /// A smart row for the stored row with the given object id.
        /// </summary>
        ISmartRow CreateRow(int oid);
        ISmartRow CreateNewRow();

        /// <summary>
        /// A new smart row holding the default values of the table's fields.
        /// </summary>
        ISmartRow CreateNewRowInitializedWithDefaults();
    }
}
