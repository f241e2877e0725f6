/*
 * Empty abstract base that groups renderers with fixed breaks under the pregenerated class-break
 * constructor.
 */
namespace Beldaza.Core.Raster.Rendering
{
    abstract class BeldazaAbsoluteRasterRendererConstructor : BeldazaPregeneratedClassRendererConstructor
    {
    }
}
