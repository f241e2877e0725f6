using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A database model built from its description: elements found by internal name, their
    /// relationships and the workspace that holds them.
    /// </summary>
    public interface IDatabaseStructure
    {
        ISmartApplicationContext ApplicationContext { get; }

        /// <summary>
        /// Builds the elements and relationships from the description; call it before anything
        /// else.
        /// </summary>
        void Initialize();
        IEnumerable<IDatabaseElement> Elements { get; }
        IElementRelationships Relationships { get; }

        /// <summary>
        /// The element with the given internal name, or null.
        /// </summary>
        IDatabaseElement this[string internalName] { get; }
        IWorkspace DynamicWorkspace { get; }
        IWorkspace PersistentWorkspace { get; }
        ISpatialReference SpatialReference { get; set; }
    }
}
