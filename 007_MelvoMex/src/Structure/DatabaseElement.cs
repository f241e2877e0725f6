/*
 * Binds one described database element (a table or a feature class) to its ArcObjects dataset and
 * to the feature layer that shows it in the default map. The constructor copies names and geometry
 * type from the ElementDescription. Attach, TryAttach or Create then open the dataset from the
 * structure's DynamicWorkspace into EsriTable. Most members read EsriTable, so they are meant for
 * use after one of these calls. Layer lookup, selection counts and refreshes go through
 * Application.DefaultMapContext. Destroy releases the COM table and drops the structure and field
 * references.
 */
#region Using

using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Structure.Description;
using MelvoMex.Utils;

#endregion



namespace MelvoMex.Structure
{
    public class DatabaseElement : IDatabaseElement
    {
        public DatabaseElement(ElementDescription elementDescription, IDatabaseStructure structure)
        {
            Structure = structure;
            ElementDescription = elementDescription;

            InternalName = ElementDescription.InternalName;
            DatabaseName = ElementDescription.DatabaseName;
            GeometryType = ElementDescription.GeometryType;
            // When the description gives no layer name, the database name is used, so a layer is
            // matched by the dataset's own name.
            LayerName = ElementDescription.LayerName ?? ElementDescription.DatabaseName;

            // Fields is built only from a non-null FieldCollection; otherwise it stays null, and
            // Attach and TryAttach still call Fields.Attach.
            if (ElementDescription.FieldCollection != null)
            {
                Fields = new ElementFields(this, ElementDescription.FieldCollection);
            }
        }

        protected ElementDescription ElementDescription { get; private set; }

        public void Attach()
        {
            // EsriTable is replaced even on failure, so after the exception below it is null.
            EsriTable = OpenDataset();

            if (EsriTable == null)
            {
                throw new System.InvalidOperationException
                    (string.Format("Can't open the table/feature class for the name '{0}'.", DatabaseName));
            }

            Fields.Attach();
        }

        /// <summary>
        /// The workspace is searched for a feature class first and then for a plain table of the
        /// same name. A feature class is returned through its ITable interface, so IsFeatureClass
        /// can later tell the two apart.
        /// </summary>
        protected virtual ITable OpenDataset()
        {
            IWorkspace workspace = Structure.DynamicWorkspace;

            var table = GdbUtils.OpenFeatureClassFromWorkspace(workspace, DatabaseName) as ITable;

            if (table != null)
            {
                return table;
            }
            
            return GdbUtils.OpenTableFromWorkspace(workspace, DatabaseName);
        }

        public void TryAttach()
        {
            // Unlike Attach, a dataset that cannot be opened is not an error here: EsriTable is
            // left null and the fields are not attached.
            EsriTable = OpenDataset();

            if (EsriTable != null)
            {
                Fields.Attach();
            }
        }

        public virtual void Create()
        {
            // Unknown geometry builds a table; any other geometry type builds a feature class in
            // the structure's spatial reference.
            if (ElementDescription.GeometryType == ElementGeometryType.Unknown)
            {
                //можно создать иначе, когда есть flex geometry field
                new TableConstructor().Create(Structure.DynamicWorkspace, this);
            }
            else
            {
                new FeatureClassConstructor { SpatialReference = Structure.SpatialReference }.Create(Structure.DynamicWorkspace, this);
            }

            // Attach reopens the newly built dataset by name, so EsriTable and Fields refer to it
            // afterwards.
            Attach();
        }

        public void Destroy()
        {
            // The COM table is released before the references are cleared, and the element is not
            // usable again without a new Attach.
            CommonUtils.ReleaseComObject(EsriTable);
            EsriTable = null;            
            Structure = null;
            Fields = null;
        }

        public IDatabaseStructure Structure { get; private set; }
        public string InternalName
        {
            get;
            private set;
        }

        public string DatabaseName
        {
            get;
            private set;
        }

        public string LayerName
        {
            get;
            private set;
        }

        public ElementGeometryType GeometryType
        {
            get;
            private set;
        }

        public ISmartApplicationContext Application
        {
            get { return Structure.ApplicationContext; }
        }

        public IWorkspace Workspace
        {
            get
            {
                // This is null when nothing is attached, because null is not an IDataset.
                var dataset = EsriTable as IDataset;

                if (dataset == null)
                {
                    return null;
                }

                return dataset.Workspace;
            }
        }

        public ITable EsriTable
        {
            get;
            private set;
        }

        public int RowCount
        {
            get
            {
                return GdbUtils.GetRowCount(EsriTable);
            }
        }

        public IElementFields Fields
        {
            get;
            private set;
        }

        public bool IsFeatureClass
        {
            get { return EsriTable is IFeatureClass; }
        }

        public IFeatureClass EsriFeatureClass
        {
            get { return EsriTable as IFeatureClass; }
        }

        public int FeatureCount
        {
            get
            {
                return GdbUtils.GetFeatureCount(EsriFeatureClass);
            }
        }

        public bool IsEmpty
        {
            get
            {
                return GdbUtils.IsEmpty(EsriTable);
            }
        }

        public ISpatialReference EsriSpatialReference
        {
            get
            {
                return GdbUtils.GetSpatialReference(EsriFeatureClass);
            }
        }

        public IFeatureLayer EsriFeatureLayer
        {
            get
            {
                // Both checks must pass: the dataset must really be a feature class, and the
                // description must give a layer name and a known geometry.
                if (IsFeatureClass && IsFeatureLayer)
                {
                    return FindFeatureLayer();
                }

                return null;
            }
        }

        /// <summary>
        /// Among the valid feature layers in the default map whose feature class equals this one,
        /// the first layer named exactly LayerName wins; otherwise the first match is returned, or
        /// null. Example: layers "Roads copy" then "Roads" with LayerName "Roads" return "Roads";
        /// with LayerName "Streets" they return "Roads copy".
        /// </summary>
        private IFeatureLayer FindFeatureLayer()
        {
            IFeatureLayer firstLayer = null;

            foreach(var layer in
                Application.DefaultMapContext
                            .GetLayers(ArcMapLayerType.FeatureLayer)
                            .OfType<IFeatureLayer>()
                            .Where(layer => layer.Valid && layer.FeatureClass != null)
                            .Where(layer => GdbUtils.Equals(EsriFeatureClass, layer.FeatureClass)))
            {
                if (firstLayer == null)
                {
                    firstLayer = layer;
                }

                // string.Equals here is ordinal and case-sensitive, so "roads" does not match
                // "Roads".
                if (string.Equals(layer.Name, LayerName))
                {
                    return layer;
                }
            }

            return firstLayer;
        }

        public bool IsFeatureLayer {
            get
            {
                return !string.IsNullOrEmpty(LayerName)
                       && GeometryType != ElementGeometryType.Unknown;
            }
        }

        public bool IsExistSelection
        {
            get
            {
                return SelectedFeatureCount > 0;
            }
        }

        public int SelectedFeatureCount
        {
            get
            {
                // Each read searches the map again; with no matching layer the count is 0, so
                // IsExistSelection is false.
                IFeatureLayer featureLayer = EsriFeatureLayer;

                if (featureLayer != null)
                {
                    return CartoUtils.GetSelectedFeatureCount(featureLayer);
                }

                return 0;
            }
        }

        public void Refresh()
        {
            // All three Refresh overloads do nothing when no matching layer is found in the map.
            IFeatureLayer featureLayer = EsriFeatureLayer;

            if (featureLayer != null)
            {
                Application.DefaultMapContext.Refresh(featureLayer);
            }
        }

        public void Refresh(bool withSelection)
        {
            IFeatureLayer featureLayer = EsriFeatureLayer;

            if (featureLayer != null)
            {
                Application.DefaultMapContext.Refresh(featureLayer, withSelection);   
            }
        }

        public void Refresh(esriViewDrawPhase type)
        {
            IFeatureLayer featureLayer = EsriFeatureLayer;

            if (featureLayer != null)
            {
                Application.DefaultMapContext.Refresh(featureLayer, type);
            }
        }

        public void RefreshTableOfContents()
        {
            // The null argument is passed as is to RefreshTocSelectionView; this call does not
            // depend on a layer being found.
            Application.DefaultMapContext.RefreshTocSelectionView(null);
        }

        public void SetRowValue(IRowBuffer rowBuffer, string internalFieldName, object value)
        {
            // The internal field name must map to an Esri field index of 0 or more; an unknown
            // name throws before any value is written.
            if (Fields.FindEsriIndex(internalFieldName) < 0)
            {
                throw new System.ArgumentException(
                    string.Format("Field with name {0} is not a member of the class", internalFieldName), "internalFieldName");
            }

            GdbUtils.SetRowValue(rowBuffer, this, internalFieldName, value);
        }

        public object GetRowValue(IRowBuffer rowBuffer, string internalFieldName)
        {
            return GdbUtils.GetRowValue(rowBuffer, this, internalFieldName);
        }

        public T? GetNullableRowValue<T>(IRowBuffer rowBuffer, string internalFieldName) where T : struct
        {
            return DefaultValuesConverter.ToNullableType<T>(GetRowValue(rowBuffer, internalFieldName));
        }

        public T GetRowValue<T>(IRowBuffer rowBuffer, string internalFieldName) where T : class
        {
            // default(T) is null for these reference types, so null is the fallback value handed
            // to the converter.
            return DefaultValuesConverter.ToType<T>(GetRowValue(rowBuffer, internalFieldName), default(T));
        }

        public ISmartRow CreateRow(int oid)
        {
            return new SmartRow(this, oid);
        }

        public ISmartRow CreateNewRow()
        {
            return new SmartRow(this);
        }

        public ISmartRow CreateNewRowInitializedWithDefaults()
        {
            var row = CreateNewRow();
            // The buffer comes from the attached table, so the new row starts with the values the
            // dataset gives a fresh row buffer.
            var buffer = GdbUtils.CreateRowBuffer(EsriTable);

            row.FromRowBuffer(buffer);

            return row;
        }
    }
}
