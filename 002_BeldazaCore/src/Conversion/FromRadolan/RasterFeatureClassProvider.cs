/*
 * Turns a raster extent into polygon geometry. It can return one rectangle covering the whole
 * grid, or build a polygon feature class in a scratch workspace with one square per cell. Cells
 * are inserted row by row through a buffered insert cursor, and each carries an integer grid code
 * in the named field. Progress advances once per row. The feature class uses the spatial reference
 * given to the constructor.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core.Utils;
using MelvoMex.Utils;

namespace Beldaza.Core.Conversion.FromRadolan
{
    internal class RasterFeatureClassProvider
    {
        private readonly ISpatialReference m_spatialReference;

        public RasterFeatureClassProvider(ISpatialReference spatialReference)
        {
            m_spatialReference = spatialReference;
        }

        public IGeometry MakeGeometryFromExtent(IBeldazaRasterExtent extent)
        {
            double xmin = extent.Xmin;
            // The far edges come from the cell counts: with Xmin 0, 900 columns and CellSizeX
            // 1000, xmax is 900000.
            double xmax = extent.Xmin + extent.ColCount * extent.CellSizeX;
            double ymin = extent.Ymin;
            double ymax = extent.Ymin + extent.RowCount * extent.CellSizeY;

            return MakeSquareRing(xmin, ymin, xmax, ymax);
        }

        public IFeatureClass CreateRasterFeatureClass(IBeldazaRasterExtent extend, string gridCodeFieldName, ISmartProgressBar progressBar)
        {
            IWorkspace workspace = GdbUtils.GetNewScratchWorkspace;
            // Removes any feature class named "raster" left in the workspace, so the create below
            // with the same name can succeed.
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(workspace, "raster");
            IField field = GdbUtils.CreateField(gridCodeFieldName, gridCodeFieldName, esriFieldType.esriFieldTypeInteger,
                                                4);
            IList<IField> fields = new List<IField> { field };

            IFeatureClass featureClass = GdbUtils.CreateFeatureClass(workspace, "raster",
                                                                     esriGeometryType.esriGeometryPolygon,
                                                                     m_spatialReference, fields);

            int databaseIdIndex = featureClass.FindField(gridCodeFieldName);

            IFeatureBuffer polygonFeatureBuffer = featureClass.CreateFeatureBuffer();
            // The insert cursor is buffered, so features are written in batches, and the Flush
            // below is needed before the class is returned.
            IFeatureCursor polygonFeatureCursor = featureClass.Insert(true);

            progressBar.Initialize(Beldaza.Core.Properties.Resources.CREATING_RADOLAN_MAPPING, extend.RowCount);
            for (int actRow = 0; actRow < extend.RowCount; actRow++)
            {
                for (int actColumn = 0; actColumn < extend.ColCount; actColumn++)
                {
                    double xmin = extend.Xmin + actColumn * extend.CellSizeX;
                    double xmax = extend.Xmin + (actColumn + 1) * extend.CellSizeX;
                    double ymin = extend.Ymin + actRow * extend.CellSizeY;
                    double ymax = extend.Ymin + (actRow + 1) * extend.CellSizeY;

                    // Grid codes run row-major from the Xmin/Ymin corner: code = row * ColCount +
                    // column. With 900 columns, row 2 and column 5 give 1805.
                    polygonFeatureBuffer.set_Value(databaseIdIndex, actRow * extend.ColCount + actColumn);
                    // The same buffer is reused for every cell, and its value and shape are set
                    // again before each insert.
                    polygonFeatureBuffer.Shape = MakeSquareRing(xmin, ymin, xmax, ymax);
                    polygonFeatureCursor.InsertFeature(polygonFeatureBuffer);
                }
                progressBar.Step();
            }
            polygonFeatureCursor.Flush();
            CommonUtils.ReleaseComObject(polygonFeatureCursor);

            return featureClass;
        }

        private IGeometry MakeSquareRing(double xmin, double ymin, double xmax, double ymax)
        {
            // The points run (xmin,ymin), (xmin,ymax), (xmax,ymax), (xmax,ymin), which is
            // clockwise, the orientation ArcObjects uses for exterior rings. Close repeats the
            // first point at the end to seal the ring.
            PolygonClass polygon = new PolygonClass();
            IRing ring = new RingClass();
            IPointCollection pointCollection = (IPointCollection) ring;

            pointCollection.AddPoint(new PointClass {X = xmin, Y = ymin});
            pointCollection.AddPoint(new PointClass {X = xmin, Y = ymax});
            pointCollection.AddPoint(new PointClass {X = xmax, Y = ymax});
            pointCollection.AddPoint(new PointClass {X = xmax, Y = ymin});

            ring.Close();
            polygon.AddGeometry(ring);

            return polygon;
        }
    }
}
