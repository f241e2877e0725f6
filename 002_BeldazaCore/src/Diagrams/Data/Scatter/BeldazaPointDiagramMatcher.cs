/*
 * Buffers matched scatter points per diagram, keyed and ordered by timestamp, while subclasses
 * pair incoming sensor and catchment values and hand each pair to AddMatch. Callers poll
 * HasMatches, take the batch with DetatchMatchedPoints, and prune old data with RemoveExpired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Model.ScatterDiagram;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
  internal abstract class BeldazaPointDiagramMatcher
  {
      private readonly SortedList<DateTime, IBeldazaScatterDiagramPoint> m_matchedValues = new SortedList<DateTime, IBeldazaScatterDiagramPoint>();

    public abstract void AddPointSensorValue(IBeldazaPointSensorRoleInDiagram sensorRole, DateTime timestamp, double value);

    public abstract void AddCatchmentValue(IBeldazaCatchmentRoleInDiagram catchmentRole, DateTime timestamp, double value);

    protected abstract void RemoveExpiredUnmatchedValues(DateTime threshold);

    protected void AddMatch(IBeldazaScatterDiagramPoint diagramPoint)
    {
      // SortedList.Add throws ArgumentException if a point with the same timestamp is already
      // buffered.
      m_matchedValues.Add(diagramPoint.Timestamp, diagramPoint);
    }

    public bool HasMatches
    {
      get { return m_matchedValues.Count > 0; }
    }

    public IEnumerable<IBeldazaScatterDiagramPoint> DetatchMatchedPoints()
    {
      if (m_matchedValues.Count == 0)
      {
          return Enumerable.Empty<IBeldazaScatterDiagramPoint>();
      }

      var values = new List<IBeldazaScatterDiagramPoint>(m_matchedValues.Values);
     
      m_matchedValues.Clear();

      return values;
    }

    public virtual void Reset()
    {
      m_matchedValues.Clear();
    }

    public void RemoveExpired(DateTime threshold)
    {
      RemoveExpiredMatchedValues(threshold);
      RemoveExpiredUnmatchedValues(threshold);
    }

    private void RemoveExpiredMatchedValues(DateTime threshold)
    {
      // Keys are sorted ascending, so expired points sit at the front and the loop stops at the
      // first point at or after the threshold.
      while (m_matchedValues.Count > 0 && m_matchedValues.Keys[0] < threshold)
      {
        m_matchedValues.RemoveAt(0);
      }
    }
  }
}
