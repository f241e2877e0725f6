/*
 * Drives scatter diagram updates: raster frames and ground gauge files feed values into the
 * diagrams matcher, and any pairs it completes are written as rows and refitted into regression
 * lines by the values writer. DoPrepare must run first, because it hands the matcher its diagrams,
 * the base calculators their catchments and remote sensor roles, and the writer its table and
 * definition. RemoveExpired and Reset clear both the matcher's buffers and the table, and
 * RemoveExpired also rewrites the fixed helper curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
  internal class BeldazaScatterDiagramSpecificDataProcessor : BeldazaDiagramSpecificDataProcessor
  {
    private readonly IBeldazaScatterDiagramsMatcher m_scatterDiagramMatcher = 
      new BeldazaScatterDiagramsMatcher();

    private readonly BeldazaPointDiagramValuesWriter m_pointDiagramWriter = 
      new BeldazaPointDiagramValuesWriter();

    protected override void DoPrepare()
    {
      // GetSpecificMatcher looks diagrams up in this list and throws for an ID it cannot find
      // there.
      m_scatterDiagramMatcher.Diagrams = DiagramUpdateDefinition.ValidDiagrams;

      m_catchmentAverageCalculator.CatchmentsOfInterest =
        DiagramUpdateDefinition.GetCatchmentsTakingPartInScatterDiagram().ToList();

      // Only remote roles that belong to some scatter diagram go to the extractor; ground roles
      // get their values from gauge files in ProcessPointFileContent instead.
      m_pointExtractor.PointsOfInterest =
        GetRemotePointSensorRolesParticipatingInScatterDiagrams().ToList();

      m_pointDiagramWriter.Structure = Structure;
      m_pointDiagramWriter.DiagramUpdateDefinition = DiagramUpdateDefinition;
    }

    public void CreateHelperSeries()
    {
        m_pointDiagramWriter.CreateHelperSeries();
    }

    private IEnumerable<IBeldazaPointSensorRoleInDiagram>
      GetRemotePointSensorRolesParticipatingInScatterDiagrams()
    {
      // A role counts as remote when its sensor type is RemoteSensor, and it is skipped
      // unless it belongs to at least one scatter diagram.
      return DiagramUpdateDefinition.PointSensorRoles.Where(r =>
              r.ScatterDiagrams.Count > 0 &&
              r.Sensor.SensorType == BeldazaPointSensorType.RemoteSensor);
    }

    /// <summary>
    /// Returns the ground point sensor roles that participate in a scatter diagram
    /// </summary>
    private IEnumerable<IBeldazaPointSensorRoleInDiagram>
      GetGroundPointSensorRolesParticipatingInScatterDiagrams()
    {
      return DiagramUpdateDefinition.PointSensorRoles.Where(r =>
              r.ScatterDiagrams.Count > 0 &&
              r.Sensor.SensorType != BeldazaPointSensorType.RemoteSensor);
    }

    public override void ProcessRaster(IRaster raster, DateTime timestamp)
    {
      AddRemoteSensorValues(raster, timestamp);
      AddCatchmentValues(raster, timestamp);

      // HasMatches is checked first because the matcher's DetatchMatchedPoints returns null when
      // nothing matched.
      if (m_scatterDiagramMatcher.HasMatches)
      {
        StorePointDiagramPoints(m_scatterDiagramMatcher.DetatchMatchedPoints());
      }
    }

    private void AddRemoteSensorValues(IRaster raster, DateTime timestamp)
    {
      var thresholdValues = m_pointExtractor.Calculate(raster);

      foreach (var pointSensorRole in DiagramUpdateDefinition.PointSensorRoles) 
      {
        // Roles missing from the extractor's result are skipped.
        if (!thresholdValues.ContainsKey(pointSensorRole)) {
          continue;
        }

        // Raster values are divided by 100 before matching, so 2500 becomes 25; ground gauge
        // measurements are passed on unscaled.
        var value = thresholdValues[pointSensorRole] / 100;
        m_scatterDiagramMatcher.AddPointSensorValue(pointSensorRole, timestamp, value);
      }
    }

    private void AddCatchmentValues(IRaster raster, DateTime timestamp)
    {
      var thresholdValues = m_catchmentAverageCalculator.Calculate(raster);   

      foreach (var catchmentRole in DiagramUpdateDefinition.CatchmentRoles)
      {
        if (!thresholdValues.ContainsKey(catchmentRole))
        {
          continue;
        }

        var value = thresholdValues[catchmentRole] / 100;

        m_scatterDiagramMatcher.AddCatchmentValue(catchmentRole, timestamp, value);
      }
    }

    public override void ProcessPointFileContent(IBeldazaRaingaugeFileContent fileContent)
    {
      if (fileContent == null)
      {
        throw new ArgumentNullException("fileContent");
      }

      foreach (var pointSensorRole in GetGroundPointSensorRolesParticipatingInScatterDiagrams())
      {
        var sensorName = pointSensorRole.Sensor.CreateGroundSensorName();
        IBeldazaRaingaugeTimeSerie rsensorTimeSeries = fileContent[sensorName];
        // A file with no series for this sensor is not an error; the role is simply skipped.
        if (rsensorTimeSeries == null)
        {
          continue;
        }

        foreach (var rsensorTimeSeriesValue in rsensorTimeSeries.Values)
        {
          m_scatterDiagramMatcher.AddPointSensorValue(pointSensorRole,
                                                      rsensorTimeSeriesValue.Timestamp,
                                                      rsensorTimeSeriesValue.Measurement);
        }
      }

      if (m_scatterDiagramMatcher.HasMatches)
      {
        StorePointDiagramPoints(m_scatterDiagramMatcher.DetatchMatchedPoints());
      }
    }

    private void StorePointDiagramPoints(
      IEnumerable<Model.ScatterDiagram.IBeldazaScatterDiagramPoint> pointDaigramPoints)
    {
      m_pointDiagramWriter.InsertDiagramPoints(pointDaigramPoints);
      // The same list is enumerated twice, once for the rows and once for the regression fit of
      // this batch.
      m_pointDiagramWriter.CreateRegressionSeries(pointDaigramPoints);
    }

    public override void RemoveExpired(DateTime threshold)
    {
      // Order matters: the writer's RemoveExpired deletes the helper rows because their timestamp
      // is DateTime.MinValue, so CreateHelperSeries must run after it to put them back.
      m_scatterDiagramMatcher.RemoveExpired(threshold);
      m_pointDiagramWriter.RemoveExpired(threshold);
      m_pointDiagramWriter.CreateHelperSeries();
    }

    public override void Reset()
    {
      // Unlike RemoveExpired, this leaves the table without helper rows until CreateHelperSeries
      // is called.
      m_scatterDiagramMatcher.Reset();
      m_pointDiagramWriter.ResetValues();
    }
  }
}
