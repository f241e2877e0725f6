/*
 * Declares three factories: one for rain animatables and their definitions, one for
 * point-and-raster animatables and their definitions, and one for cumulative raster animatables
 * that offers no definition method.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio
{
    public interface IBeldazaRainAnimatableFactory
    {
        IBeldazaRainAnimatable CreateRainAnimatable();
        IBeldazaAnimatableDefinition CreateRainAnimatableDefinition();
    }

    public interface IBeldazaDiagramAnimatableFactory
    {
        IBeldazaPointAndRasterAnimatable CreateAnimatable();
        IBeldazaAnimatableDefinition CreateAnimatableDefinition();
    }

    public interface IBeldazaCumulativeRasterAnimatableFactory
    {
        IBeldazaCumulativeRasterAnimatable CreateCummulativeRasterAnimatable();
    }

}
