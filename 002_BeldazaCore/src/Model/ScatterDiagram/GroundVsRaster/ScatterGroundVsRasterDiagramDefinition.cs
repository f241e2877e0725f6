/*
 * Holds a full ground-versus-raster scatter definition. It keeps three string lists of ground
 * sensor, raster sensor and catchment ids, each created empty in the constructor. Validate checks
 * that the selections are complete and that the counts pair up. FromLightDefinition fills the
 * lists from a light definition, and the Get methods report which catchments and sensors the
 * diagram uses.
 */
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Model.DiagramDefinition;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;
using MelvoMex.Gui;

namespace Beldaza.Core.Model.ScatterDiagram.GroundVsRaster
{
    public class ScatterGroundVsRasterDiagramDefinition 
        : BeldazaDiagramDefinition, 
          IScatterGroundVsRasterDiagramDefinition
    {
        public ScatterGroundVsRasterDiagramDefinition(ISmartRow row) : base(row)
        {
            Type = BeldazaDiagramType.ScatterGroundVsRaster;
            GroundPointSensorIds = new SimpleSmartBindingList<string>();
            CatchmentIds = new SimpleSmartBindingList<string>();
            RasterPointSensorIds = new SimpleSmartBindingList<string>();
        }
        
        public ISmartList<string> GroundPointSensorIds { private set; get; }
        public ISmartList<string> RasterPointSensorIds { private set; get; }
        public ISmartList<string> CatchmentIds { private set; get; }

        public override void Validate()
        {
            base.Validate();
            // Checks run in order, so a missing ground sensor is reported before a missing raster
            // source.
            if (GroundPointSensorIds.Count == 0)
            {
                throw new ValidationException(Resources.NO_GROUND_SENSOR_IS_SELECTED);
            }
            if (RasterPointSensorIds.Count == 0 && CatchmentIds.Count == 0)
            {
                throw new ValidationException(Resources.NO_RASTER_SENSOR_OR_CATCHMENT_IS_SELECTED);
            }
            // Each ground sensor must pair with one raster source, and raster sensors and
            // catchments are counted together. For example, 2 ground sensors with 1 raster sensor
            // and 1 catchment passes, while 2 ground sensors with 1 catchment fails.
            if (GroundPointSensorIds.Count != RasterPointSensorIds.Count + CatchmentIds.Count)
            {
                throw new ValidationException(Resources.NO_PARITY_BETWEEN_GROUND_AND_RASTER_SENSORS);
            }
        }

        public override void FromLightDefinition(IBeldazaDiagramDefinitionLight lightDefinition)
        {
            base.FromLightDefinition(lightDefinition);
            // Throws if the light definition is another kind. Ids are appended, so existing list
            // entries are kept.
            var def = (IScatterGroundVsRasterDiagramDefinitionLight) lightDefinition;
            foreach (var id in def.CatchmentIds)
            {
                CatchmentIds.Add(id);
            }
            foreach (var id in def.GroundPointSensorIds)
            {
                GroundPointSensorIds.Add(id);
            }
            foreach (var id in def.RasterPointSensorIds)
            {
                RasterPointSensorIds.Add(id);
            }
        }

        public override IEnumerable<string> GetInvolvedCatchmentIds()
        {
            return CatchmentIds;
        }

        public override IEnumerable<string> GetInvolvedSensorIds()
        {
            // Lists ground sensor ids first, then raster sensor ids; catchments are reported only
            // by GetInvolvedCatchmentIds.
            return GroundPointSensorIds.Concat(RasterPointSensorIds);
        }
    }
}
