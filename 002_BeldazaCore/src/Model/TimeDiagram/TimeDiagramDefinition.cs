using Beldaza.Core.Model.DiagramDefinition;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Gui;
using System;
using System.Collections.Generic;
using Beldaza.Core.Properties;

namespace Beldaza.Core.Model.TimeDiagram
{
    /// <summary>
    /// Defines a time diagram as a list of catchment IDs and a list of point-sensor IDs, on top of
    /// the base diagram definition. The lists start empty. They are filled from a light definition
    /// or by the editing control. Validate requires at least one ID in either list. The involved-ID
    /// queries return the same live lists.
    /// </summary>
    public class TimeDiagramDefinition : BeldazaDiagramDefinition, ITimeDiagramDefinition
    {
        public TimeDiagramDefinition(ISmartRow row)
            : base(row)
        {
            CatchmentIds = new SimpleSmartBindingList<string>();
            PointSensorIds = new SimpleSmartBindingList<string>();
            // Every instance is marked as a time diagram, whatever the row holds.
            Type = BeldazaDiagramType.TimeDiagram;
        }

        #region ITimeDiagramDefinitionLight Members

        public ISmartList<string> CatchmentIds { get; private set; }

        public ISmartList<string> PointSensorIds { get; private set; }

        #endregion

        #region IBeldazaDiagramDefinition Members

        public override void Validate()
        {
            base.Validate();
            if (PointSensorIds == null)
            {
                throw new Exception("PointMeasurementIds is not specified");
            }
            if (CatchmentIds == null)
            {
                throw new Exception("CatchmentIds is not specified");
            }
            // One non-empty list is enough. For example, two catchments and no sensors pass, while
            // both lists empty fail with a validation message.
            if (CatchmentIds.Count == 0 && PointSensorIds.Count == 0)
            {
                throw new ValidationException(Resources.NO_ITEMS_ARE_SPECIFIED_FOR_DIAGRAM);
            }
        }

        #endregion

        #region IBeldazaDiagramDefinitionLight members
        
        public override void FromLightDefinition(IBeldazaDiagramDefinitionLight lightDefinition)
        {
            base.FromLightDefinition(lightDefinition);

            // The cast throws if the light definition is not a time-diagram one.
            ITimeDiagramDefinitionLight timeDiagramDefinition = (ITimeDiagramDefinitionLight) lightDefinition;

            // IDs are appended to the current lists without clearing them or skipping duplicates,
            // so copying twice doubles the entries.
            foreach (string catchmentId in timeDiagramDefinition.CatchmentIds)
            {
                CatchmentIds.Add(catchmentId);
            }

            foreach (string pointSensorId in timeDiagramDefinition.PointSensorIds)
            {
                PointSensorIds.Add(pointSensorId);
            }
        }

        #endregion

        #region IBeldazaDiagramDefinition Members


        /// <summary>
        /// Returns the list itself, not a copy, so callers see later edits to the selection.
        /// </summary>
        public override IEnumerable<string> GetInvolvedCatchmentIds()
        {
            return CatchmentIds;
        }

        #endregion

        #region IBeldazaDiagramDefinition Members


        public override IEnumerable<string> GetInvolvedSensorIds()
        {
            return PointSensorIds;
        }

        #endregion
    }
}
