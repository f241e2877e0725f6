/*
 * Turns a point collection into a point feature class named "pointSensors" in a new scratch
 * workspace, with one feature per vertex. Each feature's grid code is the index of its vertex,
 * which RadolanConverter later uses as the mapping key and as the index into the names list. Any
 * earlier class of the same name is deleted first, and the cursor is flushed and released before
 * the class is returned.
 */
using System.Collections.Generic;
using MelvoMex.Utils;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace Beldaza.Core.Conversion.FromRadolan
{
    internal class PointSensorsFeatureClassProvider
    {
        private readonly ISpatialReference m_spatialReference;

        public PointSensorsFeatureClassProvider(ISpatialReference spatialReference)
        {
            m_spatialReference = spatialReference;
        }

        public IFeatureClass CreatePointSensorsFeatureClass(IGeometry geometry, string gridCodeFieldName)
        {
            IWorkspace scratch = GdbUtils.GetNewScratchWorkspace;
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(scratch, "pointSensors");

            IField gridCodeField = GdbUtils.CreateField(gridCodeFieldName, gridCodeFieldName,
                esriFieldType.esriFieldTypeInteger, 4, null, true);
            var fields = new List<IField> {gridCodeField};

            IFeatureClass pointSensorFeatureClass = GdbUtils.CreateFeatureClass(scratch, "pointSensors",
               esriGeometryType.esriGeometryPoint, m_spatialReference, fields);
            int gridCodeFieldIndex = pointSensorFeatureClass.FindField(gridCodeFieldName);

            // A single buffer is reused for every insert, and its grid code and shape are
            // overwritten on each pass.
            IFeatureBuffer buffer = pointSensorFeatureClass.CreateFeatureBuffer();
            IFeatureCursor cursor = pointSensorFeatureClass.Insert(true);

            // A geometry that is not an IPointCollection inserts no features, so an empty class is
            // returned.
            var points = geometry as IPointCollection;
            if (points != null)
                for (int i = 0; i < points.PointCount; i++)
                {
                    // Example: with three points the codes are 0, 1 and 2, so the names passed to
                    // the export must follow the same vertex order.
                    buffer.set_Value(gridCodeFieldIndex, i);
                    IPoint point = points.get_Point(i);
                    buffer.Shape = point;
                    cursor.InsertFeature(buffer);
                }

            cursor.Flush();
            CommonUtils.ReleaseComObject(cursor);
            return pointSensorFeatureClass;
        }
    }
}
