/*
 * Scatter point carrying a diagram id, a timestamp and X and Y values.
 */
using System;

namespace Beldaza.Core.Model.ScatterDiagram
{
    interface IBeldazaScatterDiagramPoint
    {
        string DiagramId { get; set; }
        DateTime Timestamp { get; set; }

        double X { get; set; }
        double Y { get; set; }
    }
}
