/*
 * Holds one scatter diagram point: the owning diagram id, a timestamp and the X and Y values, all
 * freely settable.
 */
using System;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Model.ScatterDiagram
{
  internal class BeldazaLightScatterDiagramPoint : IBeldazaScatterDiagramPoint
  {
    #region Implementation of IBeldazaScatterDiagramPoint
    public string DiagramId { get; set; }
    public DateTime Timestamp { get; set; }
    public double X { get; set; }
    public double Y { get; set; }
    #endregion

  }
}
