/*
 * Creates the spectrum color ramp used by the rainfall intensity renderer, from an embedded bitmap
 * resource.
 */
using ESRI.ArcGIS.Display;

namespace Beldaza.Core.Raster.Rendering
{
    class BeldazaColorspectraRampConstructor : BeldazaColorRampConstructor
    {
        public override IColorRamp CreateColorRamp()
        {
            return CreateBitmapColorRamp("Beldaza.Core.Raster.Rendering.ColorspectraRamp.bmp");
        }
    }
}
