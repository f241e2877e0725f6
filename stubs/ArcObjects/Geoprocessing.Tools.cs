// The ArcObjects stand-in (ESRI.ArcGIS.Geoprocessing: the tools that the code runs). ArcMap and its ArcObjects API
// are a host program that is not rebuilt here. MakeFeatureLayer keeps a named layer in the process; Intersect
// (two inputs, output_type INPUT, join_attributes ALL / NO_FID / ONLY_FID; the cluster tolerance is not applied:
// NetTopologySuite overlays exactly), Project (no datum transformation, as ArcObjects' Project without one; a
// transformation must be one of the predefined names) and RasterToGeodatabase (into a geodatabase or a raster
// catalog) write their output in the stand-in's format. Inputs given as layers use their selection where they have one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.AnalysisTools;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ConversionTools;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries.Prepared;
using NetTopologySuite.Index.Strtree;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geoprocessing
{
    internal static class GpTools
    {
        private static readonly Dictionary<string, IFeatureLayer> Layers = new Dictionary<string, IFeatureLayer>(StringComparer.OrdinalIgnoreCase);

        private sealed class ToolFailure : Exception
        {
            public ToolFailure(string message) : base(message)
            {
            }
        }

        private sealed class Cancelled : Exception
        {
        }

        /// <summary>An input of a tool: a feature class and the object ids it is restricted to (null for all).</summary>
        private sealed class Input
        {
            public FeatureClass Class;
            public HashSet<int> Selection;
            public string Name { get { return Class.Name; } }

            public IEnumerable<System.Data.DataRow> Rows
            {
                get
                {
                    return Class.Select((IQueryFilter)null).Where(r => Selection == null || Selection.Contains((int)r[Class.OidIndex]));
                }
            }
        }

        public static object Execute(ESRI.ArcGIS.Geoprocessor.IGPProcess process, bool overwrite, ITrackCancel trackCancel)
        {
            var messages = new List<KeyValuePair<int, string>>();
            string tool = process.GetType().Name;
            messages.Add(new KeyValuePair<int, string>(0, "Executing: " + tool));
            try
            {
                if (trackCancel != null && !trackCancel.Continue()) throw new Cancelled();
                Func<bool> proceed = () => trackCancel == null || trackCancel.Continue();
                // Only these four tools run here, and any other process fails with a COMException.
                // ArcGIS's geoprocessor, by contrast, runs every installed tool.
                if (process is MakeFeatureLayer) MakeLayer((MakeFeatureLayer)process, overwrite);
                else if (process is Intersect) RunIntersect((Intersect)process, overwrite, proceed);
                else if (process is ESRI.ArcGIS.DataManagementTools.Project) RunProject((ESRI.ArcGIS.DataManagementTools.Project)process, overwrite, proceed);
                else if (process is RasterToGeodatabase) RunRasterToGeodatabase((RasterToGeodatabase)process);
                else throw new ToolFailure("The tool " + tool + " is not available.");
            }
            catch (Cancelled)
            {
                messages.Add(new KeyValuePair<int, string>(1, "Cancelled: " + tool));
                return new GeoProcessorResult(esriJobStatus.esriJobCancelled, messages);
            }
            catch (Exception ex)
            {
                messages.Add(new KeyValuePair<int, string>(2, "ERROR: " + ex.Message));
                messages.Add(new KeyValuePair<int, string>(2, "Failed to execute (" + tool + ")."));
                throw new COMException(string.Join(Environment.NewLine, messages.Select(m => m.Value)), unchecked((int)0x80004005));
            }
            messages.Add(new KeyValuePair<int, string>(0, "Succeeded: " + tool));
            return new GeoProcessorResult(esriJobStatus.esriJobSucceeded, messages);
        }

        // ---- layers and paths ----

        public static object Open(string catalogPath)
        {
            IFeatureLayer layer;
            if (Layers.TryGetValue(catalogPath, out layer)) return layer;
            try
            {
                return OpenDataset(catalogPath);
            }
            catch (ToolFailure ex)
            {
                throw new COMException(ex.Message, unchecked((int)0x80004005));
            }
        }

        public static void RemoveLayer(string layerName)
        {
            Layers.Remove(layerName);
        }

        /// <summary>The workspace of a folder: a geodatabase (*.gdb, *.mdb) or a plain folder.</summary>
        private static Workspace WorkspaceOf(string folder)
        {
            IWorkspaceFactory factory;
            if (folder.EndsWith(".gdb", StringComparison.OrdinalIgnoreCase)) factory = new FileGDBWorkspaceFactoryClass();
            else if (folder.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase)) factory = new AccessWorkspaceFactoryClass();
            else factory = new ShapefileWorkspaceFactoryClass();
            if (!factory.IsWorkspace(folder)) throw new ToolFailure("The workspace " + folder + " does not exist.");
            return (Workspace)factory.OpenFromFile(folder, 0);
        }

        private static Table OpenDataset(string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (string.IsNullOrEmpty(folder)) throw new ToolFailure("The dataset " + path + " does not exist.");
            try
            {
                return WorkspaceOf(folder).FindTable(Path.GetFileName(path));
            }
            catch (COMException)
            {
                throw new ToolFailure("The dataset " + path + " does not exist.");
            }
        }

        private static Input Resolve(object value)
        {
            var layer = value as IFeatureLayer;
            if (layer == null && value is string) Layers.TryGetValue(((string)value).Trim(), out layer);
            if (layer != null)
            {
                var input = new Input { Class = (FeatureClass)layer.FeatureClass };
                var selection = layer is IFeatureSelection ? ((IFeatureSelection)layer).SelectionSet : null;
                if (selection != null && selection.Count > 0)
                {
                    input.Selection = new HashSet<int>();
                    var ids = selection.IDs;
                    for (int id = ids.Next(); id != -1; id = ids.Next()) input.Selection.Add(id);
                }
                return input;
            }
            var featureClass = value as FeatureClass ?? (value is string ? OpenDataset(((string)value).Trim()) as FeatureClass : null);
            if (featureClass == null) throw new ToolFailure("The input " + value + " is no feature class or feature layer.");
            return new Input { Class = featureClass };
        }

        /// <summary>A new feature class at a path; an existing one is replaced where outputs may be overwritten.</summary>
        private static FeatureClass CreateOutput(string path, FieldsClass fields, bool overwrite)
        {
            var workspace = WorkspaceOf(Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (workspace.get_NameExists(esriDatasetType.esriDTAny, name))
            {
                if (!overwrite) throw new ToolFailure("The output " + path + " already exists.");
                ((IDataset)workspace.FindTable(name)).Delete();
            }
            return (FeatureClass)workspace.CreateTableOfKind(name, fields, esriDatasetType.esriDTFeatureClass, null, null);
        }

        private static FieldClass ShapeField(esriGeometryType type, ISpatialReference spatialReference)
        {
            var shape = FieldClass.Create("SHAPE", esriFieldType.esriFieldTypeGeometry);
            shape.GeometryDef = new GeometryDefClass { GeometryType = type, SpatialReference = spatialReference };
            return shape;
        }

        private static string UniqueName(FieldsClass fields, string name)
        {
            string unique = name;
            for (int i = 1; fields.FindField(unique) >= 0; i++) unique = name + "_" + i;
            return unique;
        }

        // ---- MakeFeatureLayer ----

        private static void MakeLayer(MakeFeatureLayer tool, bool overwrite)
        {
            string name = Convert.ToString(tool.out_layer, CultureInfo.InvariantCulture);
            if (Layers.ContainsKey(name) && !overwrite) throw new ToolFailure("The layer " + name + " already exists.");
            var input = Resolve(tool.in_features);
            var layer = new FeatureLayerClass { Name = name, FeatureClass = input.Class };
            if (input.Selection != null)
            {
                layer.SelectionSet = input.Class.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);
                var ids = input.Selection.ToArray();
                new GeoDatabaseHelperClass().AddList(layer.SelectionSet, ref ids);
            }
            Layers[name] = layer;
        }

        // ---- Intersect ----

        private static int Dimension(esriGeometryType type)
        {
            switch (type)
            {
                case esriGeometryType.esriGeometryPoint:
                case esriGeometryType.esriGeometryMultipoint: return 0;
                case esriGeometryType.esriGeometryPolyline: return 1;
                default: return 2;
            }
        }

        private static List<object> SplitInputs(object value)
        {
            var text = value as string;
            if (text != null) return text.Split(';').Select(s => (object)s.Trim()).Where(s => ((string)s).Length > 0).ToList();
            var many = value as System.Collections.IEnumerable;
            return many != null ? many.Cast<object>().ToList() : new List<object> { value };
        }

        /// <summary>The shapes of an input in a spatial reference, by object id.</summary>
        private static List<KeyValuePair<System.Data.DataRow, Nts.Geometry>> Shapes(Input input, ISpatialReference spatialReference)
        {
            var shapes = new List<KeyValuePair<System.Data.DataRow, Nts.Geometry>>();
            bool project = SpatialReferences.Transformation(input.Class.SpatialReference, spatialReference) != null;
            foreach (var row in input.Rows)
            {
                var shape = row[input.Class.ShapeIndex] as Nts.Geometry;
                if (shape == null || shape.IsEmpty) continue;
                if (project)
                {
                    var geometry = input.Class.ToGeometry(shape);
                    geometry.Project(spatialReference);
                    shape = NtsBridge.ToNts(geometry);
                }
                shapes.Add(new KeyValuePair<System.Data.DataRow, Nts.Geometry>(row, shape));
            }
            return shapes;
        }

        /// <summary>The parts of an overlay result with the output's dimension, as one geometry (null for none).</summary>
        private static Nts.Geometry PartsOfDimension(Nts.Geometry geometry, int dimension)
        {
            var parts = new List<Nts.Geometry>();
            for (int i = 0; i < geometry.NumGeometries; i++)
            {
                var part = geometry.GetGeometryN(i);
                if (part.NumGeometries > 1 || part is Nts.GeometryCollection)
                {
                    var inner = PartsOfDimension(part, dimension);
                    if (inner != null) parts.Add(inner);
                }
                else if (!part.IsEmpty && (int)part.Dimension == dimension && (dimension != 2 || part.Area > 0))
                {
                    parts.Add(part);
                }
            }
            if (parts.Count == 0) return null;
            return parts.Count == 1 ? parts[0] : NtsBridge.Factory.BuildGeometry(parts).Union();
        }

        /// <summary>
        /// The overlay of a convex polygon and an axis-parallel rectangle, clipped edge by edge (a raster cell with a
        /// grid cell: the common case, and far quicker than a general overlay); null where the shapes are not such.
        /// </summary>
        private static Nts.Geometry ClipToRectangle(Nts.Geometry rectangle, Nts.Geometry convex)
        {
            var polygon = convex as Nts.Polygon;
            if (!rectangle.IsRectangle || polygon == null || polygon.NumInteriorRings > 0) return null;
            var ring = polygon.Shell.Coordinates;
            int sign = 0;
            for (int i = 0; i + 2 < ring.Length + 1 && i < ring.Length - 1; i++)
            {
                var p = ring[i];
                var q = ring[i + 1];
                var r = ring[(i + 2) % (ring.Length - 1)];
                double cross = (q.X - p.X) * (r.Y - q.Y) - (q.Y - p.Y) * (r.X - q.X);
                if (cross == 0) continue;
                if (sign == 0) sign = Math.Sign(cross);
                else if (sign != Math.Sign(cross)) return null;
            }
            var envelope = rectangle.EnvelopeInternal;
            var points = ring.Take(ring.Length - 1).ToList();
            points = Clip(points, c => c.X >= envelope.MinX, (p, q) => Cut(p, q, (envelope.MinX - p.X) / (q.X - p.X)));
            points = Clip(points, c => c.X <= envelope.MaxX, (p, q) => Cut(p, q, (envelope.MaxX - p.X) / (q.X - p.X)));
            points = Clip(points, c => c.Y >= envelope.MinY, (p, q) => Cut(p, q, (envelope.MinY - p.Y) / (q.Y - p.Y)));
            points = Clip(points, c => c.Y <= envelope.MaxY, (p, q) => Cut(p, q, (envelope.MaxY - p.Y) / (q.Y - p.Y)));
            if (points.Count < 3) return NtsBridge.Factory.CreatePolygon();
            points.Add(points[0].Copy());
            var clipped = NtsBridge.Factory.CreatePolygon(points.ToArray());
            return clipped.Area > 0 ? (Nts.Geometry)clipped : NtsBridge.Factory.CreatePolygon();
        }

        private static List<Nts.Coordinate> Clip(List<Nts.Coordinate> points, Func<Nts.Coordinate, bool> inside,
            Func<Nts.Coordinate, Nts.Coordinate, Nts.Coordinate> cut)
        {
            var result = new List<Nts.Coordinate>();
            for (int i = 0; i < points.Count; i++)
            {
                var current = points[i];
                var previous = points[(i + points.Count - 1) % points.Count];
                if (inside(current))
                {
                    if (!inside(previous)) result.Add(cut(previous, current));
                    result.Add(current);
                }
                else if (inside(previous))
                {
                    result.Add(cut(previous, current));
                }
            }
            return result;
        }

        private static Nts.Coordinate Cut(Nts.Coordinate p, Nts.Coordinate q, double t)
        {
            return new Nts.Coordinate(p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y));
        }

        private static void RunIntersect(Intersect tool, bool overwrite, Func<bool> proceed)
        {
            var inputs = SplitInputs(tool.in_features).Select(Resolve).ToList();
            if (inputs.Count != 2) throw new ToolFailure("The stand-in intersects two inputs; " + inputs.Count + " were given.");
            string join = (Convert.ToString(tool.join_attributes, CultureInfo.InvariantCulture) ?? string.Empty).Trim().ToUpperInvariant();
            if (join.Length == 0) join = "ALL";
            if (join != "ALL" && join != "NO_FID" && join != "ONLY_FID") throw new ToolFailure("join_attributes " + join + " is not known.");
            string outputType = (Convert.ToString(tool.output_type, CultureInfo.InvariantCulture) ?? string.Empty).Trim().ToUpperInvariant();
            if (outputType.Length > 0 && outputType != "INPUT") throw new ToolFailure("The stand-in writes output_type INPUT only, not " + outputType + ".");

            var lowest = inputs.OrderBy(i => Dimension(i.Class.ShapeType)).First();
            var shapeType = lowest.Class.ShapeType;
            int dimension = Dimension(shapeType);
            var spatialReference = inputs[0].Class.SpatialReference;

            var fields = new FieldsClass();
            fields.AddField(FieldClass.Create("OBJECTID", esriFieldType.esriFieldTypeOID));
            fields.AddField(ShapeField(shapeType, spatialReference));
            var copies = new List<List<KeyValuePair<int, int>>>();
            var fidIndexes = new List<int>();
            foreach (var input in inputs)
            {
                var copy = new List<KeyValuePair<int, int>>();
                fidIndexes.Add(-1);
                if (join != "NO_FID")
                {
                    fidIndexes[fidIndexes.Count - 1] = fields.FieldCount;
                    fields.AddField(FieldClass.Create(UniqueName(fields, "FID_" + input.Name), esriFieldType.esriFieldTypeInteger));
                }
                if (join != "ONLY_FID")
                {
                    for (int i = 0; i < input.Class.Fields.FieldCount; i++)
                    {
                        var field = input.Class.Fields.get_Field(i);
                        if (field.Type == esriFieldType.esriFieldTypeOID || field.Type == esriFieldType.esriFieldTypeGeometry
                            || field.Type == esriFieldType.esriFieldTypeRaster) continue;
                        var fieldCopy = Table.CopyField(field, null);
                        fieldCopy.Name = UniqueName(fields, field.Name);
                        copy.Add(new KeyValuePair<int, int>(i, fields.FieldCount));
                        fields.AddField(fieldCopy);
                    }
                }
                copies.Add(copy);
            }
            var output = CreateOutput(Convert.ToString(tool.out_feature_class, CultureInfo.InvariantCulture), fields, overwrite);

            var first = Shapes(inputs[0], spatialReference);
            var second = Shapes(inputs[1], spatialReference);
            var index = new STRtree<int>();
            for (int i = 0; i < second.Count; i++) index.Insert(second[i].Value.EnvelopeInternal, i);
            int count = 0;
            foreach (var a in first)
            {
                var prepared = PreparedGeometryFactory.Prepare(a.Value);
                foreach (int candidate in index.Query(a.Value.EnvelopeInternal).OrderBy(i => i))
                {
                    var b = second[candidate];
                    if (!prepared.Intersects(b.Value)) continue;
                    var piece = dimension == 2 ? ClipToRectangle(a.Value, b.Value) ?? ClipToRectangle(b.Value, a.Value) : null;
                    if (piece == null || piece.IsEmpty) piece = PartsOfDimension(a.Value.Intersection(b.Value), dimension);
                    if (piece == null) continue;
                    var row = (Row)output.CreateRowBuffer();
                    row.m_values[output.ShapeIndex] = piece;
                    var pair = new[] { a.Key, b.Key };
                    for (int k = 0; k < 2; k++)
                    {
                        if (fidIndexes[k] >= 0) row.m_values[fidIndexes[k]] = pair[k][inputs[k].Class.OidIndex];
                        foreach (var copy in copies[k]) row.m_values[copy.Value] = pair[k][copy.Key];
                    }
                    output.Insert(row);
                    if (++count % 1000 == 0 && !proceed()) throw new Cancelled();
                }
            }
            output.Save();
        }

        // ---- Project ----

        private static void RunProject(ESRI.ArcGIS.DataManagementTools.Project tool, bool overwrite, Func<bool> proceed)
        {
            var input = Resolve(tool.in_dataset);
            // A string coordinate system is read here only as ESRI WKT or UNKNOWNCOORDINATESYSTEM,
            // so a path to a .prj file fails to parse with E_FAIL. ArcGIS's Project tool also
            // accepts such a path.
            var target = tool.out_coor_system as ISpatialReference ?? SpatialReferences.FromText(Convert.ToString(tool.out_coor_system, CultureInfo.InvariantCulture));
            string transformation = Convert.ToString(tool.transform_method, CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(transformation))
            {
                var known = new SpatialReferenceEnvironmentClass().CreatePredefinedGeographicTransformations();
                bool found = false;
                known.Reset();
                for (var item = known.Next(); item != null; item = known.Next()) found |= ((IGeoTransformation)item).Name == transformation;
                if (!found) throw new ToolFailure("The geographic transformation " + transformation + " is not known.");
            }
            var fields = new FieldsClass();
            var map = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < input.Class.Fields.FieldCount; i++)
            {
                var field = input.Class.Fields.get_Field(i);
                if (field.Type == esriFieldType.esriFieldTypeRaster) continue;
                var copy = i == input.Class.ShapeIndex ? ShapeField(input.Class.ShapeType, target) : Table.CopyField(field, null);
                copy.Name = field.Name;
                if (field.Type != esriFieldType.esriFieldTypeOID) map.Add(new KeyValuePair<int, int>(i, fields.FieldCount));
                fields.AddField(copy);
            }
            var output = CreateOutput(Convert.ToString(tool.out_dataset, CultureInfo.InvariantCulture), fields, overwrite);
            int count = 0;
            foreach (var source in input.Rows)
            {
                var row = (Row)output.CreateRowBuffer();
                foreach (var pair in map)
                {
                    object value = source[pair.Key];
                    if (pair.Key == input.Class.ShapeIndex && value is Nts.Geometry)
                    {
                        var geometry = input.Class.ToGeometry((Nts.Geometry)value);
                        geometry.Project(target);
                        value = geometry;
                    }
                    row.m_values[pair.Value] = value;
                }
                output.Insert(row);
                if (++count % 1000 == 0 && !proceed()) throw new Cancelled();
            }
            output.Save();
        }

        // ---- RasterToGeodatabase ----

        /// <summary>Copies grids into a geodatabase as raster datasets, or into a raster catalog as rows (named after the grid where the catalog has a Name field).</summary>
        private static void RunRasterToGeodatabase(RasterToGeodatabase tool)
        {
            string output = Convert.ToString(tool.Output_Geodatabase, CultureInfo.InvariantCulture);
            RasterCatalog catalog = null;
            Workspace workspace;
            if (output.EndsWith(".gdb", StringComparison.OrdinalIgnoreCase) || output.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase))
            {
                workspace = WorkspaceOf(output);
            }
            else
            {
                catalog = OpenDataset(output) as RasterCatalog;
                if (catalog == null) throw new ToolFailure(output + " is no geodatabase or raster catalog.");
                workspace = catalog.Workspace;
            }
            foreach (var path in SplitInputs(tool.Input_Rasters).Select(p => Convert.ToString(p, CultureInfo.InvariantCulture)))
            {
                var folder = (Workspace)new RasterWorkspaceFactoryClass().OpenFromFile(Path.GetDirectoryName(path), 0);
                var source = (GridDataset)folder.OpenRasterDataset(Path.GetFileName(path));
                string name = Path.GetFileNameWithoutExtension(path);
                if (catalog == null)
                {
                    if (workspace.get_NameExists(esriDatasetType.esriDTAny, name)) throw new ToolFailure("The raster " + name + " already exists in " + output + ".");
                    source.CopyTo(workspace.RasterFile(name));
                    continue;
                }
                var item = (Feature)catalog.CreateRowBuffer();
                int nameIndex = catalog.FindField("Name");
                if (nameIndex >= 0) item.set_Value(nameIndex, name);
                item.RasterDataset = source;
                catalog.Insert(item);
            }
            if (catalog != null) catalog.Save();
        }
    }
}
