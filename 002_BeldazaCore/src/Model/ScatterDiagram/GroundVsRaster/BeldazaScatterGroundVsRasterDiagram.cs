/*
 * Exposes the definition kept by the base diagram under its ground-vs-raster definition type, so
 * callers need no cast.
 */
using Beldaza.Core.Model.Diagram;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Model.ScatterDiagram.GroundVsRaster
{
  public class BeldazaScatterGroundVsRasterDiagram : BeldazaDiagram, IBeldazaScatterGroundVsRasterDiagram
  {
    #region Implementation of IBeldazaScatterGroundVsRasterDiagram
    public IScatterGroundVsRasterDiagramDefinition DiagramDefinition
    {
      get
      {
        // The cast throws InvalidCastException if the base holds a definition of another type.
        return (IScatterGroundVsRasterDiagramDefinition)base.DiagramDefinition;
      }
      set
      {
        base.DiagramDefinition = value;
      }
    }
    #endregion
  }
}
