/*
 * Extends the progressor with the visual animation it exposes.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio
{
    public interface IBeldazaRainAnimatableProgressor : IBeldazaAnimatableProgressor
    {
        IBeldazaVisualAnimation VisualAnimation { get; }
    }
}
