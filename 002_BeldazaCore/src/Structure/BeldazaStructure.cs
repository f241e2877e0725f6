using System;
using System.Collections.Generic;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Structure.Description;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Structure;
using MelvoMex.Structure.Description;
using MelvoMex.Utils;
using Beldaza.Core.Utils;

namespace Beldaza.Core.Structure
{
    /// <summary>
    /// Managing all logics to create, maintain, modify and persist the data structure which encapsulates all data
    /// the application does need as well as data which results are produced by computations
    /// </summary>
    public class BeldazaStructure : DatabaseStructure, IBeldazaStructure
    {
        private readonly BeldazaStructureDescriptionFactory m_structureFactory = new BeldazaStructureDescriptionFactory();
        // Name of the raster in the rastercatalog
        private const string RASTER_NAME = "Accumulated";

        /// <summary>
        /// Creates a structure of all relevant elements
        /// </summary>
        /// <param name="project">Relates to this project</param>
        public BeldazaStructure(IBeldazaProject project)
        {
            // Only the project is stored here; the application context and spatial reference are
            // set later by Create or Open.
            Project = project;
            MapRepresentation = new BeldazaProjectMapRepresentation { Project = project };
        }

        #region members

        private BeldazaProjectMapRepresentation MapRepresentation { get; set; }

        #endregion

        #region BeldazaStructure Implementation

        /// <summary>
        /// Owner / Application Context
        /// </summary>
        public new IBeldazaApplicationContext ApplicationContext
        {
            get { return (IBeldazaApplicationContext) base.ApplicationContext; }
            private set { base.ApplicationContext = value; }
        }

        /// <summary>
        /// The project this structure belongs to
        /// </summary>
        public IBeldazaProject Project { get; private set; }

        /// <summary>
        /// The projectlocation of the current project instance
        /// </summary>
        protected IBeldazaProjectLocation ProjectLocation
        {
            get { return Project.Location; }
        }

        public string CummulatedRasterName
        {
            get { return RASTER_NAME; }
        }

        /// <summary>
        /// New project: the spatial reference comes from the stored general settings and must be
        /// set before deployment, so the elements are created with it.
        /// </summary>
        public void Create(IBeldazaApplicationContext applicationContext)
        {
            ApplicationContext = applicationContext;
            SpatialReference = Project.Application.Settings.StoredSettings.General.SpatialReference;
            DeployDatabaseWithElements();
        }

        /// <summary>
        /// Opening existing data: the workspace must be open and the elements attached before the
        /// spatial reference can be read from PointSensors.
        /// </summary>
        public void Open(IBeldazaApplicationContext applicationContext)
        {
            ApplicationContext = applicationContext;
            OpenDatabaseWorkspace();
            Attach();
            SpatialReference = this["PointSensors"].EsriSpatialReference;
        }

        /// <summary>
        /// Attach this structure instance to already existing database elements
        /// </summary>
        private void Attach()
        {
            // Attach elements
            foreach (var element in Elements)
            {
                element.Attach();
            }

            Relationships.Attach();
        }

        /// <summary>
        /// Deploy the database contents in case of new project creation
        /// </summary>
        protected virtual void DeployDatabaseWithElements()
        {
            // The database must exist before the deployer creates domains and elements in it.
            CreateProjectDatabase();

            // Use the deployer to create domains, elements and relationships
            new BeldazaStructureContentDeployer().DeployContents(this, StructureDescription);
        }

        /// <summary>
        /// Create a file geodatabase where the data will be placed in.
        /// The actual workspace points to this database after the creation process has finished
        /// </summary>
        /// <exception cref="Exception">Thrown in case of failing database creation</exception>
        private void CreateProjectDatabase()
        {
            // If the location is already defined, a file geodatabase is created there and opened.
            if (!ProjectLocation.IsUndefined)
            {
                var accesser = new FileGeodatabaseAccesser();
                accesser.Create(ProjectLocation.DatabasePath);
                OpenDatabaseWorkspace();
            }
            else
            {
                // OnCreation the project location will not be defined
                DynamicWorkspace = new FileGeodatabaseAccesser().CreateTemporary();
            }
        }

        /// <summary>
        /// Create the description structure
        /// </summary>
        protected override DatabaseStructureDescription CreateDatabaseDescription()
        {
            return m_structureFactory.CreateDatabaseDescription();
        }

        /// <summary>
        /// ProjectLocation must be defined; DatabasePath is read straight from it.
        /// </summary>
        public override void OpenDatabaseWorkspace()
        {
            DynamicWorkspace = new FileGeodatabaseAccesser().Open(ProjectLocation.DatabasePath);
        }


        public void ClearDynamicData()
        {
            // The Raster element must exist in the structure, or the indexer lookup fails.
            IDatabaseElement raster = this["Raster"];

            IEnumSchemaLockInfo lockInfo;
            ((ISchemaLock)raster.EsriFeatureClass).GetCurrentSchemaLocks(out lockInfo);
            // Enumerates the current schema locks until the end; no lock is acted on.
            do
            {
            } while (lockInfo.Next() != null);

            // Delete all data from the featureclass and tables but don't delete the actual elements
            GdbUtils.ClearFeatureClass(raster.EsriFeatureClass);
            GdbUtils.ClearTable(this["ScatterDiagramValues"].EsriTable);
            GdbUtils.ClearTable(this["TimeDiagramValues"].EsriTable);

            // Remove current raster from map
            MapRepresentation.RemoveRasterDataFromMap(CummulatedRasterName);
            // Passing null refreshes the map after the accumulated raster has been removed.
            MapRepresentation.LoadOrUpdateMostRecentRasterInMap(null);
        }

        #endregion
    }

    /// <summary>
    /// Deploys the BELDAZA database by using the given structure description. Domains are needed to create elements
    /// </summary>
    internal class BeldazaStructureContentDeployer
    {
        private readonly DomainConstructor m_domainConstructor = new DomainConstructor();

        private Dictionary<string, IDomain> m_domains;
        private IBeldazaStructure m_structure;

        /// <summary>
        /// Deploy all contents of the database including domains, elements and relationships
        /// </summary>
        public void DeployContents(IBeldazaStructure structure, DatabaseStructureDescription structureDescription)
        {
            m_structure = structure;
            // Create domains
            m_domains = new Dictionary<string, IDomain>();
            // A duplicate DatabaseName makes Dictionary.Add throw, which stops the deployment.
            foreach (DomainDefinition definition in structureDescription.Domains)
            {
                m_domains.Add(definition.DatabaseName, CreateDomain(definition));
            }

            // Create all database elements represented by simple feature classes or tables
            foreach (var element in m_structure.Elements)
            {
                element.Create();
            }

            // Attach the all relationships
            m_structure.Relationships.Attach();
        }

        private IDomain CreateDomain(DomainDefinition domainDefinition)
        {
            // Domains are created in the persistent workspace, not in the dynamic one.
            return m_domainConstructor.Create(m_structure.PersistentWorkspace, domainDefinition);
        }
    }
}
