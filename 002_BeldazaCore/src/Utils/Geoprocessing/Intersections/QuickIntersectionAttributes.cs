namespace Beldaza.Core.Utils.Geoprocessing.Intersections
{
    /// <summary>
    /// Which attributes the intersection carries: all attributes of both classes (the Intersect
    /// tool's ALL) or only their feature ids (ONLY_FID). ContainerClassAttribute, which keeps the
    /// container's attributes with the inner ones, is the same value as All.
    /// </summary>
    public enum QuickIntersectionAttributes
    {
        All,
        OnlyFeatureIDs,
        ContainerClassAttribute = All
    }
}
