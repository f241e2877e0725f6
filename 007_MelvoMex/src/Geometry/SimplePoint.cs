/*
 * Mutable X/Y coordinate pair used by the geometry types; the parameterless constructor leaves
 * both coordinates at zero.
 */
namespace MelvoMex.Geometry
{
    public class SimplePoint
    {
        public SimplePoint()
        {
        }

        public SimplePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}
