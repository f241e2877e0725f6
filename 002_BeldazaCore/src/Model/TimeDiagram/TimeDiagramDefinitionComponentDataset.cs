/*
 * Stores and restores a time diagram definition's catchment and point sensor ids as rows of the
 * TimeDiagramComponents element, linked to the diagram through the DiagramId column.
 * AddDiagramComponents writes one row per id, catchments first, and tags each row with its Source
 * value. ReadDiagramComponents clears both id lists, prepares the editable rows for the
 * definition, skips deleted rows and rebuilds the lists. It keeps only point sensors that the
 * given sensor dataset knows and whose measurement type is accepted.
 */
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;

namespace Beldaza.Core.Model.TimeDiagram
{
  internal class TimeDiagramDefinitionComponentDataset :
    SimpleDependentSpecificObjectDataset<ITimeDiagramDefinitionComponent, ITimeDiagramDefinition>,
    ITimeDiagramDefinitionComponentDataset
  {
    #region Construction
    public TimeDiagramDefinitionComponentDataset(IDatabaseStructure structure) : base(structure)
    {
    }
    #endregion

    #region Overrides of SmartParameterBufferCollectionBasedDataset<ITimeDiagramDefinitionComponent>
    protected override ITimeDiagramDefinitionComponent CreateNewItem(ISmartRow newItemRow)
    {
      return new TimeDiagramDefinitionComponent(newItemRow);
    }
    #endregion

    #region Overrides of SimpleElementDataset<IDiagramDefinitionComponent>
    /// <summary>
    /// Rows belong to a diagram through the DiagramId column; RenameParentId repoints an item by
    /// rewriting that column.
    /// </summary>
    protected override string ElementName
    {
      get { return "TimeDiagramComponents"; }
    }
    protected override string ParentIdFieldName
    {
      get { return "DiagramId"; }
    }
    protected override string GetParentId(ITimeDiagramDefinitionComponent item)
    {
      return item.DiagramId;
    }
    protected override void RenameParentId(ITimeDiagramDefinitionComponent item, string newId)
    {
      item.DiagramId = newId;
    }
    #endregion

    #region Interface ITimeDiagramDefinitionComponentDataset Members
    /// <summary>
    /// Accepts any ITimeDiagramDefinition; the public Add and Read methods cast without checking,
    /// so a definition of another type throws InvalidCastException there.
    /// </summary>
    public bool IsSupported(IBeldazaDiagramDefinition diagramDefinition)
    {
      return diagramDefinition is ITimeDiagramDefinition;
    }
    public void AddDiagramComponents(IBeldazaDiagramDefinition diagramDefinition)
    {
      AddDiagramComponents((ITimeDiagramDefinition)diagramDefinition);
    }
    /// <summary>
    /// Catchment rows are written before point sensor rows, and a duplicate id in either list
    /// yields a duplicate row.
    /// </summary>
    private void AddDiagramComponents(ITimeDiagramDefinition diagramDefinition)
    {
      foreach (var catchmentId in diagramDefinition.CatchmentIds)
        AddCatchmentSensorComponent(diagramDefinition, catchmentId);

      foreach (var sensorId in diagramDefinition.PointSensorIds)
        AddPointSensorComponent(diagramDefinition, sensorId);
    }
    /// <summary>
    /// Same row layout as the catchment rows except that Source is PointSensor.
    /// </summary>
    private void AddPointSensorComponent(ITimeDiagramDefinition diagramDefinition, string sensorId)
    {
      var component = CreateNewItem();
      component.DiagramId = diagramDefinition.ID;
      component.SensorId = sensorId;
      component.ValueSource = BeldazaDiagramValueSource.PointSensor;
      Items.Add(component);
    }
    /// <summary>
    /// The catchment id goes into the SensorId column; ValueSource Catchment is what
    /// marks the row as a catchment.
    /// </summary>
    private void AddCatchmentSensorComponent(ITimeDiagramDefinition diagramDefinition, string sensorId)
    {
      var component = CreateNewItem();
      component.DiagramId = diagramDefinition.ID;
      component.SensorId = sensorId;
      component.ValueSource = BeldazaDiagramValueSource.Catchment;
      Items.Add(component);
    }
    public void ReadDiagramComponents(IBeldazaDiagramDefinition diagramDefinition, IBeldazaPointSensorDataset sensorDataset)
    {
      ReadDiagramComponents((ITimeDiagramDefinition)diagramDefinition, sensorDataset);
    }
    private void ReadDiagramComponents(ITimeDiagramDefinition diagramDefinition, IBeldazaPointSensorDataset sensorDataset)
    {
      // Clearing first makes reading replace the lists rather than append to their earlier
      // contents.
      diagramDefinition.CatchmentIds.Clear();
      diagramDefinition.PointSensorIds.Clear();

      InitializeEditableItemsForParent(diagramDefinition);
      
      foreach (var component in EditableItems.Where(
        i => i.Row.RowStatus != SmartRowStatus.Deleted))
      {
        // Catchment rows are taken with no lookup, and every other Source value is treated as a
        // point sensor.
        if (component.ValueSource == BeldazaDiagramValueSource.Catchment)
          diagramDefinition.CatchmentIds.Add(component.SensorId);
        else
        {
          var sensor = sensorDataset.Items.GetById(component.SensorId);
          // A point sensor is kept only if it is found and measures rainfall, interval, intensity
          // or reflectivity; an id missing from the sensor dataset, or a found sensor of any other
          // measurement type, is dropped with no error.
          if (sensor == null ||
            (sensor.MeasurementType != BeldazaGroundMeasurementType.Rainfall &&
             sensor.MeasurementType != BeldazaGroundMeasurementType.Interval &&
             sensor.MeasurementType != BeldazaGroundMeasurementType.Intensity &&
              sensor.MeasurementType != BeldazaGroundMeasurementType.Reflectivity))
            continue;

          diagramDefinition.PointSensorIds.Add(component.SensorId);
        }
      }
    }
    #endregion
  }

}
