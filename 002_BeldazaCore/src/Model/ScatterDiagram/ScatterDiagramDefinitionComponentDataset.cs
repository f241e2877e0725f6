/*
 * Stores and restores the sensor and catchment ids of scatter diagram definitions as component
 * rows in the ScatterDiagramComponents element, each row tied to its diagram through the DiagramId
 * column. Each public call picks a private adapter by the definition's interface: one for
 * disdrometer definitions and one for ground-vs-raster definitions. Adding writes one row per id
 * and tags it PointSensor or Catchment in the Source column. Reading clears the definition's id
 * fields, prepares the editable rows for that definition, skips rows marked deleted and rebuilds
 * the ids, looking point sensors up in the given sensor dataset to decide where each one belongs.
 */
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;

namespace Beldaza.Core.Model.ScatterDiagram
{
  internal class ScatterDiagramDefinitionComponentDataset :
    SimpleDependentSpecificObjectDataset<IScatterDiagramDefinitionComponent, IScatterDiagramDefinition>, IScatterDiagramDefinitionComponentDataset
  {
    #region Private fields
    /// <summary>
    /// Tried in array order; the first adapter whose IsSupported accepts a definition handles it,
    /// so a definition matching both would go to the disdrometer adapter.
    /// </summary>
    private readonly ComponentAdapter[] m_adapters;
    #endregion

    #region Construction
    public ScatterDiagramDefinitionComponentDataset(IDatabaseStructure structure) : base(structure)
    {
      // Each adapter gets a back-reference to this dataset so that it can create, add and read
      // component rows through it.
      m_adapters = new ComponentAdapter[]
                     {
                       new DisdrometerComponentAdapter{Dataset = this},
                       new GroundVsRasterComponentAdapter{Dataset = this},
                     };
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Enumerable.First throws InvalidOperationException when no adapter accepts the definition;
    /// IsSupported answers the same question without throwing.
    /// </summary>
    private ComponentAdapter GetAdapter(IBeldazaDiagramDefinition diagramDefinition)
    {
      return m_adapters.First(a => a.IsSupported(diagramDefinition));
    }
    #endregion

    #region Overrides of SmartParameterBufferCollectionBasedDataset<IScatterDiagramDefinitionComponent>
    /// <summary>
    /// Gives each new row the scatter component wrapper, whose ValueSource reads a null Source as
    /// Catchment.
    /// </summary>
    protected override IScatterDiagramDefinitionComponent CreateNewItem(ISmartRow newItemRow)
    {
      return new ScatterDiagramDefinitionComponent(newItemRow);
    }
    #endregion

    #region Overrides of SimpleElementDataset<IDiagramDefinitionComponent>
    protected override string ElementName
    {
      get { return "ScatterDiagramComponents"; }
    }
    /// <summary>
    /// Rows belong to a diagram through the DiagramId column; RenameParentId repoints an item by
    /// rewriting that column.
    /// </summary>
    protected override string ParentIdFieldName
    {
      get { return "DiagramId"; }
    }
    protected override string GetParentId(IScatterDiagramDefinitionComponent item)
    {
      return item.DiagramId;
    }
    protected override void RenameParentId(IScatterDiagramDefinitionComponent item, string newId)
    {
      item.DiagramId = newId;
    }
    #endregion

    #region Implementation of IScatterDiagramDefinitionComponentDataset
    public bool IsSupported(IBeldazaDiagramDefinition diagramDefinition)
    {
      return m_adapters.Any(a => a.IsSupported(diagramDefinition));
    }
    public void AddDiagramComponents(IBeldazaDiagramDefinition diagramDefinition)
    {
      GetAdapter(diagramDefinition).AddDiagramComponents(diagramDefinition);
    }
    public void ReadDiagramComponents(IBeldazaDiagramDefinition diagramDefinition, IBeldazaPointSensorDataset sensorDataset)  
    {
      GetAdapter(diagramDefinition).ReadDiagramComponents(diagramDefinition, sensorDataset);
    }
    #endregion

    /// <summary>
    /// Strategy for one definition type that turns a definition into component rows and back;
    /// Dataset must be set before any of its methods run.
    /// </summary>
    private abstract class ComponentAdapter
    {
      #region Properties
      public ScatterDiagramDefinitionComponentDataset Dataset { get; set; }
      #endregion

      #region Virtual methods and properties
      public abstract bool IsSupported(IBeldazaDiagramDefinition diagramDefinition);
      public abstract void AddDiagramComponents(IBeldazaDiagramDefinition diagramDefinition);
      public abstract void ReadDiagramComponents(IBeldazaDiagramDefinition diagramDefinition, IBeldazaPointSensorDataset sensorDataset);
      #endregion

      #region Protected methods
      /// <summary>
      /// Creates a row through the dataset, links it to the definition's ID, sets Source to
      /// PointSensor and appends it to Items.
      /// </summary>
      protected void AddPointSensorComponent(IScatterDiagramDefinition diagramDefinition, string sensorId)
      {
        var component = Dataset.CreateNewItem();
        component.DiagramId = diagramDefinition.ID;
        component.SensorId = sensorId;
        component.ValueSource = BeldazaDiagramValueSource.PointSensor;
        Dataset.Items.Add(component);
      }
      /// <summary>
      /// Catchment ids share the SensorId column, and only the Catchment source sets them apart
      /// from sensors.
      /// </summary>
      protected void AddCatchmentComponent(IScatterDiagramDefinition diagramDefinition, string catchmentId)
      {
        var component = Dataset.CreateNewItem();
        component.DiagramId = diagramDefinition.ID;
        component.SensorId = catchmentId;
        component.ValueSource = BeldazaDiagramValueSource.Catchment;
        Dataset.Items.Add(component);
      }
      #endregion
    }

    private class DisdrometerComponentAdapter : ComponentAdapter
    {
      #region Overrides of ComponentAdapter
      public override bool IsSupported(IBeldazaDiagramDefinition diagramDefinition)
      {
        return diagramDefinition is IScatterDisdrometerDiagramDefinition;
      }
      /// <summary>
      /// Writes two PointSensor rows, reflectivity first and then intensity; the ids are passed on
      /// without any null check.
      /// </summary>
      public override void AddDiagramComponents(IBeldazaDiagramDefinition baseDiagramDefinition)
      {
        var diagramDefinition = (IScatterDisdrometerDiagramDefinition)baseDiagramDefinition;
        AddPointSensorComponent(diagramDefinition, diagramDefinition.ReflectivitySensorId);
        AddPointSensorComponent(diagramDefinition, diagramDefinition.IntensitySensorId);
      }
      public override void ReadDiagramComponents(IBeldazaDiagramDefinition baseDiagramDefinition, IBeldazaPointSensorDataset sensorDataset)
      {
        var diagramDefinition = (IScatterDisdrometerDiagramDefinition)baseDiagramDefinition;
        // Both ids are reset first, so a slot that finds no matching row ends up null rather than
        // keeping an earlier value.
        diagramDefinition.ReflectivitySensorId = null;
        diagramDefinition.IntensitySensorId = null;

        Dataset.InitializeEditableItemsForParent(diagramDefinition);

        foreach (var component in Dataset.EditableItems.Where(
          i => i.Row.RowStatus != SmartRowStatus.Deleted))
        {
          // Catchment rows play no part in this diagram type and are ignored.
          if (component.ValueSource != BeldazaDiagramValueSource.PointSensor)
            continue;
          // An id not found in the sensor dataset is skipped, and its slot stays null.
          var sensor = sensorDataset.Items.GetById(component.SensorId);
          if (sensor == null)
            continue;
          // The sensor's measurement type decides the slot, not the order in which rows were
          // written; if several rows share one type the last one read wins, and sensors of any
          // other type are ignored.
          if (sensor.MeasurementType == BeldazaGroundMeasurementType.Intensity)
            diagramDefinition.IntensitySensorId = component.SensorId;
          if (sensor.MeasurementType == BeldazaGroundMeasurementType.Reflectivity)
            diagramDefinition.ReflectivitySensorId = component.SensorId;
        }
      }
      #endregion
    }

    private class GroundVsRasterComponentAdapter : ComponentAdapter
    {
      #region Overrides of ComponentAdapter
      public override bool IsSupported(IBeldazaDiagramDefinition diagramDefinition)
      {
        return diagramDefinition is IScatterGroundVsRasterDiagramDefinition;
      }
      public override void AddDiagramComponents(IBeldazaDiagramDefinition baseDiagramDefinition)
      {
        var diagramDefinition = (IScatterGroundVsRasterDiagramDefinition)baseDiagramDefinition;

        // Rows are written in this order: catchments, ground sensors, then raster sensors.
        foreach (var catchmentId in diagramDefinition.CatchmentIds)
          AddCatchmentComponent(diagramDefinition, catchmentId);

        foreach (var sensorId in diagramDefinition.GroundPointSensorIds)
          AddPointSensorComponent(diagramDefinition, sensorId);

        // Raster sensors are stored with the same PointSensor source as ground sensors; reading splits
        // them by the sensor's SensorType.
        foreach (var sensorId in diagramDefinition.RasterPointSensorIds)
          AddPointSensorComponent(diagramDefinition, sensorId);
      }
      public override void ReadDiagramComponents(IBeldazaDiagramDefinition baseDiagramDefinition, IBeldazaPointSensorDataset sensorDataset)
      {
        var diagramDefinition = (IScatterGroundVsRasterDiagramDefinition)baseDiagramDefinition;
        // All three lists are emptied first, so reading replaces what the definition held instead
        // of appending to it.
        diagramDefinition.GroundPointSensorIds.Clear();
        diagramDefinition.CatchmentIds.Clear();
        diagramDefinition.RasterPointSensorIds.Clear();

        Dataset.InitializeEditableItemsForParent(diagramDefinition);

        foreach (var component in Dataset.EditableItems.Where(
          i => i.Row.RowStatus != SmartRowStatus.Deleted))
        {
          // Catchment rows go straight into CatchmentIds with no lookup in the sensor dataset.
          if (component.ValueSource == BeldazaDiagramValueSource.Catchment)
            diagramDefinition.CatchmentIds.Add(component.SensorId);
          else
          {
            var sensor = sensorDataset.Items.GetById(component.SensorId);
            if (sensor == null)
              continue;

            // A RemoteSensor type sends the id to the raster list whatever it measures; for
            // example, a remote intensity sensor lands in RasterPointSensorIds and a ground
            // intensity sensor in GroundPointSensorIds.
            if (sensor.SensorType == BeldazaPointSensorType.RemoteSensor)
              diagramDefinition.RasterPointSensorIds.Add(component.SensorId);
            else
            {
              // Ground sensors other than Rainfall or Intensity are dropped from the definition when
              // it is read.
              if (sensor.MeasurementType != BeldazaGroundMeasurementType.Rainfall && sensor.MeasurementType != BeldazaGroundMeasurementType.Intensity)
                continue;
              diagramDefinition.GroundPointSensorIds.Add(component.SensorId);
            }
          }
        }
      }
      #endregion
    }
  }

}
