/*
 * Light counterpart of the ground-versus-raster definition. It carries the diagram type and the
 * three id lists that the full definition's FromLightDefinition copies. The constructor creates
 * every list empty, and only the constructor assigns them, so none is ever null.
 */
using Beldaza.Core.Model.DiagramDefinition;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;

namespace Beldaza.Core.Model.ScatterDiagram.GroundVsRaster
{
    public class ScatterGroundVsRasterDiagramDefinitionLight : 
        BeldazaDiagramDefinitionLight, 
        IScatterGroundVsRasterDiagramDefinitionLight
    {
        public ScatterGroundVsRasterDiagramDefinitionLight()
        {
            Type = BeldazaDiagramType.ScatterGroundVsRaster;
            GroundPointSensorIds = new SimpleSmartBindingList<string>();
            CatchmentIds = new SimpleSmartBindingList<string>();
            RasterPointSensorIds = new SimpleSmartBindingList<string>();
        }
        public ISmartList<string> GroundPointSensorIds { private set; get; }
        public ISmartList<string> RasterPointSensorIds { private set; get; }
        public ISmartList<string> CatchmentIds { private set; get; }
    }
}
