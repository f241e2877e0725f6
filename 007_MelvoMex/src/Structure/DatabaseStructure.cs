/*
 * Keeps the registry of database elements and relationships for one structure and binds them to a
 * live geodatabase. Initialize must run first. It reuses or builds the description cached for the
 * concrete subclass type, creates the relationship collection and runs StructureMappingConstructor
 * over this structure. Attach or TryAttach then stores the application context, has the subclass
 * open the workspace, and attaches every element before the relationships. Elements are looked up
 * ignoring case, either by internal name or by database name.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Structure.Description;
using MelvoMex.Utils;
using ESRI.ArcGIS.Geometry;

namespace MelvoMex.Structure
{
    public abstract class DatabaseStructure : IDatabaseStructure, IDatabaseStructureEdit
    {
        /// <summary>
        /// Both maps ignore case, so "Roads" and "ROADS" are one key; AddElement fills the two maps
        /// together.
        /// </summary>
        private readonly Dictionary<string, IDatabaseElement> m_elements = new Dictionary<string, IDatabaseElement>(StringComparer.InvariantCultureIgnoreCase);
        private readonly Dictionary<string, IDatabaseElement> m_elementByDbName = new Dictionary<string, IDatabaseElement>(StringComparer.InvariantCultureIgnoreCase);

        protected DatabaseStructure()
        {
        }

        /// <summary>
        /// Static; holds the description of the most recently initialized structure. Each subclass
        /// builds its own description once per process.
        /// </summary>
        protected static DatabaseStructureDescription StructureDescription { get; private set; }

        /// <summary>
        /// Keyed by concrete subclass type, so a second instance of the same subclass skips
        /// CreateDatabaseDescription and reuses the first description.
        /// </summary>
        private static readonly Dictionary<Type, DatabaseStructureDescription> s_descriptions = new Dictionary<Type, DatabaseStructureDescription>();

        public ISmartApplicationContext ApplicationContext { get; protected set; }

        public void Initialize()
        {
            DatabaseStructureDescription description;
            if (!s_descriptions.TryGetValue(GetType(), out description))
            {
                description = CreateDatabaseDescription();
                s_descriptions[GetType()] = description;
            }
            StructureDescription = description;
            
            // Created before the mapping constructor runs, so any AddRelationship call made during
            // construction finds a collection; each Initialize call replaces it.
            Relationships = new ElementRelationships(this);

            var constructor = new StructureMappingConstructor
            {
                Structure = this,
                StructureDescription = description
            };
            constructor.Construct();
        }

        protected abstract DatabaseStructureDescription CreateDatabaseDescription();

        public void Attach(IBeldazaApplicationContext applicationContext)
        {
            // Set before OpenDatabaseWorkspace, which is abstract and may read the context.
            ApplicationContext = applicationContext;
            OpenDatabaseWorkspace();

            foreach (var element in Elements)
            {
                element.Attach();
            }
            
            // Relationships attach last because they resolve elements and their fields by name,
            // which needs the elements already attached.
            Relationships.Attach();
        }

        /// <summary>
        /// Same sequence as Attach, but through the Try variants; for relationships these leave
        /// missing tables unresolved instead of throwing.
        /// </summary>
        public void TryAttach(IBeldazaApplicationContext applicationContext)
        {
            ApplicationContext = applicationContext;
            OpenDatabaseWorkspace();

            foreach (var element in Elements)
            {
                element.TryAttach();
            }

            Relationships.TryAttach();
        }

        public void AddElement(IDatabaseElement element)
        {
            // Dictionary.Add throws ArgumentException when the internal name or the database name,
            // ignoring case, is already registered.
            m_elements.Add(element.InternalName, element);
            m_elementByDbName.Add(element.DatabaseName, element);
        }

        public void AddRelationship(IElementRelationship relationship)
        {
            Relationships.Add(relationship);
        }

        public IEnumerable<IDatabaseElement> Elements
        {
            get
            {
                return m_elements.Values;
            }
        }
        public IElementRelationships Relationships { get; private set; }

        /// <summary>
        /// Returns null for an unknown name; a null name makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public IDatabaseElement this[string internalName]
        {
            get
            {
                IDatabaseElement element;
                m_elements.TryGetValue(internalName, out element);
                return element;
            }
        }

        public IWorkspace DynamicWorkspace { get; protected set; }

        /// <summary>
        /// Returns the same workspace object as DynamicWorkspace.
        /// </summary>
        public IWorkspace PersistentWorkspace
        {
            get
            {
                return DynamicWorkspace;
            }
        }

        public virtual ISpatialReference SpatialReference { get; set; }

        public IDatabaseElement GetElementByDatabaseName(string databaseName)
        {
            IDatabaseElement element;
            m_elementByDbName.TryGetValue(databaseName, out element);
            return element;
        }

        public void ClearDatabase()
        {
            foreach (var element in Elements)
            {
                GdbUtils.ClearTable(element.EsriTable);
            }
        }

        public abstract void OpenDatabaseWorkspace();
    }
}
