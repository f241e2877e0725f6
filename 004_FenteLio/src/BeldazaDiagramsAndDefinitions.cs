/*
 * Declares diagram collections at three levels. The data domain is initialized with a database
 * structure and creates, adds, removes, lists, loads and saves definitions. The definition dataset
 * builds on the smart dataset interfaces. The diagrams collection is named, enumerable and
 * disposable; it builds diagrams from full or light definitions and can load, save and update
 * them. Each level has the same three typed creators: time, scatter disdrometer and scatter ground
 * versus raster.
 */
using System;
using System.Collections.Generic;
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaDiagramDefinitionDataDomain
    {
        void Initialize(IDatabaseStructure structure);
        ITimeDiagramDefinition CreateNewTimeDiagram();
        IScatterDisdrometerDiagramDefinition CreateNewScatterDisdrometerDiagram();
        IScatterGroundVsRasterDiagramDefinition CreateNewScatterGroundVsRasterDiagram();
        /// <summary>
        /// Builds a full definition from a light one, whose Type may be null; the three creators
        /// above each fix one type.
        /// </summary>
        IBeldazaDiagramDefinition CreateNewDiagram(IBeldazaDiagramDefinitionLight lightDefinition);
        void Add(IBeldazaDiagramDefinition diagramDefinition);
        void Remove(IBeldazaDiagramDefinition diagramDefinition);
        void RemoveAll();
        IEnumerable<IBeldazaDiagramDefinition> GetDefinitions();
        void Load();
        void Save();
    }

    /// <summary>
    /// ISmartUniqueIdRowProviderDataset is listed in both its generic and non-generic forms, so an
    /// implementer must provide the members of both.
    /// </summary>
    public interface IBeldazaDiagramDefinitionDataset :
        ISmartParentObjectDataset<IBeldazaDiagramDefinition>,
        IItemsTrackingObjectDataset,
        ISmartUniqueIdRowProviderDataset<IBeldazaDiagramDefinition>,
        ISmartUniqueIdRowProviderDataset
    {
        ITimeDiagramDefinition CreateNewTimeDiagram();
        IScatterDisdrometerDiagramDefinition CreateNewScatterDisdrometerDiagram();
        IScatterGroundVsRasterDiagramDefinition CreateNewScatterGroundVsRasterDiagram();
    }

    public interface IBeldazaDiagrams : 
        INamedItemDataset<IBeldazaDiagram>, 
        IEnumerable<IBeldazaDiagram>,
        IDisposable
    {
        string GetFreeName();
        IScatterDisdrometerDiagramDefinition CreateNewScatterDisdrometerDiagramDefinition();
        IScatterGroundVsRasterDiagramDefinition CreateNewScatterGroundVsRasterDiagramDefinition();
        ITimeDiagramDefinition CreateNewTimeDiagramDefinition();
        /// <summary>
        /// Both Add and AddFromLight return the IBeldazaDiagram created for the given definition.
        /// </summary>
        IBeldazaDiagram Add(IBeldazaDiagramDefinition diagramDefinition);
        IBeldazaDiagram AddFromLight(IBeldazaDiagramDefinitionLight diagramDefinitionLight);
        void Remove(IBeldazaDiagram diagram);
        void Clear();
        void Update();
        /// <summary>
        /// Read-only state query, kept apart from the Clear and Remove calls.
        /// </summary>
        bool IsEmpty { get; }
        void Load();
        void Save();
    }

}
