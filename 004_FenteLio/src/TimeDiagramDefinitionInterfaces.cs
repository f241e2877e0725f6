using FenteLio.MelvoMex;

namespace FenteLio
{
    /// <summary>
    /// The catchments and point sensors whose values a time diagram shows.
    /// </summary>
    public interface ITimeDiagramDefinitionLight
    {
        ISmartList<string> CatchmentIds { get; }
        ISmartList<string> PointSensorIds { get; }
    }

    public interface ITimeDiagramDefinition : IBeldazaDiagramDefinition, ITimeDiagramDefinitionLight
    {
    }

    /// <summary>
    /// One catchment or point sensor of a time diagram.
    /// </summary>
    public interface ITimeDiagramDefinitionComponent : IBeldazaDiagramDefinitionComponent
    {
        string SensorId { get; set; }
        BeldazaDiagramValueSource ValueSource { get; set; }
    }

    public interface ITimeDiagramDefinitionComponentDataset : ISmartDependentSpecificObjectDataset<ITimeDiagramDefinitionComponent>, IBeldazaDiagramDefinitionComponentDataset
    {
    }

    /// <summary>
    /// A diagram that shows values over time.
    /// </summary>
    public interface IBeldazaTimeDiagram : IBeldazaDiagram
    {
    }
}
