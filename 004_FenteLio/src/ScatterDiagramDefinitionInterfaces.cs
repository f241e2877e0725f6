using FenteLio.MelvoMex;

namespace FenteLio
{
    /// <summary>
    /// Definition of a diagram that plots one measured quantity against another.
    /// </summary>
    public interface IScatterDiagramDefinition : IBeldazaDiagramDefinition
    {
    }

    /// <summary>
    /// The two disdrometer sensors whose intensity and reflectivity are plotted against each
    /// other.
    /// </summary>
    public interface IScatterDisdrometerDiagramDefinitionLight
    {
        string IntensitySensorId { get; set; }
        string ReflectivitySensorId { get; set; }
    }

    public interface IScatterDisdrometerDiagramDefinition : IScatterDiagramDefinition, IScatterDisdrometerDiagramDefinitionLight
    {
    }

    /// <summary>
    /// Ground sensors and catchments plotted against the raster values at the raster sensors.
    /// </summary>
    public interface IScatterGroundVsRasterDiagramDefinitionLight
    {
        ISmartList<string> CatchmentIds { get; }
        ISmartList<string> GroundPointSensorIds { get; }
        ISmartList<string> RasterPointSensorIds { get; }
    }

    public interface IScatterGroundVsRasterDiagramDefinition : IScatterDiagramDefinition, IScatterGroundVsRasterDiagramDefinitionLight
    {
    }

    /// <summary>
    /// One catchment or point sensor of a scatter diagram.
    /// </summary>
    public interface IScatterDiagramDefinitionComponent : IBeldazaDiagramDefinitionComponent
    {
        string SensorId { get; set; }
        BeldazaDiagramValueSource ValueSource { get; set; }
    }

    public interface IScatterDiagramDefinitionComponentDataset : ISmartDependentSpecificObjectDataset<IScatterDiagramDefinitionComponent>, IBeldazaDiagramDefinitionComponentDataset
    {
    }

    /// <summary>
    /// A diagram that plots disdrometer intensity against reflectivity.
    /// </summary>
    public interface IBeldazaScatterDisdrometerDiagram : IBeldazaDiagram
    {
    }

    /// <summary>
    /// A diagram that plots ground measurements against raster values.
    /// </summary>
    public interface IBeldazaScatterGroundVsRasterDiagram : IBeldazaDiagram
    {
    }
}
