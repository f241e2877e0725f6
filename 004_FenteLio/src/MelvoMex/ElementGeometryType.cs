namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Geometry of an element (the ShapeType attribute of the structure description); Unknown is a
    /// plain table without geometry.
    /// </summary>
    public enum ElementGeometryType
    {
        Unknown,
        Point,
        Polyline,
        Polygon,
        MultiPoint
    }
}
