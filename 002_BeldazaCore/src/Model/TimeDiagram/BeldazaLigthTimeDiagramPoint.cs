/*
 * Holds a time-diagram point in memory, with no row behind it. The copy constructor reads a
 * point's four values once, so later changes to the source are not seen. Points built from rows
 * bring their already-resolved defaults, such as 0.0 for an empty quantity.
 */
using FenteLio;
using System;

namespace Beldaza.Core.Model.TimeDiagram
{
    internal class BeldazaLigthTimeDiagramPoint : IBeldazaTimeDiagramPoint
    {
        public BeldazaLigthTimeDiagramPoint()
        {}

        public BeldazaLigthTimeDiagramPoint(IBeldazaTimeDiagramPoint point)
        {
            SensorId = point.SensorId;
            Value = point.Value;
            Timestamp = point.Timestamp;
            ValueSource = point.ValueSource;
        }

        #region IBeldazaTimeDiagramPoint Members

        public string SensorId { get; set; }

        public double Value { get; set; }

        public DateTime Timestamp { get; set; }

        public BeldazaDiagramValueSource ValueSource { get; set; }

        #endregion
    }
}
