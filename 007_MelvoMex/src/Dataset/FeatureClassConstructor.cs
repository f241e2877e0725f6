/*
 * Creates a simple feature class in a workspace from a database element description, building on
 * the object-class construction in the base class. Validate adds a check that SpatialReference is
 * set. CreateFields takes the base field set, records the first geometry field's name in
 * ShapeFieldName and attaches a geometry definition built from the element's geometry type and
 * SpatialReference. DoCreate calls CreateFields first, so ShapeFieldName is filled before it is
 * passed to CreateFeatureClass.
 */
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio.MelvoMex;
using MelvoMex.Properties;

namespace MelvoMex.Dataset
{
    public class FeatureClassConstructor : ObjectClassConstructor
    {
        /// <summary>
        /// Set only by CreateFields; it stays empty when the field set has no geometry field.
        /// </summary>
        protected string ShapeFieldName { get; private set; }

        public ISpatialReference SpatialReference { get; set; }

        protected override void Validate(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            base.Validate(geodatabase, databaseElement);

            if (SpatialReference == null)
            {
                throw new InvalidOperationException(Resources.SPATIAL_REFERENCE_IS_NOT_SPECIFIED);
            }
        }

        protected override void DoCreate(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            IFields fields = CreateFields(geodatabase, databaseElement);

            IFeatureWorkspace workspace = (IFeatureWorkspace)geodatabase;

            UID uidFeatureClass = new UIDClass();
            // The class identifier for plain features is used; no extension class is given and the
            // configuration keyword is empty.
            uidFeatureClass.Value = "esriGeoDatabase.Feature";

            // A null feature class is turned into an exception instead of being returned silently.
            if (workspace.CreateFeatureClass(databaseElement.DatabaseName, fields, uidFeatureClass, null,
                esriFeatureType.esriFTSimple, ShapeFieldName, string.Empty) == null)
            {
                throw new Exception(Resources.NO_DATASET_CREATED);
            }
        }

        protected override IObjectClassDescription GetObjectClassDescription()
        {
            // Returns a feature-class description in place of the one used for plain object
            // classes.
            return new FeatureClassDescriptionClass();
        }

        protected override IFields CreateFields(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            IFields result = base.CreateFields(geodatabase, databaseElement);

            ShapeFieldName = String.Empty;
            for (int i = 0; i < result.FieldCount; i++)
            {
                IField field = result.get_Field(i);
                // Only the first geometry field is configured; the loop stops there, and any later
                // geometry field keeps its original definition.
                if (field.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    ShapeFieldName = field.Name;
                    IFieldEdit fieldEdit = (IFieldEdit)field;

                    IGeometryDefEdit def = new GeometryDefClass();
                    def.GeometryType = GetGeometryType(databaseElement.GeometryType);
                    def.SpatialReference = SpatialReference;
                    fieldEdit.GeometryDef_2 = (IGeometryDef)def;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Unknown and any unlisted value raise ArgumentOutOfRangeException, so CreateFields fails
        /// for such elements before the feature class is created.
        /// </summary>
        private esriGeometryType GetGeometryType(ElementGeometryType internalGeometryType)
        {
            switch (internalGeometryType)
            {
                case ElementGeometryType.Unknown:
                    throw new ArgumentOutOfRangeException("internalGeometryType");
                case ElementGeometryType.Point:
                    return esriGeometryType.esriGeometryPoint;
                case ElementGeometryType.Polyline:
                    return esriGeometryType.esriGeometryPolyline;
                case ElementGeometryType.Polygon:
                    return esriGeometryType.esriGeometryPolygon;
                case ElementGeometryType.MultiPoint:
                    return esriGeometryType.esriGeometryMultipoint;
                default:
                    throw new ArgumentOutOfRangeException("internalGeometryType");
            }
        }
    }
}
