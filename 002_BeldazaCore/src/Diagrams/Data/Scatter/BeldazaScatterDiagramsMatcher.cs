/*
 * Fans sensor and catchment values out to one matcher per scatter diagram, creating each matcher
 * the first time a diagram ID is seen and caching it under that ID. A value goes to every diagram
 * listed in the role's ScatterDiagrams. HasMatches, DetatchMatchedPoints, RemoveExpired and Reset
 * act across all cached matchers. Diagrams must be set before the first value arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
  internal class BeldazaScatterDiagramsMatcher : IBeldazaScatterDiagramsMatcher
  {
    public const int DEFAULT_AGGREGATION_INTERVAL_IN_MINUTES = 5;

    /// <summary>
    /// Holds only diagrams that have received at least one value; Reset and RemoveExpired do not
    /// remove entries.
    /// </summary>
    private readonly Dictionary<String, BeldazaPointDiagramMatcher> m_matcherByDiagramName =
      new Dictionary<String, BeldazaPointDiagramMatcher>();

    public BeldazaScatterDiagramsMatcher()
    {
      AggregationIntervalInMinutes = DEFAULT_AGGREGATION_INTERVAL_IN_MINUTES;
    }

    private int AggregationIntervalInMinutes
    {
      get;
      set;
    }

    public IList<IBeldazaDiagram> Diagrams
    {
       get;
       set;
    }

    public void AddPointSensorValue(IBeldazaPointSensorRoleInDiagram sensorRole, DateTime timestamp, double value)
    {
      foreach (var diagramName in sensorRole.ScatterDiagrams)
      {
        var diagramMatcher = GetSpecificMatcher(diagramName);
        diagramMatcher.AddPointSensorValue(sensorRole, timestamp, value);
      }
    }

    public void AddCatchmentValue(IBeldazaCatchmentRoleInDiagram catchmentRole, DateTime timestamp, double value)
    {
      foreach (var diagramName in catchmentRole.ScatterDiagrams)
      {
        var diagramMatcher = GetSpecificMatcher(diagramName);
        diagramMatcher.AddCatchmentValue(catchmentRole, timestamp, value);
      }
    }

    private BeldazaPointDiagramMatcher GetSpecificMatcher(String diagramId)
    {
      BeldazaPointDiagramMatcher matcher;
      if (!m_matcherByDiagramName.TryGetValue(diagramId, out matcher))
      {
        // IDs are compared with ==, so an ID that differs only in case is not found and the method
        // throws below.
        var diagram = Diagrams.FirstOrDefault(d=>d.ID==diagramId);
        if (diagram == null)
        {
            throw new Exception("Diagram with the name given is not existing");
        }

        // The diagram's type picks the subclass. Ground-vs-raster matchers also get the
        // aggregation interval, which stays at the 5-minute default because only the constructor
        // sets the private property.
        if (diagram.DiagramDefinition.Type == BeldazaDiagramType.ScatterDisdrometer)
        {
          matcher = new BeldazaScatterDisdrometerDiagramMatcher
                      {
                          Definition = (IScatterDisdrometerDiagramDefinitionLight)diagram.DiagramDefinition
                      };
        }
        else if (diagram.DiagramDefinition.Type == BeldazaDiagramType.ScatterGroundVsRaster)
        {
          matcher = new BeldazaScatterGroundVsRasterDiagramMatcher
                      {
                          Definition = (IScatterGroundVsRasterDiagramDefinitionLight)diagram.DiagramDefinition,
                          AggregationIntervalInMinutes = AggregationIntervalInMinutes
                      };
        }
        m_matcherByDiagramName[diagramId] = matcher;
      }

      return matcher;
    }

    public bool HasMatches
    {
      get { return m_matcherByDiagramName.Values.Any(m => m.HasMatches); }
    }

    public IEnumerable<Model.ScatterDiagram.IBeldazaScatterDiagramPoint> DetatchMatchedPoints()
    {
      // Returns null rather than an empty sequence when nothing matched, so callers test
      // HasMatches first.
      if (!HasMatches)
      {
        return null;
      }

      // Points are grouped by matcher in the order the dictionary enumerates them, and within each
      // matcher they are in timestamp order.
      var list = new List<Model.ScatterDiagram.IBeldazaScatterDiagramPoint>();
      foreach (var matcher in m_matcherByDiagramName.Values)
      {
        if (matcher.HasMatches)
        {
          list.AddRange(matcher.DetatchMatchedPoints());
        }
      }

      return list;
    }

    public void RemoveExpired(DateTime threshold)
    {
      foreach (var matcher in m_matcherByDiagramName.Values)
      {
        matcher.RemoveExpired(threshold);
      }
    }

    public void Reset()
    {
      foreach (var matcher in m_matcherByDiagramName.Values)
      {
        matcher.Reset();
      }
    }
  }
}
