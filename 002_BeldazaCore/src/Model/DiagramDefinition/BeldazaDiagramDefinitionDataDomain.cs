/*
 * Data domain that ties the main diagram dataset to two component datasets, one for scatter
 * diagrams and one for time diagrams. CreateEssentialComponents builds all three over the same
 * Structure and registers the component datasets as dependents. Add, GetDefinitions and the create
 * methods all need that step to have run first. The component datasets only handle a definition
 * after their IsSupported check. GetDefinitions loads the point sensors once and lets each
 * component dataset fill in its parts of every definition.
 */
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Model.PointSensors;
using FenteLio;
using MelvoMex.Dataset.DataDomain;
using FenteLio.MelvoMex;
using Beldaza.Core.Model.ScatterDiagram;
using Beldaza.Core.Model.TimeDiagram;

namespace Beldaza.Core.Model.DiagramDefinition
{
    public class BeldazaDiagramDefinitionDataDomain : ParentDatasetDataDomain<IBeldazaDiagramDefinition>, IBeldazaDiagramDefinitionDataDomain
    {
        public IScatterDiagramDefinitionComponentDataset ScatterComponentDataset { get; set; }

        public ITimeDiagramDefinitionComponentDataset TimeComponentDataset { get; set; }

        /// <summary>
        /// Until this runs, Dataset and both component datasets are unset. The factory methods, Add
        /// and GetDefinitions all depend on them.
        /// </summary>
        protected override void CreateEssentialComponents()
        {
            base.CreateEssentialComponents();
            Dataset = new BeldazaDiagramDefinitionDataset(Structure);

            ScatterComponentDataset = new ScatterDiagramDefinitionComponentDataset(Structure);
            TimeComponentDataset = new TimeDiagramDefinitionComponentDataset(Structure);

            AddDependentDataset<ITimeDiagramDefinitionComponent>(TimeComponentDataset);
            AddDependentDataset<IScatterDiagramDefinitionComponent>(ScatterComponentDataset);

            // This is set after Dataset is assigned, so it refers to the dataset just created.
            UniqueNamesConstructor.Dataset = Dataset;
        }

        /// <summary>
        /// An explicit interface member, so the base Initialize can be reached through
        /// IBeldazaDiagramDefinitionDataDomain.
        /// </summary>
        void IBeldazaDiagramDefinitionDataDomain.Initialize(IDatabaseStructure structure)
        {
            base.Initialize(structure);
        }
       
        public ITimeDiagramDefinition CreateNewTimeDiagram()
        {
            // Dataset is typed as the base type, so the cast is needed. It holds because
            // CreateEssentialComponents assigns a BeldazaDiagramDefinitionDataset.
            return ((IBeldazaDiagramDefinitionDataset) Dataset).CreateNewTimeDiagram();
        }

        public IScatterDisdrometerDiagramDefinition CreateNewScatterDisdrometerDiagram()
        {
            return ((IBeldazaDiagramDefinitionDataset)Dataset).CreateNewScatterDisdrometerDiagram();
        }

        public IScatterGroundVsRasterDiagramDefinition CreateNewScatterGroundVsRasterDiagram()
        {
            return ((IBeldazaDiagramDefinitionDataset) Dataset).CreateNewScatterGroundVsRasterDiagram();
        }

        public IBeldazaDiagramDefinition CreateNewDiagram(IBeldazaDiagramDefinitionLight lightDefinition)
        {
            IBeldazaDiagramDefinition definition;
            // The checks run in order: disdrometer, then ground-vs-raster, else time. A light
            // definition that matches neither scatter interface, whatever it is, becomes a time
            // diagram.
            if (lightDefinition is IScatterDisdrometerDiagramDefinitionLight)
                definition = CreateNewScatterDisdrometerDiagram();
            else if (lightDefinition is IScatterGroundVsRasterDiagramDefinitionLight)
                definition = CreateNewScatterGroundVsRasterDiagram();
            else
                definition = CreateNewTimeDiagram();

            definition.FromLightDefinition(lightDefinition);
            return definition;
        }

        public void Add(IBeldazaDiagramDefinition diagramDefinition)
        {
            // The definition goes into the main dataset first. The two IsSupported checks are
            // independent, so components may be added by both datasets, one of them, or neither.
            MainDataset.Items.Add(diagramDefinition);
            
            if (ScatterComponentDataset.IsSupported(diagramDefinition))
                ScatterComponentDataset.AddDiagramComponents(diagramDefinition);

            if (TimeComponentDataset.IsSupported(diagramDefinition))
                TimeComponentDataset.AddDiagramComponents(diagramDefinition);
        }

        public void Remove(IBeldazaDiagramDefinition diagramDefinition)
        {
            // Only the main dataset is changed here. The component datasets are not called.
            MainDataset.Items.Remove(diagramDefinition);
        }

        public void RemoveAll()
        {
            MainDataset.Items.RemoveAll();
        }

        public IEnumerable<IBeldazaDiagramDefinition> GetDefinitions()
        {
            // The sensor dataset is loaded once for all definitions and disposed when the loop
            // ends. Component reading therefore happens inside the using block.
            using (IBeldazaPointSensorDataset sensorDataset = new BeldazaPointSensorDataset(Structure))
            {
                sensorDataset.LoadData();

                foreach (IBeldazaDiagramDefinition dd in MainDataset.Items)
                {
                    if (ScatterComponentDataset.IsSupported(dd))
                        ScatterComponentDataset.ReadDiagramComponents(dd, sensorDataset);
                    if (TimeComponentDataset.IsSupported(dd))
                        TimeComponentDataset.ReadDiagramComponents(dd, sensorDataset);
                }
            }

            // Returns MainDataset.Items itself, with components already read into each entry.
            return MainDataset.Items;
        }

        public void DeleteSelected()
        {
            // Selected OIDs are collected before Load. The hash set drops duplicates and makes
            // each lookup constant-time.
            IEnumerable<int> oids = Dataset.GetSelectedOids();
            var oidsHash = new HashSet<int>(oids);
            Load();
            // ToList fixes the matches first, so removing from Items in the loop does not change
            // the sequence being enumerated.
            var definitions = Dataset.Items.Where(m => oidsHash.Contains(m.Row.OID)).ToList();
            foreach (IBeldazaDiagramDefinition definition in definitions)
            {
                Dataset.Items.Remove(definition);
            }

            // Save runs even when nothing matched.
            Save();
        }
    }
}
