/*
 * Dataset over the "Diagrams" element that turns each row into a concrete diagram definition
 * chosen by its Type column. The typed create methods make a row with defaults, write the Type,
 * and pass the row through CreateNewItem. New diagrams and loaded rows therefore take the same
 * path to a class. The save hooks are overridden with empty bodies.
 */
using System;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;
using Beldaza.Core.Model.ScatterDiagram.Disdrometer;
using Beldaza.Core.Model.ScatterDiagram.GroundVsRaster;
using Beldaza.Core.Model.TimeDiagram;

namespace Beldaza.Core.Model.DiagramDefinition
{
    class BeldazaDiagramDefinitionDataset : SmartParentObjectDataset<IBeldazaDiagramDefinition>,
                                         IBeldazaDiagramDefinitionDataset
    {
        public BeldazaDiagramDefinitionDataset(IDatabaseStructure structure)
            : base(structure)
        {
        }

        /// <summary>
        /// Any Type other than TimeDiagram or ScatterDisdrometer, including null, gives a
        /// ground-vs-raster definition. For example, a row whose Type is empty becomes
        /// ScatterGroundVsRasterDiagramDefinition.
        /// </summary>
        protected override IBeldazaDiagramDefinition CreateNewItem(ISmartRow newItemRow)
        {
            BeldazaDiagramType? type = newItemRow.GetNullableRowValue<BeldazaDiagramType>("Type");

            if (type == BeldazaDiagramType.TimeDiagram)
                return new TimeDiagramDefinition(newItemRow);

            if (type == BeldazaDiagramType.ScatterDisdrometer)
                return new ScatterDisdrometerDiagramDefinition(newItemRow);
            
            return new ScatterGroundVsRasterDiagramDefinition(newItemRow);
            
        }

        public ITimeDiagramDefinition CreateNewTimeDiagram()
        {
            return CreateNewDiagram<ITimeDiagramDefinition>(BeldazaDiagramType.TimeDiagram);
        }

        public IScatterDisdrometerDiagramDefinition CreateNewScatterDisdrometerDiagram()
        {
            return CreateNewDiagram<IScatterDisdrometerDiagramDefinition>(BeldazaDiagramType.ScatterDisdrometer);
        }

        public IScatterGroundVsRasterDiagramDefinition CreateNewScatterGroundVsRasterDiagram()
        {
            return CreateNewDiagram<IScatterGroundVsRasterDiagramDefinition>(BeldazaDiagramType.ScatterGroundVsRaster);
        }

        /// <summary>
        /// The cast relies on CreateNewItem picking a class that implements T for the given type.
        /// TimeDiagram gives TimeDiagramDefinition, which is then cast to ITimeDiagramDefinition.
        /// </summary>
        private T CreateNewDiagram<T>(BeldazaDiagramType type) where T : IBeldazaDiagramDefinition
        {
            ISmartRow row = Element.CreateNewRowInitializedWithDefaults();
            // Type must be written before CreateNewItem, because that method reads it back to
            // choose the class.
            row["Type"] = type;

            return (T) CreateNewItem(row);
        }

        /// <summary>
        /// Nothing extra is done before or after a save of this dataset.
        /// </summary>
        protected override void OnSaving()
        {
        }

        protected override void OnSaved()
        {
        }

        protected override string ElementName
        {
            // Names the element whose rows back this dataset.
            get { return "Diagrams"; }
        }
    }
}
