namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Kinds of map layers to enumerate; each but All stands for the ArcObjects layer interface of
    /// the same name.
    /// </summary>
    public enum ArcMapLayerType
    {
        All,
        Layer,
        DataLayer,
        FeatureLayer,
        GeoFeatureLayer,
        GraphicsLayer,
        GroupLayer,
        GdbRasterCatalogLayer
    }
}
