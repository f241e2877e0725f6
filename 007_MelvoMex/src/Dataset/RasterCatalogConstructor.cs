/*
 * Creates a raster catalog in a geodatabase. DoCreate builds the fields through the overridden
 * CreateFields, which also records the name of the first raster-type field. It then passes that
 * name, together with the inherited shape field name, to the raster workspace's catalog creation.
 * Afterwards it applies the inherited spatial reference to the new catalog.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset
{
    class RasterCatalogConstructor : FeatureClassConstructor
    {
        
        private string RasterFieldName
        {
            get; set;
        }

        protected override void DoCreate(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            // Must run before CreateRasterCatalog, because it is what sets RasterFieldName.
            var fields = CreateFields(geodatabase, databaseElement);

            // The final argument is the configuration keyword, left empty here.
            var rc = ((IRasterWorkspaceEx)geodatabase).CreateRasterCatalog(databaseElement.DatabaseName, fields, ShapeFieldName, RasterFieldName,  string.Empty);
            
            rc.AlterRasterSpatialReference(SpatialReference);
            
            if (rc == null)
                throw new Exception("No catalog has been created");
        }

        protected override IObjectClassDescription GetObjectClassDescription()
        {
            return new RasterCatalogClassDescriptionClass();
        }


        protected override IFields CreateFields(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            var fields = base.CreateFields(geodatabase, databaseElement);
            
            // Reset on each call so that a name from an earlier call is not carried over. It stays
            // empty when the fields contain no raster field.
            RasterFieldName = string.Empty;
            for (var i = 0; i < fields.FieldCount; i++)
            {
                var field = fields.get_Field(i);
                if (field.Type != esriFieldType.esriFieldTypeRaster)
                {
                    continue;
                }
                // The scan stops at the first raster field, so any later raster fields are not
                // used as the catalog's raster column.
                RasterFieldName = field.Name;
                break;
            }
            return fields;
        }
    }
}
