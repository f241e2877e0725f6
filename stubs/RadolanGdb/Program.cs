// Writes Radolan.gdb, the data file of 002_BeldazaCore's RADOLAN mappings (Conversion/FromRadolan/RadolanConverter
// opens it in the application data folder, or unpacks it there from Radolan.gdb.zip). The product's file is an
// Esri file geodatabase that is not in the repository and that the ArcObjects stand-in can't read; this program
// writes the same content through the stand-in, in the stand-in's format:
//   radolan_polygons  the RADOLAN grid: 900 x 900 squares of 1 km in the DWD polar stereographic projection,
//                     lower-left corner (-523.4622 km, -4658.645 km), field GRIDCODE = row * 900 + column with
//                     row 0 the southernmost row (the order of the rows in a RADOLAN file, as 006 reads them);
//   convex_hull       the grid's outline as one polygon (object ID 1).
//   RadolanGdb.exe [folder]      folder: where Radolan.gdb goes; default the application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Beldaza.Core.Framework;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using MelvoMex.Utils;

namespace RadolanGdb
{
    internal static class Program
    {
        private const int GRID_SIZE = 900;
        private const double X_MIN = -523.4622;
        private const double Y_MIN = -4658.645;
        private const string DWD_POLAR_STEREOGRAPHIC =
            "PROJCS[\"North_Pole_Stereographic\",GEOGCS[\"GCS_WGS_1984_DWD\",DATUM[\"<custom>\",SPHEROID[\"<custom>\",6370040.0,0.0]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Stereographic_North_Pole\"],PARAMETER[\"False_Easting\",0.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\",10.0],PARAMETER[\"Standard_Parallel_1\",60.0],UNIT[\"Kilometer\",1000.0]]";

        private static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ApplicationDataFolder();
            string path = Path.Combine(folder, "Radolan.gdb");
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            Directory.CreateDirectory(folder);
            new FileGDBWorkspaceFactoryClass().Create(folder, "Radolan.gdb", null, 0);
            IWorkspace workspace = GdbUtils.OpenWorkspaceFromFileGeodatabase(path);
            ISpatialReference spatialReference = GeometryUtils.CreateSpatialReferenceFromString(DWD_POLAR_STEREOGRAPHIC);

            IFeatureClass hull = GdbUtils.CreateFeatureClass(workspace, "convex_hull", esriGeometryType.esriGeometryPolygon, spatialReference);
            IFeatureBuffer hullBuffer = hull.CreateFeatureBuffer();
            hullBuffer.Shape = Square(X_MIN, Y_MIN, GRID_SIZE);
            IFeatureCursor hullCursor = hull.Insert(true);
            hullCursor.InsertFeature(hullBuffer);
            hullCursor.Flush();

            var gridCode = GdbUtils.CreateField("GRIDCODE", "GRIDCODE", esriFieldType.esriFieldTypeInteger, 4, null, true);
            IFeatureClass polygons = GdbUtils.CreateFeatureClass(workspace, "radolan_polygons", esriGeometryType.esriGeometryPolygon,
                                                                 spatialReference, new List<IField> { gridCode });
            int gridCodeIndex = polygons.FindField("GRIDCODE");
            IFeatureBuffer buffer = polygons.CreateFeatureBuffer();
            IFeatureCursor cursor = polygons.Insert(true);
            for (int row = 0; row < GRID_SIZE; row++)
            {
                for (int column = 0; column < GRID_SIZE; column++)
                {
                    buffer.set_Value(gridCodeIndex, row * GRID_SIZE + column);
                    buffer.Shape = Square(X_MIN + column, Y_MIN + row, 1);
                    cursor.InsertFeature(buffer);
                }
            }
            cursor.Flush();
            Console.WriteLine("Written: " + path);
            return 0;
        }

        private static string ApplicationDataFolder()
        {
            var repository = new BeldazaApplicationDataRepository();
            repository.Initialize();
            return repository.ApplicationDataPath;
        }

        private static IGeometry Square(double xmin, double ymin, double size)
        {
            IRing ring = new RingClass();
            var points = (IPointCollection) ring;
            points.AddPoint(new PointClass { X = xmin, Y = ymin });
            points.AddPoint(new PointClass { X = xmin, Y = ymin + size });
            points.AddPoint(new PointClass { X = xmin + size, Y = ymin + size });
            points.AddPoint(new PointClass { X = xmin + size, Y = ymin });
            ring.Close();
            var polygon = new PolygonClass();
            polygon.AddGeometry(ring);
            return polygon;
        }
    }
}
