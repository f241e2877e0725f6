/*
 * A lightweight scatter disdrometer definition that holds one reflectivity sensor id and one
 * intensity sensor id; its constructor fixes the diagram type to ScatterDisdrometer.
 */
using Beldaza.Core.Model.DiagramDefinition;
using FenteLio;

namespace Beldaza.Core.Model.ScatterDiagram
{
  public class ScatterDisdrometerDiagramDefinitionLight : BeldazaDiagramDefinitionLight, IScatterDisdrometerDiagramDefinitionLight
  {
    #region Construction
    public ScatterDisdrometerDiagramDefinitionLight()
    {
      Type = BeldazaDiagramType.ScatterDisdrometer;
    }
    #endregion
    #region Implementation of IScatterDisdrometerDiagramDefinitionLight
    /// <summary>
    /// Both ids stay null until they are set.
    /// </summary>
    public string ReflectivitySensorId { get; set; }

    public string IntensitySensorId { get; set; }
    #endregion

  }
}
