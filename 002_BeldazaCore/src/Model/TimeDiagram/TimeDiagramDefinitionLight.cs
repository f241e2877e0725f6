/*
 * A lightweight time diagram definition whose constructor creates empty catchment and point sensor
 * id lists and sets the diagram type to TimeDiagram.
 */
using Beldaza.Core.Model.DiagramDefinition;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;

namespace Beldaza.Core.Model.TimeDiagram
{
  public class TimeDiagramDefinitionLight : BeldazaDiagramDefinitionLight, ITimeDiagramDefinitionLight
  {
    #region Construction
    public TimeDiagramDefinitionLight()
    {
      CatchmentIds = new SimpleSmartBindingList<string>();
      PointSensorIds = new SimpleSmartBindingList<string>();
      Type = BeldazaDiagramType.TimeDiagram;
    }
    #endregion

    #region Implementation of ITimeDiagramDefinitionLight
    /// <summary>
    /// Callers can fill and clear these lists but cannot replace them, since the setters are
    /// private.
    /// </summary>
    public ISmartList<string> CatchmentIds { get; private set; }

    public ISmartList<string> PointSensorIds { get; private set; }
    #endregion

  }
}
