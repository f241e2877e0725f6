/*
 * Builds RADOLAN mappings, which list for each target (a raster cell, a catchment or a sensor
 * point) the overlapping RADOLAN grid cells and a weight for each one, and writes them as XML. The
 * input is first checked to lie inside the RADOLAN convex hull. A provider then turns it into a
 * temporary feature class carrying BELDAZA_GRIDCODE, and that class is intersected with the
 * RADOLAN polygon grid. Each intersection piece becomes one weighted entry keyed by the target
 * code. Initialize must run before the matching writer, because both writers read m_mappings and
 * the raster writer also reads m_rasterExtent. The RADOLAN geodatabase is unpacked from a zip the
 * first time it is needed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using Ionic.Zip;
using Beldaza.Core.Framework;
using Beldaza.Core.Utils;
using Beldaza.Core.Utils.Geoprocessing.Intersections;
using Beldaza.Core.Utils.Geoprocessing.Projection;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Gui;
using MelvoMex.Utils;
using Beldaza.Core.Properties;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace Beldaza.Core.Conversion.FromRadolan
{
    internal class RadolanConverter
    {
        /// <summary>
        /// Field in the RADOLAN polygons holding each cell's one-dimensional code, read from the
        /// intersection output.
        /// </summary>
        private const string RADOLAN_GRID_CODE_FIELD_NAME = "GRIDCODE";
        /// <summary>
        /// Field the providers create on the target class, holding the target cell or object code.
        /// </summary>
        private const string RASTER_GRID_CODE_FIELD_NAME = "BELDAZA_GRIDCODE";
        /// <summary>
        /// Column count used to split a RADOLAN one-dimensional code into row and column.
        /// </summary>
        private const int RADOLAN_COL_NUMBER = 900;

        private readonly ISpatialReference m_spatialReference;
        private readonly RasterFeatureClassProvider m_rasterFeatureClassProvider;
        private readonly CatchmentFeatureClassProvider m_catchmentFeatureClassProvider;
        private readonly PointSensorsFeatureClassProvider m_pointSensorsFeatureClassProvider;
        private readonly RadolanIntersectionProvider m_radolanIntersectionProvider;
        private readonly CultureInfo m_rasterCultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// Filled by Initialize. It maps each target code to every RADOLAN piece found for it and
        /// is read by both XML writers.
        /// </summary>
        private IDictionary<int, IList<RadolanMapping>> m_mappings;
        /// <summary>
        /// Set only on the raster path. The geometry path sets it to null, so the raster writer
        /// must only follow the raster Initialize.
        /// </summary>
        private IBeldazaRasterExtent m_rasterExtent;

        public RadolanConverter(IBeldazaSettingsVersion settings)
        {
            Settings = settings;
            m_spatialReference = settings.General.SpatialReference;
            m_rasterFeatureClassProvider = new RasterFeatureClassProvider(m_spatialReference);
            m_catchmentFeatureClassProvider = new CatchmentFeatureClassProvider(m_spatialReference);
            m_pointSensorsFeatureClassProvider = new PointSensorsFeatureClassProvider(m_spatialReference);
            m_radolanIntersectionProvider = new RadolanIntersectionProvider();
        }

        public IBeldazaSettingsVersion Settings { get; private set; }

        public void CreateRasterMappingAndStoreToXml(IBeldazaRasterExtent extent, string filePath,
                                                     ISmartProgressBar progressBar)
        {
            Validate(extent);

            // The weights 19 and 1 give initialization 95% of the bar and writing 5%.
            progressBar.PrepareWeightedTaskSharing(new[] {19, 1});
            using (ISmartProgressBar initializationProgressBar = progressBar.CreateShareCoverer())
            {
                Initialize(extent, initializationProgressBar);
            }
            // An extent that yields no intersection pieces is reported rather than written as an
            // empty mapping. The geometry path makes no such check.
            if (m_mappings.Count < 1)
            {
                throw new ValidationException(Resources.RADOLAN_MAPPING_FILE_IS_NOT_CREATED);
            }
            using (ISmartProgressBar writeProgressBar = progressBar.CreateShareCoverer())
            {
                WriteRasterMappingToXml(filePath, writeProgressBar);
            }
        }

        public void CreateGeometryMappingAndStoreToXml(IGeometry geometry, string filePath,
                                                       ISmartProgressBar progressBar, List<string> names,
                                                       DateTime start, DateTime end, int startHour)
        {
            Validate(geometry);

            // The geometry path hands the whole progress bar to Initialize, and writing has no
            // share of it.
            Initialize(geometry, progressBar);

            {
                WriteGeometryMappingToXml(filePath, names, start, end, startHour);
            }
        }

        private void Validate(IBeldazaRasterExtent extent)
        {
            // The extent is turned into its outline geometry so the same hull check applies to
            // rasters and to geometries.
            IGeometry marginGeometry = m_rasterFeatureClassProvider.MakeGeometryFromExtent(extent);
            Validate(marginGeometry);
        }

        private void Validate(IGeometry geometry)
        {
            // The RADOLAN hull is read as the feature with object ID 1 and projected into the
            // configured spatial reference before the containment test.
            IGeometry radolanDomain =
                GeometryUtils.CopyAndProject(
                    GetRadolanConvexHullFeatureClass().GetFeature(1).Shape, m_spatialReference);

            // Within requires the whole geometry to lie inside the hull, so a catchment that
            // crosses the hull edge is rejected.
            if (!((IRelationalOperator) geometry).Within(radolanDomain))
            {
                throw new ValidationException(Resources.RASTER_EXTENT_MUST_BE_COMPLETELY_WITHIN_RADOLAN_DOMAIN);
            }
        }

        private void Initialize(IBeldazaRasterExtent extent, ISmartProgressBar progressBar)
        {
            m_rasterExtent = extent;

            // Three equal shares of the bar cover building the target class, intersecting it and
            // parsing the result.
            progressBar.PrepareSimpleTaskSharing(3);

            IFeatureClass initialMarginFeatureClass;
            using (ISmartProgressBar cropProgressBar = progressBar.CreateShareCoverer())
            {
                initialMarginFeatureClass =
                    m_rasterFeatureClassProvider.CreateRasterFeatureClass(extent, RASTER_GRID_CODE_FIELD_NAME,
                                                                          cropProgressBar);
            }

            IFeatureClass radolanFc = GetRadolanFeatureClass();
            IFeatureClass intersectionFeatureClass;
            using (ISmartProgressBar intersectionProgressBar = progressBar.CreateShareCoverer())
            {
                intersectionFeatureClass = m_radolanIntersectionProvider
                    .CreateIntersectionFeatureClassWithRadolanGrid(radolanFc, initialMarginFeatureClass,
                                                                   Settings.General.TransformationToWgsDwd,
                                                                   intersectionProgressBar);
            }

            using (ISmartProgressBar parseProgressBar = progressBar.CreateShareCoverer())
            {
                // Dividing by the cell area makes each weight the fraction of the target cell
                // covered by that RADOLAN piece.
                m_mappings = GetMappingsFromIntersectionFeatureClass(intersectionFeatureClass,
                                                                     extent.CellSizeX*extent.CellSizeY,
                                                                      parseProgressBar);
            }

            // The temporary classes can be deleted here because the mappings already hold copies
            // of the codes and weights they need.
            GdbUtils.DeleteFeatureClass(initialMarginFeatureClass);
            GdbUtils.DeleteFeatureClass(intersectionFeatureClass);
        }

        private void Initialize(IGeometry geometry, ISmartProgressBar
                                                        progressBar)
        {
            // Cleared so that a raster extent from an earlier call cannot be picked up by mistake.
            m_rasterExtent = null;

            progressBar.PrepareSimpleTaskSharing(3);

            IFeatureClass initialMarginFeatureClass;
            using (ISmartProgressBar cropProgressBar = progressBar.CreateShareCoverer())
            {
                if (geometry.GeometryType == esriGeometryType.esriGeometryPolygon)
                    initialMarginFeatureClass =
                        m_catchmentFeatureClassProvider.CreateCatchmentFeatureClass(geometry,
                                                                                    RASTER_GRID_CODE_FIELD_NAME);
                else
                {
                    initialMarginFeatureClass =
                        m_pointSensorsFeatureClassProvider.CreatePointSensorsFeatureClass(geometry,
                                                                                          RASTER_GRID_CODE_FIELD_NAME);
                }
            }

            IFeatureClass radolanFc = GetRadolanFeatureClass();
            IFeatureClass intersectionFeatureClass;
            using (ISmartProgressBar intersectionProgressBar = progressBar.CreateShareCoverer())
            {
                intersectionFeatureClass = m_radolanIntersectionProvider
                    .CreateIntersectionFeatureClassWithRadolanGrid(radolanFc, initialMarginFeatureClass,
                                                                   Settings.General.TransformationToWgsDwd,
                                                                   intersectionProgressBar);
            }

            using (ISmartProgressBar parseProgressBar = progressBar.CreateShareCoverer())
            {
                // For a polygon, the weights become fractions of the whole catchment area.
                // Example: a catchment of area 10 with a piece of area 2.5 gives a weight of 0.25.
                // For points the divisor is 1.
                double area = ((geometry.GeometryType == esriGeometryType.esriGeometryPolygon)
                                   ? ((IArea) geometry).Area
                                   : 1);
                m_mappings = GetMappingsFromIntersectionFeatureClass(intersectionFeatureClass, area,
                                                                      parseProgressBar);
            }

            GdbUtils.DeleteFeatureClass(initialMarginFeatureClass);
            GdbUtils.DeleteFeatureClass(intersectionFeatureClass);
        }

        private IFeatureClass GetRadolanFeatureClass()
        {
            return GetFeatureClassFromRadolanGeodatabase("radolan_polygons");
        }

        private IFeatureClass GetRadolanConvexHullFeatureClass()
        {
            return GetFeatureClassFromRadolanGeodatabase("convex_hull");
        }

        /// <summary>
        /// A file geodatabase is a folder, which is why Directory.Exists is used. When the folder
        /// Radolan.gdb is missing from the application data folder, it is unpacked from
        /// Radolan.gdb.zip in the same place before opening. A new repository is created on every
        /// call.
        /// </summary>
        private IFeatureClass GetFeatureClassFromRadolanGeodatabase(string name)
        {
            var repository = new BeldazaApplicationDataRepository();
            repository.Initialize();
            string applicationDataFolder = repository.ApplicationDataPath;
            string rasterFile = Path.Combine(applicationDataFolder, "Radolan.gdb");

            if (!Directory.Exists(rasterFile))
            {
                ExtractRadolanFeatureClass(rasterFile);
            }
            return
                GdbUtils.OpenFeatureClassFromWorkspace(GdbUtils.OpenWorkspaceFromFileGeodatabase(rasterFile),
                                                       name);
        }

        private void ExtractRadolanFeatureClass(string archiveFile)
        {
            // The zip is extracted into the parent folder, and the open that follows expects
            // Radolan.gdb to exist there afterwards.
            using (var zip = ZipFile.Read(archiveFile + ".zip"))
            {
                zip.ExtractAll(Path.GetDirectoryName(archiveFile));
            }
        }

        private IDictionary<int, IList<RadolanMapping>> GetMappingsFromIntersectionFeatureClass(
            IFeatureClass intersectionFeatureClass, double rasterCellArea, ISmartProgressBar progressBar)
        {
            // The shape type is taken from the intersection output, not the input. When the output
            // is not polygonal, each piece counts as area 1, and its weight is 1 divided by the
            // rasterCellArea.
            bool isPolygon = intersectionFeatureClass.ShapeType == esriGeometryType.esriGeometryPolygon;
            var mappings = new Dictionary<int, IList<RadolanMapping>>();
            int radolanGridCodeFieldIndex = intersectionFeatureClass.FindField(RADOLAN_GRID_CODE_FIELD_NAME);
            int rasterGridCodeFieldIndex = intersectionFeatureClass.FindField(RASTER_GRID_CODE_FIELD_NAME);
            // A recycling cursor reuses one feature object, so values are read from f before the
            // next NextFeature call.
            IFeatureCursor fc = intersectionFeatureClass.Search(null, true);

            progressBar.Initialize(Resources.CREATING_RADOLAN_MAPPING, intersectionFeatureClass.FeatureCount(null));

            IFeature f = fc.NextFeature();
            while (f != null)
            {
                double intersectionArea = isPolygon ? ((IArea) f.Shape).Area : 1;
                // Both fields must hold boxed integers, because the casts unbox directly.
                int radolanGridCode = (int) f.get_Value(radolanGridCodeFieldIndex);
                int rasterGridCode = (int) f.get_Value(rasterGridCodeFieldIndex);
                // Pieces are grouped by target code. Several pieces may carry the same RADOLAN
                // code for one target, and each of them is added as its own entry without merging.
                if (!mappings.ContainsKey(rasterGridCode))
                {
                    mappings.Add(rasterGridCode, new List<RadolanMapping>());
                }
                mappings[rasterGridCode].Add(new RadolanMapping
                                                 {
                                                     RadolanGridCode = radolanGridCode,
                                                     Weight = intersectionArea/rasterCellArea
                                                 });

                f = fc.NextFeature();
                // The bar was sized to FeatureCount and advances once per feature read.
                progressBar.Step();
            }

            CommonUtils.ReleaseComObject(fc);
            return mappings;
        }

        private void WriteRasterMappingToXml(string filePath, ISmartProgressBar progressBar)
        {
            var xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.IndentChars = "\t";
            using (XmlWriter writer = XmlWriter.Create(filePath, xmlSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("raster");

                // Header
                writer.WriteStartElement("header");
                // The header follows the ESRI ASCII grid fields. Only CellSizeX is written as
                // cellsize, and numbers use the invariant culture so the decimal separator is
                // always a point.
                writer.WriteElementString("ncols", Convert.ToString(m_rasterExtent.ColCount));
                writer.WriteElementString("nrows", Convert.ToString(m_rasterExtent.RowCount));
                writer.WriteElementString("xllcorner",
                                          Convert.ToString(m_rasterExtent.Xmin, m_rasterCultureInfo));
                writer.WriteElementString("yllcorner",
                                          Convert.ToString(m_rasterExtent.Ymin, m_rasterCultureInfo));
                writer.WriteElementString("cellsize",
                                          Convert.ToString(m_rasterExtent.CellSizeX, m_rasterCultureInfo));
                writer.WriteElementString("NODATA_value",
                                          Convert.ToString(m_rasterExtent.NoData, m_rasterCultureInfo));
                writer.WriteElementString("spatial_reference",
                                          m_spatialReference.ToStringRepresentation());
                writer.WriteEndElement();

                // Data
                writer.WriteStartElement("data");
                progressBar.Initialize(Resources.CREATING_RADOLAN_MAPPING, m_mappings.Count);
                // Cells are written in the order the dictionary enumerates them, with no sorting.
                // Only target cells that have at least one piece appear.
                foreach (KeyValuePair<int, IList<RadolanMapping>> mapping in m_mappings)
                {
                    int rasterOneDimCode = mapping.Key;
                    // Codes are row-major. Example: with ColCount 50, code 123 gives row 2 and
                    // column 23.
                    int rasterRow = rasterOneDimCode/m_rasterExtent.ColCount;
                    int rasterCol = rasterOneDimCode%m_rasterExtent.ColCount;
                    writer.WriteStartElement("cell");
                    writer.WriteElementString("col", Convert.ToString(rasterCol));
                    writer.WriteElementString("row", Convert.ToString(rasterRow));
                    writer.WriteStartElement("sources");

                    foreach (RadolanMapping radolanMapping in mapping.Value)
                    {
                        writer.WriteStartElement("cell");
                        int radolanOneDimCode = radolanMapping.RadolanGridCode;
                        // Example: RADOLAN code 1805 gives row 1805/900 = 2 and column 1805%900 =
                        // 5.
                        int radolanRow = radolanOneDimCode/RADOLAN_COL_NUMBER;
                        int radolanCol = radolanOneDimCode%RADOLAN_COL_NUMBER;
                        writer.WriteElementString("col", Convert.ToString(radolanCol));
                        writer.WriteElementString("row", Convert.ToString(radolanRow));
                        writer.WriteElementString("weight",
                                                  FormatDouble(radolanMapping.Weight, 4));
                        writer.WriteEndElement();
                    }

                    // These two calls close "sources" and then the outer target "cell".
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    progressBar.Step();
                }
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        private void WriteGeometryMappingToXml(string filePath, List<string> names, DateTime start,
                                               DateTime end, int startHour)
        {
            var xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.IndentChars = "\t";
            using (XmlWriter writer = XmlWriter.Create(filePath, xmlSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("mapping");

                // Time
                writer.WriteStartElement("time");
                // Dates are written as month/day/year with the invariant culture, independent of
                // the user's locale.
                writer.WriteElementString("start",
                                          start.ToString("MM/dd/yyyy", m_rasterCultureInfo));
                writer.WriteElementString("end",
                                          end.ToString("MM/dd/yyyy", m_rasterCultureInfo));
                writer.WriteElementString("start_hour", Convert.ToString(startHour));
                writer.WriteEndElement();

                // Data
                writer.WriteStartElement("data");
                foreach (KeyValuePair<int, IList<RadolanMapping>> mapping in m_mappings)
                {
                    writer.WriteStartElement("object");
                    // The mapping key indexes names directly: it is 0 for a catchment and the
                    // vertex index for point sensors. names must therefore cover every key that
                    // occurs.
                    writer.WriteElementString("name", names[mapping.Key]);
                    writer.WriteStartElement("sources");

                    foreach (RadolanMapping radolanMapping in mapping.Value)
                    {
                        writer.WriteStartElement("cell");
                        int radolanOneDimCode = radolanMapping.RadolanGridCode;
                        int radolanRow = radolanOneDimCode/RADOLAN_COL_NUMBER;
                        int radolanCol = radolanOneDimCode%RADOLAN_COL_NUMBER;
                        writer.WriteElementString("col", Convert.ToString(radolanCol));
                        writer.WriteElementString("row", Convert.ToString(radolanRow));
                        writer.WriteElementString("weight",
                                                  FormatDouble(radolanMapping.Weight, 4));
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Builds a fixed-point pattern with n decimal places. Example: n = 4 gives "0.0000", so
        /// 0.123456 becomes "0.1235". With n = 0 the pattern is "0", which rounds to a whole
        /// number.
        /// </summary>
        private string FormatDouble(double d, uint n)
        {
            string format = "0";
            if (n > 0) format += ".";
            for (var i = 0; i < n; ++i)
                format += "0";

            return d.ToString(format, m_rasterCultureInfo);
        }

        /// <summary>
        /// One RADOLAN source cell for a target, with its one-dimensional code and area weight.
        /// </summary>
        private class RadolanMapping
        {
            public int RadolanGridCode { get; set; }
            public double Weight { get; set; }
        }
    }
}
