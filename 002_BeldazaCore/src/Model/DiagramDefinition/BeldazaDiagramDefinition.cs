/*
 * Abstract base for diagram definitions kept in a row: each property reads or writes one named
 * column, and Name lives in the "DiagramId" column. Concrete kinds add the sensor and catchment
 * ids they involve, and they can extend the virtual Validate and FromLightDefinition.
 */
using System;
using System.Collections.Generic;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Gui;

namespace Beldaza.Core.Model.DiagramDefinition
{
    public abstract class BeldazaDiagramDefinition : SmartParameter, IBeldazaDiagramDefinition
    {
         protected BeldazaDiagramDefinition(ISmartRow row)
            : base(row)
         {
         }

        /// <summary>
        /// Name, ID and AssignId all go through the "DiagramId" column, so renaming a diagram
        /// changes its ID too.
        /// </summary>
        public string Name
        {
            get { return Row.GetRowValue<string>("DiagramId"); }
            set { SetRowValue("DiagramId", value); }
        }

        public bool Enabled
        {
            // A null cell reads as false, so a row never set counts as disabled.
            get { return Row.GetNullableRowValue<bool>("Enabled") ?? false; }
            set { SetRowValue("Enabled", value); }
        }

        public string Title
        {
            get { return Row.GetRowValue<string>("Title"); }
            set { SetRowValue("Title", value); }
        }

        public BeldazaDiagramType? Type
        {
            get { return Row.GetNullableRowValue<BeldazaDiagramType>("Type"); }
            // Only subclasses can set this. The dataset writes the Type column into a new row
            // before building the item, and that value picks the subclass.
            protected set { SetRowValue("Type", value); }
        }

        public override string ID
        {
            get { return Name; }
        }

        public override void AssignId(string newId)
        {
            Name = newId;
        }

        public virtual void Validate()
        {
            // Null and empty names both fail. This is the only check at this level.
            if (string.IsNullOrEmpty(Name))
            {
                throw new ValidationException(Beldaza.Core.Properties.Resources.DIAGRAM_ID_IS_NULL);
            }
        }

        /// <summary>
        /// Copies only the four fields shared by every kind. A null lightDefinition throws on the
        /// first read.
        /// </summary>
        public virtual void FromLightDefinition(IBeldazaDiagramDefinitionLight lightDefinition)
        {
            Name = lightDefinition.Name;
            Title = lightDefinition.Title;
            Type = lightDefinition.Type;
            Enabled = lightDefinition.Enabled;
        }

        public abstract IEnumerable<string> GetInvolvedSensorIds();

        public abstract IEnumerable<string> GetInvolvedCatchmentIds();
    }
}
