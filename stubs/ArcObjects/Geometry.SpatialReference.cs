// The ArcObjects stand-in (ESRI.ArcGIS.Geometry: spatial references). ArcMap and its ArcObjects API are a host
// program that is not rebuilt here. Coordinate systems are read from ESRI WKT by ProjNET; reprojection goes
// through ProjNET's projections (and a north-polar stereographic one registered here, which ProjNET lacks).
// As IGeometry.Project in ArcObjects, it applies no datum transformation: latitude and longitude pass from
// one datum to the other unchanged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Projections;
using ProjNet.CoordinateSystems.Transformations;
using ProjNet.IO.CoordinateSystems;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>What all spatial references share: the XY domain and its resolution, and the ESRI WKT text.</summary>
    public abstract class SpatialReferenceBase : ISpatialReference, IClone, IESRISpatialReferenceGEN2
    {
        // 2^53 - 2 steps span the domain, as in an ArcObjects high-precision spatial reference.
        private const double DomainSteps = 9007199254740990.0;

        private double m_xMin, m_xMax, m_yMin, m_yMax;
        private bool m_hasXYPrecision;

        protected SpatialReferenceBase(double min, double max, bool hasXYPrecision)
        {
            m_xMin = m_yMin = min;
            m_xMax = m_yMax = max;
            m_hasXYPrecision = hasXYPrecision;
        }

        public abstract string Name { get; }

        public int FactoryCode { get; internal set; }

        /// <summary>The ESRI WKT of the coordinate system.</summary>
        internal abstract string Text { get; }

        public void GetDomain(out double xMin, out double xMax, out double yMin, out double yMax)
        {
            xMin = m_xMin;
            xMax = m_xMax;
            yMin = m_yMin;
            yMax = m_yMax;
        }

        public void SetDomain(double xMin, double xMax, double yMin, double yMax)
        {
            m_xMin = xMin;
            m_xMax = xMax;
            m_yMin = yMin;
            m_yMax = yMax;
            m_hasXYPrecision = true;
        }

        public IEnvelope GetDomainEnvelope()
        {
            var envelope = new EnvelopeClass { SpatialReference = this };
            envelope.PutCoords(m_xMin, m_yMin, m_xMax, m_yMax);
            return envelope;
        }

        public void GetFalseOriginAndUnits(out double falseX, out double falseY, out double xyUnits)
        {
            falseX = m_xMin;
            falseY = m_yMin;
            xyUnits = DomainSteps / Math.Max(m_xMax - m_xMin, m_yMax - m_yMin);
        }

        public bool HasXYPrecision()
        {
            return m_hasXYPrecision;
        }

        /// <summary>
        /// Only the four XY domain bounds are compared here, while ArcObjects compares the whole
        /// precision, including XY resolution and the Z and M domains.
        /// </summary>
        public void IsPrecisionEqual(ISpatialReference otherSR, out bool isPrecisionEqual)
        {
            double xMin, xMax, yMin, yMax;
            otherSR.GetDomain(out xMin, out xMax, out yMin, out yMax);
            isPrecisionEqual = xMin == m_xMin && xMax == m_xMax && yMin == m_yMin && yMax == m_yMax;
        }

        public IClone Clone()
        {
            return (IClone)MemberwiseClone();
        }

        /// <summary>
        /// Two references are equal here only when they are of the same class and have identical
        /// WKT text. Two texts for one coordinate system that differ in number formatting or
        /// spacing therefore count as unequal, whereas ArcObjects compares the coordinate system's
        /// parameters.
        /// </summary>
        public bool IsEqual(IClone other)
        {
            var reference = other as SpatialReferenceBase;
            return reference != null && reference.GetType() == GetType() && reference.Text == Text;
        }

        public void ExportToESRISpatialReference(out string buffer, out int bytes)
        {
            buffer = Text;
            bytes = buffer.Length;
        }

        public void ExportToESRISpatialReference2(out string buffer, out int bytes)
        {
            ExportToESRISpatialReference(out buffer, out bytes);
        }
    }

    /// <summary>A coordinate system without units or projection: it keeps its domain and resolution.</summary>
    public class UnknownCoordinateSystemClass : SpatialReferenceBase, IUnknownCoordinateSystem
    {
        public UnknownCoordinateSystemClass() : base(-450359962737.0495, 450359962737.0495, false)
        {
        }

        public override string Name { get { return "Unknown"; } }

        internal override string Text { get { return "UNKNOWNCOORDINATESYSTEM"; } }
    }

    /// <summary>A geographic coordinate system (longitude, latitude) read from its ESRI WKT.</summary>
    public class GeographicCoordinateSystemClass : SpatialReferenceBase, IGeographicCoordinateSystem
    {
        private readonly string m_text;

        internal GeographicCoordinateSystemClass(GeographicCoordinateSystem cs, string text)
            // ArcObjects' default: from -400 degrees, a resolution of 1e-9 degrees.
            : base(-400, -400 + 9007199254.74099, true)
        {
            Cs = cs;
            m_text = text;
        }

        internal GeographicCoordinateSystem Cs { get; private set; }

        public override string Name { get { return Cs.Name; } }

        internal override string Text { get { return m_text; } }

        public IAngularUnit CoordinateUnit { get { return new UnitClass(Cs.AngularUnit.RadiansPerUnit); } }

        public IPrimeMeridian PrimeMeridian { get { return new UnitClass(Cs.PrimeMeridian.Longitude); } }
    }

    /// <summary>A projected coordinate system read from its ESRI WKT.</summary>
    public class ProjectedCoordinateSystemClass : SpatialReferenceBase, IProjectedCoordinateSystem
    {
        private readonly string m_text;

        internal ProjectedCoordinateSystemClass(ProjectedCoordinateSystem cs, string text)
            // A resolution of 0.1 mm over the domain that GeometryUtils.SetDefaultDomain uses.
            : base(-450359962737.0495 / cs.LinearUnit.MetersPerUnit, 450359962737.0495 / cs.LinearUnit.MetersPerUnit, true)
        {
            Cs = cs;
            m_text = text;
        }

        internal ProjectedCoordinateSystem Cs { get; private set; }

        public override string Name { get { return Cs.Name; } }

        internal override string Text { get { return m_text; } }

        public ILinearUnit CoordinateUnit { get { return new UnitClass(Cs.LinearUnit.MetersPerUnit); } }

        public IGeographicCoordinateSystem GeographicCoordinateSystem
        {
            get
            {
                return new GeographicCoordinateSystemClass(Cs.GeographicCoordinateSystem,
                    SpatialReferences.InnerGeographicText(m_text) ?? Cs.GeographicCoordinateSystem.WKT)
                    { FactoryCode = SpatialReferences.CodeOfName(Cs.GeographicCoordinateSystem.Name) };
            }
        }
    }

    /// <summary>A unit or a prime meridian: one number.</summary>
    internal sealed class UnitClass : ILinearUnit, IAngularUnit, IPrimeMeridian
    {
        private readonly double m_value;

        public UnitClass(double value)
        {
            m_value = value;
        }

        public double MetersPerUnit { get { return m_value; } }
        public double RadiansPerUnit { get { return m_value; } }
        public double Longitude { get { return m_value; } }
    }

    /// <summary>A geographic (datum) transformation, known by its name. The predefined ones are null transformations.</summary>
    public class GeoTransformationClass : IGeoTransformation, IClone
    {
        public string Name { get; set; }

        public IClone Clone()
        {
            return new GeoTransformationClass { Name = Name };
        }

        public bool IsEqual(IClone other)
        {
            var transformation = other as IGeoTransformation;
            return transformation != null && transformation.Name == Name;
        }
    }

    /// <summary>The spatial reference environment singleton: spatial references from ESRI WKT or factory codes.</summary>
    public class SpatialReferenceEnvironmentClass : ISpatialReferenceFactory2
    {
        public void CreateESRISpatialReference(string spatialReferenceInfo, out ISpatialReference spatialReference, out int bytesRead)
        {
            spatialReference = SpatialReferences.FromText(spatialReferenceInfo);
            bytesRead = spatialReferenceInfo.Length;
        }

        /// <summary>
        /// Only the codes that TextOfCode lists can be created. Any other code throws E_INVALIDARG,
        /// unlike ArcObjects, which knows thousands of codes.
        /// </summary>
        public ISpatialReference CreateSpatialReference(int factoryCode)
        {
            string text = SpatialReferences.TextOfCode(factoryCode);
            if (text == null)
            {
                throw new COMException("The coordinate system code " + factoryCode + " is not known.", SpatialReferences.E_INVALIDARG);
            }
            return SpatialReferences.FromText(text);
        }

        /// <summary>The transformations between the datums the stand-in knows; each leaves latitude and longitude as they are.</summary>
        public ISet CreatePredefinedGeographicTransformations()
        {
            var set = new SetClass();
            set.Add(new GeoTransformationClass { Name = "ETRS_1989_To_WGS_1984" });
            set.Add(new GeoTransformationClass { Name = "WGS_1984_To_WGS_1984_DWD" });
            return set;
        }
    }

    /// <summary>Reading and writing ESRI WKT, the coordinate systems known by code, and reprojection.</summary>
    internal static class SpatialReferences
    {
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int E_FAIL = unchecked((int)0x80004005);

        private const string DegreeUnit = "UNIT[\"Degree\",0.0174532925199433]";
        private const string Wgs1984 = "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[\"Greenwich\",0.0]," + DegreeUnit + "]";
        private const string Etrs1989 = "GEOGCS[\"GCS_ETRS_1989\",DATUM[\"D_ETRS_1989\",SPHEROID[\"GRS_1980\",6378137.0,298.257222101]],PRIMEM[\"Greenwich\",0.0]," + DegreeUnit + "]";

        static SpatialReferences()
        {
            ProjectionsRegistry.Register("stereographic_north_pole", typeof(NorthPoleStereographicProjection));
        }

        /// <summary>The ESRI WKT of a coordinate system code: WGS 1984, ETRS 1989 and their UTM zones.</summary>
        public static string TextOfCode(int code)
        {
            // The known codes are 4326, 4258, WGS 1984 UTM zones 1 to 60 north (32601 to 32660)
            // and south (32701 to 32760), and ETRS 1989 UTM zones 28 to 38 north (25828 to 25838).
            // For example, 32633 gives zone 33 with central meridian 33 * 6 - 183 = 15 and false
            // northing 0, and 32733 gives the same zone with false northing 10000000.
            if (code == 4326) return Wgs1984;
            if (code == 4258) return Etrs1989;
            if (code > 32600 && code <= 32660) return Utm("WGS_1984_UTM_Zone_" + (code - 32600) + "N", Wgs1984, code - 32600, 0);
            if (code > 32700 && code <= 32760) return Utm("WGS_1984_UTM_Zone_" + (code - 32700) + "S", Wgs1984, code - 32700, 10000000);
            if (code >= 25828 && code <= 25838) return Utm("ETRS_1989_UTM_Zone_" + (code - 25800) + "N", Etrs1989, code - 25800, 0);
            return null;
        }

        private static string Utm(string name, string geographic, int zone, double falseNorthing)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "PROJCS[\"{0}\",{1},PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"False_Easting\",500000.0]," +
                "PARAMETER[\"False_Northing\",{2:0.0}],PARAMETER[\"Central_Meridian\",{3:0.0}],PARAMETER[\"Scale_Factor\",0.9996]," +
                "PARAMETER[\"Latitude_Of_Origin\",0.0],UNIT[\"Meter\",1.0]]", name, geographic, falseNorthing, zone * 6 - 183);
        }

        public static ISpatialReference FromText(string text)
        {
            if (string.IsNullOrWhiteSpace(text) || text.Trim().StartsWith("UNKNOWNCOORDINATESYSTEM", StringComparison.OrdinalIgnoreCase))
            {
                return new UnknownCoordinateSystemClass();
            }
            CoordinateSystem cs;
            try
            {
                cs = (CoordinateSystem)CoordinateSystemWktReader.Parse(text.Trim());
            }
            catch (Exception ex)
            {
                throw new COMException("The spatial reference text is not valid: " + ex.Message, E_FAIL);
            }
            SpatialReferenceBase result;
            if (cs is ProjectedCoordinateSystem)
            {
                result = new ProjectedCoordinateSystemClass((ProjectedCoordinateSystem)cs, text.Trim());
            }
            else if (cs is GeographicCoordinateSystem)
            {
                result = new GeographicCoordinateSystemClass((GeographicCoordinateSystem)cs, text.Trim());
            }
            else
            {
                throw new COMException("The spatial reference is neither projected nor geographic.", E_FAIL);
            }
            result.FactoryCode = CodeOfName(cs.Name);
            return result;
        }

        public static int CodeOfName(string name)
        {
            foreach (int code in new[] { 4326, 4258 }.Concat(Enumerable.Range(32601, 60)).Concat(Enumerable.Range(32701, 60))
                .Concat(Enumerable.Range(25828, 11)))
            {
                string text = TextOfCode(code);
                if (text.IndexOf("[\"" + name + "\"", StringComparison.Ordinal) == text.IndexOf('[')) return code;
            }
            return 0;
        }

        /// <summary>The GEOGCS[...] part of a projected coordinate system's text.</summary>
        public static string InnerGeographicText(string text)
        {
            int start = text.IndexOf("GEOGCS[", StringComparison.OrdinalIgnoreCase);
            if (start < 0) return null;
            int depth = 0;
            for (int i = start; i < text.Length; i++)
            {
                if (text[i] == '[') depth++;
                else if (text[i] == ']' && --depth == 0) return text.Substring(start, i - start + 1);
            }
            return null;
        }

        /// <summary>
        /// A function that moves coordinates (x, y pairs, in place) from one coordinate system to another, or null
        /// where nothing is to be done (the same system, or an unknown one on either side).
        /// </summary>
        public static Action<double[]> Transformation(ISpatialReference from, ISpatialReference to)
        {
            if (from == null || to == null || from is IUnknownCoordinateSystem || to is IUnknownCoordinateSystem) return null;
            var source = from as SpatialReferenceBase;
            var target = to as SpatialReferenceBase;
            if (source == null || target == null || source.Text == target.Text) return null;

            var factory = new CoordinateTransformationFactory();
            MathTransform unproject = null, project = null;
            double sourceRadians, targetRadians;
            var sourceProjected = source as ProjectedCoordinateSystemClass;
            if (sourceProjected != null)
            {
                unproject = factory.CreateFromCoordinateSystems(sourceProjected.Cs, sourceProjected.Cs.GeographicCoordinateSystem).MathTransform;
                sourceRadians = sourceProjected.Cs.GeographicCoordinateSystem.AngularUnit.RadiansPerUnit;
            }
            else
            {
                sourceRadians = ((GeographicCoordinateSystemClass)source).Cs.AngularUnit.RadiansPerUnit;
            }
            var targetProjected = target as ProjectedCoordinateSystemClass;
            if (targetProjected != null)
            {
                project = factory.CreateFromCoordinateSystems(targetProjected.Cs.GeographicCoordinateSystem, targetProjected.Cs).MathTransform;
                targetRadians = targetProjected.Cs.GeographicCoordinateSystem.AngularUnit.RadiansPerUnit;
            }
            else
            {
                targetRadians = ((GeographicCoordinateSystemClass)target).Cs.AngularUnit.RadiansPerUnit;
            }
            double unitFactor = sourceRadians / targetRadians;
            return coordinates =>
            {
                for (int i = 0; i + 1 < coordinates.Length; i += 2)
                {
                    double x = coordinates[i], y = coordinates[i + 1];
                    if (unproject != null) unproject.Transform(ref x, ref y);
                    // No datum transformation: latitude and longitude are taken over as they are.
                    x *= unitFactor;
                    y *= unitFactor;
                    if (project != null) project.Transform(ref x, ref y);
                    coordinates[i] = x;
                    coordinates[i + 1] = y;
                }
            };
        }
    }

    /// <summary>
    /// ESRI's Stereographic_North_Pole: the polar stereographic projection true to scale at the standard parallel
    /// (on a sphere, as the DWD uses for the RADOLAN grid, or on an ellipsoid).
    /// </summary>
    internal sealed class NorthPoleStereographicProjection : MapProjection
    {
        private readonly List<ProjectionParameter> m_parameters;
        private readonly double m_scaleDistance;

        public NorthPoleStereographicProjection(IEnumerable<ProjectionParameter> parameters)
            : this(parameters, null)
        {
        }

        public NorthPoleStereographicProjection(IEnumerable<ProjectionParameter> parameters, NorthPoleStereographicProjection inverse)
            : base(parameters, inverse)
        {
            m_parameters = parameters.ToList();
            var standardParallel = m_parameters.FirstOrDefault(p => string.Equals(p.Name, "standard_parallel_1", StringComparison.OrdinalIgnoreCase));
            double phiC = (standardParallel != null ? standardParallel.Value : 90) * Math.PI / 180;
            if (Math.Abs(phiC - Math.PI / 2) < 1e-10)
            {
                m_scaleDistance = 2 * _semiMajor * scale_factor / Math.Sqrt(Math.Pow(1 + _e, 1 + _e) * Math.Pow(1 - _e, 1 - _e));
            }
            else
            {
                double m = Math.Cos(phiC) / Math.Sqrt(1 - _es * Math.Sin(phiC) * Math.Sin(phiC));
                m_scaleDistance = _semiMajor * scale_factor * m / T(phiC);
            }
        }

        private double T(double phi)
        {
            double eSin = _e * Math.Sin(phi);
            return Math.Tan(Math.PI / 4 - phi / 2) / Math.Pow((1 - eSin) / (1 + eSin), _e / 2);
        }

        protected override void RadiansToMeters(ref double lon, ref double lat)
        {
            double rho = m_scaleDistance * T(lat);
            double dLon = lon - central_meridian;
            lon = false_easting + rho * Math.Sin(dLon);
            lat = false_northing - rho * Math.Cos(dLon);
        }

        protected override void MetersToRadians(ref double x, ref double y)
        {
            double dx = x - false_easting, dy = y - false_northing;
            double t = Math.Sqrt(dx * dx + dy * dy) / m_scaleDistance;
            double phi = Math.PI / 2 - 2 * Math.Atan(t);
            for (int i = 0; i < 15; i++)
            {
                double eSin = _e * Math.Sin(phi);
                phi = Math.PI / 2 - 2 * Math.Atan(t * Math.Pow((1 - eSin) / (1 + eSin), _e / 2));
            }
            x = central_meridian + Math.Atan2(dx, -dy);
            y = phi;
        }

        public override MathTransform Inverse()
        {
            if (_inverse == null)
            {
                _inverse = new NorthPoleStereographicProjection(m_parameters, this);
            }
            return _inverse;
        }
    }
}
