/*
 * Describes one renderer class: a break value fixed at construction, plus a label and fill color
 * that can be set later.
 */
using ESRI.ArcGIS.Display;

namespace Beldaza.Core.Raster.Rendering
{
    class BeldazaClassBreaksRendererItemDefinition
    {
        public BeldazaClassBreaksRendererItemDefinition(double breakThreshold)
        {
            Break = breakThreshold;
        }

        public double Break { get; private set; }

        public string Label { get; set; }
        
        public IColor Color { get; set; }
    }
}
