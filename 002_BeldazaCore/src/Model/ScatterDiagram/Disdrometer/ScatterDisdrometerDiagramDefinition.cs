/*
 * Definition of a scatter diagram that pairs a reflectivity sensor with an intensity sensor. It
 * adds two sensor ids to the base definition, requires both when validating, copies them from a
 * light definition and reports them as the sensors involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Model.DiagramDefinition;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Gui;

namespace Beldaza.Core.Model.ScatterDiagram.Disdrometer
{
    public class ScatterDisdrometerDiagramDefinition : BeldazaDiagramDefinition, IScatterDisdrometerDiagramDefinition
    {
        public ScatterDisdrometerDiagramDefinition(ISmartRow row)
            : base(row)
        {
            Type = BeldazaDiagramType.ScatterDisdrometer;
        }

        #region IScatterDisdrometerDiagramDefinitionLight Members

        public String ReflectivitySensorId { get; set; }

        public String IntensitySensorId { get; set; }

        #endregion

        #region Overriden methods and properties

        /// <summary>
        /// The reflectivity check runs first, so when both ids are missing only its message is
        /// reported.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            if (String.IsNullOrEmpty(ReflectivitySensorId))
            {
                throw new ValidationException(Resources.REFLECTIVITY_SENSOR_IS_NOT_SPECIFIED);
            }

            if (String.IsNullOrEmpty(IntensitySensorId))
            {
                throw new ValidationException(Resources.INTENSITY_SENSOR_IS_NOT_SPECIFIED);
            }
        }

        /// <summary>
        /// The cast throws if the light definition is of another kind.
        /// </summary>
        public override void FromLightDefinition(IBeldazaDiagramDefinitionLight lightDefinition)
        {
            base.FromLightDefinition(lightDefinition);
            var scatterDefinition = (IScatterDisdrometerDiagramDefinitionLight)lightDefinition;
            ReflectivitySensorId = scatterDefinition.ReflectivitySensorId;
            IntensitySensorId = scatterDefinition.IntensitySensorId;
        }

        public override IEnumerable<string> GetInvolvedCatchmentIds()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Yields up to two ids, reflectivity first, and skips empty ones. For example,
        /// reflectivity "R1" with an empty intensity yields only "R1". Equal ids are yielded twice.
        /// </summary>
        public override IEnumerable<string> GetInvolvedSensorIds()
        {
            if (!string.IsNullOrEmpty(ReflectivitySensorId))
            {
                yield return ReflectivitySensorId;
            }

            if (!string.IsNullOrEmpty(IntensitySensorId))
            {
                yield return IntensitySensorId;
            }
        }

        #endregion
    }

}
