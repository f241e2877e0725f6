/*
 * Builds a one-feature polygon feature class named "raster" in a new scratch workspace from a
 * single catchment geometry, so the catchment can be intersected with the RADOLAN grid like a
 * raster cell layer. Any earlier "raster" class in that workspace is deleted first. The feature
 * gets grid code 0, and the cursor is flushed and released before the class is returned.
 */
using System.Collections.Generic;
using MelvoMex.Utils;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace Beldaza.Core.Conversion.FromRadolan
{
    internal class CatchmentFeatureClassProvider
    {
        private readonly ISpatialReference m_spatialReference;

        public CatchmentFeatureClassProvider(ISpatialReference spatialReference)
        {
            m_spatialReference = spatialReference;
        }

        public IFeatureClass CreateCatchmentFeatureClass(IGeometry catchment, string gridCodeFieldName)
        {
            IWorkspace scratch = GdbUtils.GetNewScratchWorkspace;
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(scratch, "raster");

            IField gridCodeField = GdbUtils.CreateField(gridCodeFieldName, gridCodeFieldName,
                esriFieldType.esriFieldTypeInteger, 4, null, true);
            var fields = new List<IField> {gridCodeField};

            IFeatureClass rasterFeatureClass = GdbUtils.CreateFeatureClass(scratch, "raster",
                esriGeometryType.esriGeometryPolygon, m_spatialReference, fields);
            int gridCodeFieldIndex = rasterFeatureClass.FindField(gridCodeFieldName);

            IFeatureBuffer buffer = rasterFeatureClass.CreateFeatureBuffer();
            // Insert(true) opens a buffered insert cursor, so the feature is written only when
            // Flush runs below.
            IFeatureCursor cursor = rasterFeatureClass.Insert(true);

            // Grid code 0 becomes the single key under which RadolanConverter groups every
            // intersection piece, so the geometry export names it with names[0].
            buffer.set_Value(gridCodeFieldIndex, 0);
            buffer.Shape = catchment;
            cursor.InsertFeature(buffer);

            cursor.Flush();
            CommonUtils.ReleaseComObject(cursor);
            return rasterFeatureClass;
        }
    }
}
