/*
 * Builds a RasterMask for a polygon over a raster grid, weighting each cell by the share of its
 * area the polygon covers. CreateMask projects the polygon into the raster's spatial reference and
 * scans only the columns and rows under its envelope. For each cell it first runs cheap
 * SimplePolygon tests: cells wholly inside a polygon without holes get weight 1, and cells near
 * the boundary or inside a polygon with holes are settled with ArcObjects relational and
 * topological operators. All other cells are skipped. One CellPolygon is reused for every cell.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Raster.Cumulative;
using FenteLio;
using MelvoMex.Geometry;
using MelvoMex.Utils;

namespace Beldaza.Core.Raster.Average
{
    internal class RasterMaskConstructor
    {

        /// <summary>
        /// Set by CreateMask and read by UpdateCellPolygon, so UpdateCellPolygon is only meaningful
        /// during a CreateMask call.
        /// </summary>
        private CellConstructionParameters m_cellConstructionParameters;

        public RasterMask CreateMask(IPolygon shape, IRaster raster)
        {
            RasterMask mask = new RasterMask();
            IBeldazaRasterProperties rasterProperties = new BeldazaRasterProperties();
            rasterProperties.FromRaster(raster);

            m_cellConstructionParameters = new CellConstructionParameters();
            m_cellConstructionParameters.Read(rasterProperties);
            // Projecting into the raster's spatial reference makes polygon coordinates comparable
            // with cell rectangles built from the extent.
            shape = GeometryUtils.CopyAndProject(shape, m_cellConstructionParameters.SpatialReference);
            IEnvelope shapeEnvelope = shape.Envelope;
            double offsetXmin = shapeEnvelope.XMin - rasterProperties.Extent.XMin;
            double offsetXmax = shapeEnvelope.XMax - rasterProperties.Extent.XMin;
            // Example: extent XMin 0, cell size 10, envelope X 25–48: floor(2.5)=2 and
            // ceil(4.8)=5, so columns 2, 3 and 4 are scanned (xMax is exclusive). Both ends are
            // clamped to the raster width.
            int xMin = Math.Max(0, (int)Math.Floor(offsetXmin / rasterProperties.CellSizeX));
            int xMax = Math.Min(rasterProperties.WidthInPixels, (int)Math.Ceiling(offsetXmax / rasterProperties.CellSizeX));

            // Rows count down from the top, so the envelope's YMax gives the first row and its
            // YMin the last.
            double offsetYmin = rasterProperties.Extent.YMax - shapeEnvelope.YMax;
            double offsetYmax = rasterProperties.Extent.YMax - shapeEnvelope.YMin;
            int yMin = Math.Max(0, (int)Math.Floor(offsetYmin / rasterProperties.CellSizeY));
            int yMax = Math.Min(rasterProperties.HeightInPixels, (int)Math.Ceiling(offsetYmax / rasterProperties.CellSizeY));

            var catchmentPolygon= new SimplePolygon();

            catchmentPolygon.FromEsriPolygon((IPolygon4)shape, m_cellConstructionParameters.SizeX/2d);

            CellPolygon cellPolygon = new CellPolygon{SpatialReference = m_cellConstructionParameters.SpatialReference};

            for (int x = xMin; x < xMax; x++)
            {
                for (int y = yMin; y < yMax; y++)
                {
                    UpdateCellPolygon(cellPolygon, x, y);

                    bool containsRing = catchmentPolygon.ContainsRing(cellPolygon.Ring);
                    // Weight 1 is given without the exact test only when there are no holes,
                    // because a cell inside the outer ring could still lie in an interior ring.
                    if (containsRing && !catchmentPolygon.HasInteriorRings)
                    {
                        mask.Add(new RasterWeightedCell{X = x, Y = y, Weight = 1});
                    }
                    else if (containsRing || catchmentPolygon.IntersectsRingBoundary(cellPolygon.Ring))
                    {
                        // The exact test is applied to a rectangle polygon of the current cell.
                        IPolygon esriPolygon = cellPolygon.ToEsriPolygon();
                        if (!((IRelationalOperator)shape).Disjoint(esriPolygon))
                        {
                            if (((IRelationalOperator)shape).Contains(esriPolygon))
                            {//Catchment contains cell, cell weight==1
                                mask.Add(new RasterWeightedCell { X = x, Y = y, Weight = 1 });
                            }
                            else
                            {
                                // Here the whole catchment lies inside this one cell, so the cell
                                // gets full weight. The break leaves the row loop for this column,
                                // and the outer loop goes on to the next column.
                                if (((IRelationalOperator)shape).Within(esriPolygon))
                                {
                                    mask.Add(new RasterWeightedCell{X = x, Y = y, Weight = 1});
                                    break;
                                }
                                else
                                {
                                    IPolygon intersect =
                                        ((ITopologicalOperator)shape).Intersect(esriPolygon,
                                                                                esriGeometryDimension.
                                                                                    esriGeometry2Dimension) as IPolygon;
                                    // Null, empty or zero-area intersections add no cell, so no
                                    // zero-weight cells appear.
                                    if (!GeometryUtils.IsNullOrEmpty(intersect) &&
                                        !GeometryUtils.IsEmptyArea(intersect))
                                    {
                                        // Example: intersection area 25 over cell area 100 gives
                                        // weight 0.25. The intersection is no larger than the
                                        // cell, so the weight stays at most 1.
                                        double weight = ((IArea)intersect).Area / ((IArea)esriPolygon).Area;
                                        mask.Add(new RasterWeightedCell { X = x, Y = y, Weight = weight });
                                    }
                                }
                            }
                        }
                    }
                    //Otherwise skip cell.
                }
            }

            return mask;
        }

        /// <summary>
        /// Holds the current cell rectangle both as a SimpleRing for the cheap tests and as a
        /// lazily created ArcObjects polygon, and both are overwritten for each cell.
        /// </summary>
        private class CellPolygon
        {
            private IEnvelope m_envelope;
            private IPolygon m_esriPolygon;

            public CellPolygon()
            {
                Ring = new SimpleRing();
            }

            public void SetCoordinates(double xMin, double yMin, double xMax, double yMax)
            {
                Ring.AsEnvelope(xMin, yMin, xMax, yMax);
            }

            public SimpleRing Ring { get; private set; }
            public ISpatialReference SpatialReference { get; set; }

            public IPolygon ToEsriPolygon()
            {
                // The first call creates the envelope and polygon. Later calls reshape the same
                // objects, so the returned polygon changes on the next call and must not be kept.
                if (m_envelope == null)
                {
                    m_envelope = Ring.Extent.ToEsriEnvelope(SpatialReference);
                    m_esriPolygon = new PolygonClass();
                }
                else
                {
                    m_envelope.XMax = Ring.Extent.Max.X;
                    m_envelope.YMax = Ring.Extent.Max.Y;
                    m_envelope.XMin = Ring.Extent.Min.X;
                    m_envelope.YMin = Ring.Extent.Min.Y;
                }
                ((ISegmentCollection)m_esriPolygon).SetRectangle(m_envelope);
                return m_esriPolygon;
            }
        }

        private void UpdateCellPolygon(CellPolygon cellPolygon, int x, int y)
        {
            // Example: YMax 500, SizeY 10, row 3 gives top 470 and bottom 460; XMin 100, SizeX 10,
            // column 2 gives X 120–130.
            double yMax = m_cellConstructionParameters.YMax - m_cellConstructionParameters.SizeY*y;
            double xMin = m_cellConstructionParameters.XMin + m_cellConstructionParameters.SizeX*x;
            cellPolygon.SetCoordinates(xMin, yMax - m_cellConstructionParameters.SizeY, xMin + m_cellConstructionParameters.SizeX, yMax);
        }

        /// <summary>
        /// Copies the cell sizes, the top-left corner and the spatial reference from the raster
        /// properties for UpdateCellPolygon.
        /// </summary>
        private class CellConstructionParameters
        {
            public double SizeX { get; private set; }
            public double SizeY { get; private set; }
            public double XMin { get; private set; }
            public double YMax { get; private set; }
            public ISpatialReference SpatialReference { get; private set; }
            public void Read(IBeldazaRasterProperties rasterProperties)
            {
                SizeX = rasterProperties.CellSizeX;
                SizeY = rasterProperties.CellSizeY;
                IEnvelope rasterExtent = rasterProperties.Extent;
                XMin = rasterExtent.XMin;
                YMax = rasterExtent.YMax;
                SpatialReference = rasterExtent.SpatialReference;
            }
        }
    }

    /// <summary>
    /// One mask entry. Weight is 1 for full cells or the covered area share for partial ones.
    /// </summary>
    internal class RasterWeightedCell
    {
        public int X { get; set; }
        public int Y { get; set; }
        public double Weight { get; set; }
    }
}
