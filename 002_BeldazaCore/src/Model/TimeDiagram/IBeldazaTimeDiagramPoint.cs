/*
 * Time-diagram point carrying a sensor id, a value, a timestamp and a value source.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Model.TimeDiagram
{
    interface IBeldazaTimeDiagramPoint
    {
        string SensorId { get; set; }
        double Value { get; set; }
        DateTime Timestamp { get; set; }
        BeldazaDiagramValueSource ValueSource { get; set; }
    }
}
