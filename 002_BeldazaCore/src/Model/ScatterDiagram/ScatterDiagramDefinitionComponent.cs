/*
 * Wraps one row of a scatter diagram's component table and reads and writes its DiagramId,
 * SensorId and Source columns through the row buffer base class.
 */
using System.Diagnostics;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;

namespace Beldaza.Core.Model.ScatterDiagram
{
  internal class ScatterDiagramDefinitionComponent :
    SmartParameterBuffer, IScatterDiagramDefinitionComponent
  {
    #region Construction
    /// <summary>
    /// Built either from an existing smart row or from a raw geodatabase row buffer together with
    /// its database element.
    /// </summary>
    public ScatterDiagramDefinitionComponent(ISmartRow row) : base(row)
    {
    }
    public ScatterDiagramDefinitionComponent(IRowBuffer esriRow, IDatabaseElement element) :
      base(esriRow, element)
    {
    }
    #endregion

    #region Implementation of IScatterDiagramDefinitionComponent
    public string DiagramId
    {
      [DebuggerStepThrough]
      get
      {
        return Row.GetRowValue<string>("DiagramId");
      }
      [DebuggerStepThrough]
      set
      {
        SetRowValue("DiagramId", value);
      }
    }
    public string SensorId
    {
      [DebuggerStepThrough]
      get
      {
        return Row.GetRowValue<string>("SensorId");
      }
      [DebuggerStepThrough]
      set
      {
        SetRowValue("SensorId", value);
      }
    }
    public BeldazaDiagramValueSource ValueSource
    {
      [DebuggerStepThrough]
      get
      {
        // A null Source column reads as Catchment, so a row stored without a source counts as a
        // catchment component.
        var enumValue = Row.GetNullableRowValue<BeldazaDiagramValueSource>("Source");
        return enumValue == null ? BeldazaDiagramValueSource.Catchment : (BeldazaDiagramValueSource)enumValue;
      }
      [DebuggerStepThrough]
      set
      {
        SetRowValue("Source", value);
      }
    }
    #endregion
  }
}
