namespace FenteLio
{
    /// <summary>
    /// Whether a diagram value, or a diagram component, belongs to a catchment or to a point
    /// sensor; stored as an integer in the Source field of the diagram values and components.
    /// </summary>
    public enum BeldazaDiagramValueSource
    {
        Catchment = 0,
        PointSensor = 1
    }
}
