// The ArcObjects stand-in (ESRI.ArcGIS.Geometry: spatial references). ArcMap and its ArcObjects API are a host
// program that is not rebuilt here. Coordinate systems read from WKT, the predefined transformations and real
// reprojection are the data core's work.
using System;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>A coordinate system without units or projection: it keeps its domain and resolution.</summary>
    public class UnknownCoordinateSystemClass : IUnknownCoordinateSystem, IClone, IESRISpatialReferenceGEN2
    {
        private double m_xMin = -450359962737.0495, m_xMax = 450359962737.0495;
        private double m_yMin = -450359962737.0495, m_yMax = 450359962737.0495;
        private bool m_hasXYPrecision;

        public string Name { get { return "Unknown"; } }

        public int FactoryCode { get { return 0; } }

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
            // The domain spans 2^53 - 2 steps, as an ArcObjects high-precision spatial reference does.
            xyUnits = 9007199254740990.0 / Math.Max(m_xMax - m_xMin, m_yMax - m_yMin);
        }

        public bool HasXYPrecision()
        {
            return m_hasXYPrecision;
        }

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

        public bool IsEqual(IClone other)
        {
            return other is IUnknownCoordinateSystem;
        }

        public void ExportToESRISpatialReference(out string buffer, out int bytes)
        {
            buffer = "UNKNOWNCOORDINATESYSTEM";
            bytes = buffer.Length;
        }

        public void ExportToESRISpatialReference2(out string buffer, out int bytes)
        {
            ExportToESRISpatialReference(out buffer, out bytes);
        }
    }
}
