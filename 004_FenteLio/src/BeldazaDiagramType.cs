namespace FenteLio
{
    /// <summary>
    /// Kind of a diagram, stored as an integer in the Type field of the diagrams.
    /// </summary>
    public enum BeldazaDiagramType
    {
        TimeDiagram = 0,
        ScatterDisdrometer = 1,
        ScatterGroundVsRaster = 2
    }
}
