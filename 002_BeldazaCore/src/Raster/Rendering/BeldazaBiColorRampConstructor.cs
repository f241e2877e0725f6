/*
 * Creates the color ramp for cumulative renderers from the embedded bicolor bitmap, using the
 * shared bitmap loader.
 */
using ESRI.ArcGIS.Display;

namespace Beldaza.Core.Raster.Rendering
{
    class BeldazaBiColorRampConstructor : BeldazaColorRampConstructor
    {
        public override IColorRamp CreateColorRamp()
        {
            return CreateBitmapColorRamp("Beldaza.Core.Raster.Rendering.BicolorRamp.bmp");
        }
    }
}
