namespace Beldaza.Core.Utils.Geoprocessing.Intersections
{
    /// <summary>
    /// Geometry of the intersection: that of the inputs (the Intersect tool's INPUT), lines or
    /// points. KeepInnerClassShape, the inner features cut by the container, is the same value as
    /// Input.
    /// </summary>
    public enum QuickIntersectionOutputGeometry
    {
        Input,
        Line,
        Point,
        KeepInnerClassShape = Input
    }
}
