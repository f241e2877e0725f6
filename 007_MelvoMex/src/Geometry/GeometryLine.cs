/*
 * Models a 2D segment between two points and answers questions about it: whether it separates two
 * points, where it meets another segment, and how far a point lies from it. Initialize stores the
 * endpoints and caches the length and the inverse slope (dx/dy). GetX, GetY and GetIntersection
 * read those cached values, so every query works on whatever the last Initialize call set.
 * Horizontal segments get an infinite coefficient and vertical ones a zero coefficient, and
 * GetIntersection sends those cases to their own branches. LineIntersectionTester combines two
 * SeparatesTwoPoints checks into a segment crossing test, reusing two GeometryLine instances
 * across calls.
 */
using System;

using ESRI.ArcGIS.Geometry;

namespace MelvoMex.Geometry
{
    public sealed class GeometryLine
    {
        // lines coordinates
        private double m_x1;
        private double m_y1;
        private double m_x2;
        private double m_y2;

        // line length
        private double m_length;

        // line equation coefficients
        private double m_coefficient; // (X2 - X1) / (Y2 - Y1)

    #region construction

        /// <summary>
        /// Leaves every field at zero, including the coefficient, so Initialize must run before any
        /// query gives a meaningful answer.
        /// </summary>
        public GeometryLine()
        {
        }

        public GeometryLine(double x1, double y1, double x2, double y2)
        {
            Initialize(x1, y1, x2, y2);
        }

        public GeometryLine(SimplePoint point1, SimplePoint point2)
        {
            Initialize(point1, point2);
        }

        public void Initialize(SimplePoint point1, SimplePoint point2)
        {
            Initialize(point1.X, point1.Y, point2.X, point2.Y);
        }

        /// <summary>
        /// Can be called repeatedly so one instance can be reused for different segments; length
        /// and coefficient are recomputed from the new endpoints each time.
        /// </summary>
        public void Initialize(double x1, double y1, double x2, double y2)
        {
            // set line coordinates
            m_x1 = x1;
            m_y1 = y1;
            m_x2 = x2;
            m_y2 = y2;

            // calculate line length
            m_length = Distance(m_x1, m_y1, m_x2, m_y2);

            // calculate line equation variables
            m_coefficient = CalculateLineCoefficient(x1, y1, x2, y2);
        }

        public double StartX
        {
            get { return m_x1; }
        }

        public double EndX
        {
            get { return m_x2; }
        }

        public double StartY
        {
            get { return m_y1; }
        }

        public double EndY
        {
            get { return m_y2; }
        }

        /// <summary>
        /// Returns dx/dy, the reverse of the usual gradient: (0,0)-(4,2) gives 2 and vertical
        /// (1,0)-(1,5) gives 0. Any segment with equal Y values, including a single point, gives
        /// PositiveInfinity.
        /// </summary>
        private double CalculateLineCoefficient(double x1, double y1, double x2, double y2)
        {
            if (y1 == y2)
            {
                // horizontal line has 0 gradient, 
                // so return PositiveInfinity as gradient reverse value
                return double.PositiveInfinity;
            }

            return (x2 - x1) / (y2 - y1);
        }

    #endregion

    #region calculations

        public bool SeparatesTwoPoints(SimplePoint point1, SimplePoint point2)
        {
            return SeparatesTwoPoints(point1.X, point1.Y, point2.X, point2.Y);
        }

        /// <summary>
        /// Compares the sides of this line's infinite extension on which the two points lie; a zero
        /// result means a point lies on the line and counts as separated.
        /// </summary>
        public bool SeparatesTwoPoints(double px1, double py1, double px2, double py2)
        {
            if (m_x1 != m_x2)
            {
                // nonvertical line:

                double k = (m_y2 - m_y1) / (m_x2 - m_x1);
                // Line's Y at px minus py: for line (0,0)-(2,2), point (1,0) gives 1 and point
                // (0,1) gives -1, so those two points are separated.
                double d1 = k * (px1 - m_x1) + m_y1 - py1;
                double d2 = k * (px2 - m_x1) + m_y1 - py2;

                return (d1 >= 0 && d2 <= 0) || (d1 <= 0 && d2 >= 0);
            }
            else if (m_y1 != m_y2)
            {
                // vertical line:

                double k = (m_x2 - m_x1) / (m_y2 - m_y1);
                // Here m_x1 equals m_x2, so k is 0 and each d reduces to m_x1 minus the point's X,
                // which tells whether the point is left or right of the line.
                double d1 = k * (py1 - m_y1) + m_x1 - px1;
                double d2 = k * (py2 - m_y1) + m_x1 - px2;

                return (d1 >= 0 && d2 <= 0) || (d1 <= 0 && d2 >= 0);
            }

            // line is degenerated to a point:
            return false;
        }

        /// <summary>
        /// Uses x = x1 + coefficient * (y - y1); a horizontal line does not determine X from Y, so
        /// its start X is returned.
        /// </summary>
        public double GetX(double yValue)
        {
            if (double.IsInfinity(m_coefficient))
            {
                return m_x1;
            }

            return m_x1 + m_coefficient * (yValue - m_y1);
        }

        /// <summary>
        /// Both vertical (zero) and horizontal (infinite) coefficients return the start Y, because
        /// the general formula would divide by zero or by infinity.
        /// </summary>
        public double GetY(double xValue)
        {
            if (double.IsInfinity(m_coefficient) || m_coefficient == 0)
            {
                return m_y1;
            }

            return m_y1 + (xValue - m_x1) / m_coefficient;
        }

        public double Coefficient
        {
            get { return m_coefficient; }
        }

        /// <summary>
        /// Both outputs stay double.MaxValue when there is no intersection, including for parallel
        /// or collinear segments whose coefficients are equal.
        /// </summary>
        public void GetIntersection(GeometryLine line, out double x0, out double y0)
        {
            x0 = double.MaxValue;
            y0 = double.MaxValue;

            if (m_coefficient == line.Coefficient)
            {
                return;
            }

            // one of lines is vertical or horizontal:

            if (m_coefficient == 0)
            {
                // This segment is vertical, so the crossing X is fixed at StartX and only the
                // other segment's Y there needs computing.
                var y = line.GetY(StartX);

                if (IsBetween(StartX, line.StartX, line.EndX) &&
                    IsBetween(y, StartY, EndY))
                {
                    x0 = StartX;
                    y0 = y;
                }

                return;
            }

            if (double.IsInfinity(m_coefficient))
            {
                // This segment is horizontal, so the crossing Y is fixed at StartY.
                var x = line.GetX(StartY);

                if (IsBetween(StartY, line.StartY, line.EndY) &&
                    IsBetween(x, StartX, EndX))
                {
                    x0 = x;
                    y0 = StartY;
                }

                return;
            }

            if (double.IsInfinity(line.Coefficient))
            {
                // The other segment is horizontal, so its StartY gives the crossing Y and this
                // segment's GetX gives X.
                var x = GetX(line.StartY);

                if (IsBetween(line.StartY, StartY, EndY) &&
                    IsBetween(x, line.StartX, line.EndX))
                {
                    x0 = x;
                    y0 = line.StartY;
                }

                return;
            }

            // general case:

            // intersection point coordinates
            var yVal = (1 / (line.Coefficient - Coefficient)) *
                       (StartX - line.StartX + line.StartY * line.Coefficient - StartY * Coefficient);

            // With this segment (0,0)-(2,2), coefficient 1, and the other (0,2)-(2,0), coefficient
            // -1, the formula above gives y = (1/-2)*(0-0-2-0) = 1 and GetX(1) = 1. The other
            // segment being vertical (coefficient 0) also lands here, and the formula still holds
            // for it.
            var xVal = GetX(yVal);

            // if intersection point belongs to both lines
            if (IsBetween(xVal, line.StartX, line.EndX) &&
                IsBetween(yVal, line.StartY, line.EndY) &&
                IsBetween(xVal, StartX, EndX) &&
                IsBetween(yVal, StartY, EndY))
            {
                x0 = xVal;
                y0 = yVal;
            }
        }

        /// <summary>
        /// Inclusive test that accepts the bounds in either order, since endpoints are not sorted.
        /// </summary>
        private bool IsBetween(double value, double start, double end)
        {
            return value >= start && value <= end || value <= start && value >= end;
        }

        public double Length
        {
            get { return m_length; }
        }

        /// <summary>
        /// Returns the distance to the foot of the perpendicular, or -1 with both outputs at -1
        /// when the foot falls outside the segment. For example, segment (0,0)-(4,0) and point
        /// (1,3) give foot (1,0) and distance 3.
        /// </summary>
        public double GetNormalParametersIfAny(double px, double py, out double normalX, out double normalY)
        {
            double r = CalculateParametrizedEquationRatio(px, py);

            normalX = normalY = -1; // lie outside line

            if (r >= 0 && r <= 1)
            {
                normalX = m_x1 + r * (m_x2 - m_x1);
                normalY = m_y1 + r * (m_y2 - m_y1);

                return Distance(px, py, normalX, normalY);
            }

            return -1; // lies outside line
        }

        /// <summary>
        /// Inclusive, with endpoints in either order.
        /// </summary>
        public bool IsIntersectingYLine(double y)
        {
            return y >= m_y1 && y <= m_y2 || y <= m_y1 && y >= m_y2;
        }

        /// <summary>
        /// Projection parameter r picks the nearest part: the interior for 0..1, the start point
        /// below 0, the end point above 1.
        /// </summary>
        public double GetDistanceFromPoint(double px, double py)
        {
            double r = CalculateParametrizedEquationRatio(px, py);

            if (r >= 0 && r <= 1)
            {
                // distance from line
                double nx = m_x1 + r * (m_x2 - m_x1);
                double ny = m_y1 + r * (m_y2 - m_y1);

                return Distance(px, py, nx, ny);
            }

            if (r < 0)
            {
                // distance from start point of the line
                return Distance(px, py, m_x1, m_y1);
            }

            if (r > 1)
            {
                // distance from end point of the line
                return Distance(px, py, m_x2, m_y2);
            }

            // Reached only when r is NaN, for example on a zero-length segment where the ratio is
            // 0/0.
            return double.MaxValue;
        }

        /// <summary>
        /// Projects the point onto the segment's direction, scaled so that 0 is the start and 1 the
        /// end; (1,3) against (0,0)-(4,0) gives (4+0)/16 = 0.25.
        /// </summary>
        public double CalculateParametrizedEquationRatio(double px, double py)
        {
            return ((px - m_x1) * (m_x2 - m_x1) +
                    (py - m_y1) * (m_y2 - m_y1)) / (m_length * m_length);
        }

        public static double Distance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

    #endregion
    }

    /// <summary>
    /// Reuses the two line fields on every call instead of allocating new GeometryLine objects.
    /// </summary>
    internal class LineIntersectionTester
    {
        private readonly GeometryLine m_line1;
        private readonly GeometryLine m_line2;

        public LineIntersectionTester()
        {
            m_line1 = new GeometryLine();
            m_line2 = new GeometryLine();
        }

        /// <summary>
        /// Segments cross when each one's line separates the other's endpoints; touching endpoints
        /// count as crossing.
        /// </summary>
        public bool AreLinesIntersecting(
            SimplePoint start1, SimplePoint end1,
            SimplePoint start2, SimplePoint end2)
        {
            m_line1.Initialize(start1, end1);

            if (m_line1.SeparatesTwoPoints(start2, end2))
            {
                // The second line is initialized only after the first test passes, so a failing
                // first test costs a single Initialize.
                m_line2.Initialize(start2, end2);

                if (m_line2.SeparatesTwoPoints(start1, end1))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
