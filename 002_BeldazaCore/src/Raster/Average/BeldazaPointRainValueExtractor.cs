/*
 * Samples the raster value of the cell under each point sensor. Calculate checks its inputs, loads
 * the raster's extent and cell size into RasterProperties, and places every point in a pending
 * set. The reader then calls AppendRasterValue for each cell, which records the value for pending
 * points inside that cell and removes them from the set. Once none remain, it sets AbortReading so
 * the pass ends early. Points never matched get 0, and each call returns a new result dictionary.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Animation;
using Beldaza.Core.Raster.Cumulative;
using FenteLio;

namespace Beldaza.Core.Raster.Average
{
    /// <summary>
    /// Aggregates raster values at point location.
    /// </summary>
    public class BeldazaPointRainValueExtractor : IBeldazaRasterEdit
    {
        /// <summary>
        /// Replaced on every Calculate, so a dictionary returned earlier is not modified by later
        /// calls.
        /// </summary>
        private IDictionary<IBeldazaPointSensorRoleInDiagram, double> m_calculatedPoints;
        /// <summary>
        /// Points not yet matched to a cell; the set shrinks as cells are read.
        /// </summary>
        private HashSet<IBeldazaPointSensorRoleInDiagram> m_uncalculatedPoints;
        /// <summary>
        /// Collects matches for the current cell, because removing items from m_uncalculatedPoints
        /// while enumerating it would throw.
        /// </summary>
        private HashSet<IBeldazaPointSensorRoleInDiagram> m_currentlyProcessedPoints;
        
        public BeldazaPointRainValueExtractor()
        {
            RasterReader = new BeldazaRasterReader();
            RasterProperties = new BeldazaRasterProperties();
        }

        public IBeldazaRasterProperties RasterProperties { get; protected set; }

        public IBeldazaRasterReader RasterReader { get; set; }
        public IList<IBeldazaPointSensorRoleInDiagram> PointsOfInterest { get; set; }
        public IDictionary<IBeldazaPointSensorRoleInDiagram, double> Calculate(IRaster raster)
        {
            if (raster == null)
            {
                throw new ArgumentNullException("raster");
            }
            if (PointsOfInterest == null)
            {
                throw new InvalidOperationException("PointsOfInterest are not specified");
            }
            if (RasterReader == null)
            {
                throw new InvalidOperationException("RasterReader is not specified");
            }

            m_calculatedPoints =
                new Dictionary<IBeldazaPointSensorRoleInDiagram, double>();

            // An empty point list returns an empty dictionary without reading the raster.
            if (PointsOfInterest.Count == 0)
            {
                return m_calculatedPoints;
            }
            // This must run before reading, because IsPointWithinCell uses the extent and cell
            // sizes.
            RasterProperties.FromRaster(raster);
            m_uncalculatedPoints = new HashSet<IBeldazaPointSensorRoleInDiagram>(PointsOfInterest);
            m_currentlyProcessedPoints = new HashSet<IBeldazaPointSensorRoleInDiagram>();

            RasterReader.Target = this;
            RasterReader.ReadRaster(raster, BeldazaAnimationTimer.Default.Now);

            //Set rest of the points to zero:
            SetLeftPointValuesToZero();
            return m_calculatedPoints;
        }

        public void AppendRasterValue(int x, int y, double value, DateTime rasterTime)
        {
            foreach (IBeldazaPointSensorRoleInDiagram point in m_uncalculatedPoints)
            {
                // Bounds are inclusive on both sides, so a point on a shared cell edge takes the
                // first cell read. Removing it afterwards keeps a later neighbour from overwriting
                // that value.
                if (IsPointWithinCell(point.Shape, x, y))
                {
                    m_calculatedPoints[point] = value;
                    m_currentlyProcessedPoints.Add(point);
                }
            }
            if (m_currentlyProcessedPoints.Count > 0)
            {
                m_uncalculatedPoints.RemoveWhere(p => m_currentlyProcessedPoints.Contains(p));
                m_currentlyProcessedPoints.Clear();
                
            }

            if (m_uncalculatedPoints.Count == 0)//All calculated
            {
                // Tells the reader that no further cells are needed once every point has a value.
                RasterReader.AbortReading = true;
            }
        }

        private bool IsPointWithinCell(IPoint point, int x, int y)
        {
            // Column x is counted from the left and row y downward from the top. Local yMax is
            // actually the cell's bottom edge. Example: XMin 100, YMax 500, cell size 10: cell
            // (2,3) spans X 120–130 and Y 460–470.
            double xMin = RasterProperties.Extent.XMin + x*RasterProperties.CellSizeX;
            double yMax = RasterProperties.Extent.YMax - (y + 1)*RasterProperties.CellSizeY;
            return point.X >= xMin && point.X <= xMin + RasterProperties.CellSizeX &&
                   point.Y >= yMax && point.Y <= yMax + RasterProperties.CellSizeY;
        }

        /// <summary>
        /// Points outside the raster end up as 0 here, the same value as a cell with no rain.
        /// </summary>
        private void SetLeftPointValuesToZero()
        {
            foreach (IBeldazaPointSensorRoleInDiagram point in m_uncalculatedPoints)
            {
                m_calculatedPoints[point] = 0;
            }
            m_uncalculatedPoints.Clear();
        }
    }
}
