/*
 * Declares a diagram component tied to its diagram by DiagramId. A component dataset checks
 * whether it supports a definition, adds components to it, and reads them back with the help of a
 * point sensor dataset.
 */
using ESRI.ArcGIS.Carto;
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaDiagramDefinitionComponent : ISmartParameterBuffer, ISmartRowProvider
    {
        string DiagramId { get; set; }
    }

    public interface IBeldazaDiagramDefinitionComponentDataset
    {
        bool IsSupported(IBeldazaDiagramDefinition diagramDefinition);
        void AddDiagramComponents(IBeldazaDiagramDefinition diagramDefinition);
        void ReadDiagramComponents(IBeldazaDiagramDefinition diagramDefinition, IBeldazaPointSensorDataset sensorDataset);
    }
}
