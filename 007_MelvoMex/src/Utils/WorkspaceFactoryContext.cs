/*
 * Lazily creates and caches one instance of each geodatabase workspace factory type. Callers reach
 * it through the static Default property, because the constructor is private. Each GetOrCreate
 * method builds its factory on the first request and returns the same object afterwards. The file
 * geodatabase factory is checked on each reuse and replaced if it fails.
 */
using System;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Utils
{
    /// <summary>
    /// Caches one instance per workspace factory type, created on first request.
    /// </summary>
    public class WorkspaceFactoryContext : IWorkspaceFactoryContext
    {
        #region Private fields

        private IWorkspaceFactory m_fileGdbWorkspaceFactory;
        private IWorkspaceFactory m_fileMdbWorkspaceFactory;
        private IWorkspaceFactory m_shapefileWorkspaceFactory;
        private IWorkspaceFactory m_rasterWorkspaceFactory;
        private IScratchWorkspaceFactory2 m_scratchWorkspaceFactory;
        private IWorkspaceFactory m_inMemoryWorkspaceFactory;

        /// <summary>
        /// Holds the one shared context; it is created on the first read of Default.
        /// </summary>
        private static IWorkspaceFactoryContext m_defaultContext;
        
        #endregion
        
        #region Constructors

        /// <summary>
        /// A private constructor leaves Default as the only way to get an instance.
        /// </summary>
        private WorkspaceFactoryContext()
        {
        }

        #endregion

        /// <summary>
        /// Gets default context, which has only one instance for each workspace factory type.
        /// </summary>
        public static IWorkspaceFactoryContext Default
        {
            get
            {
                // The first read creates the context, and later reads return that same object with
                // its cached factories.
                if (m_defaultContext == null)
                {
                    m_defaultContext = new WorkspaceFactoryContext();
                }

                return m_defaultContext;
            }
        }

        #region Public methods

        public IWorkspaceFactory GetOrCreateMdbWorkspaceFactory()
        {
            if (m_fileMdbWorkspaceFactory == null)
            {
                m_fileMdbWorkspaceFactory = new AccessWorkspaceFactoryClass();
            }

            return m_fileMdbWorkspaceFactory;
        }

        public IWorkspaceFactory GetOrCreateShapefileWorkspaceFactory()
        {
            if (m_shapefileWorkspaceFactory == null)
            {
                m_shapefileWorkspaceFactory = new ShapefileWorkspaceFactoryClass();
            }

            return m_shapefileWorkspaceFactory;
        }

        public IWorkspaceFactory GetOrCreateFileGdbWorkspaceFactory()
        {
            if (m_fileGdbWorkspaceFactory == null)
            {
                m_fileGdbWorkspaceFactory = new FileGDBWorkspaceFactoryClass();
            }
            else
            {
                // A cached file geodatabase factory is tested with a cheap GetClassID call. If the
                // COM object no longer responds, that call throws and a new factory replaces the
                // cached one.
                try
                {
                    m_fileGdbWorkspaceFactory.GetClassID();
                }
                catch
                {
                    m_fileGdbWorkspaceFactory = new FileGDBWorkspaceFactoryClass();
                }
            }

            return m_fileGdbWorkspaceFactory;
        }

        public IWorkspaceFactory GetOrCreateRasterWorkspaceFactory()
        {
            if (m_rasterWorkspaceFactory == null)
            {
                m_rasterWorkspaceFactory = new RasterWorkspaceFactoryClass();
            }

            return m_rasterWorkspaceFactory;
        }

        public IScratchWorkspaceFactory2 GetOrCreateScratchWorkspaceFactory()
        {
            if (m_scratchWorkspaceFactory == null)
            {
                m_scratchWorkspaceFactory = new ScratchWorkspaceFactoryClass();

                // on first creation it is needed to make somtething like this
                var workspace = m_scratchWorkspaceFactory.DefaultScratchWorkspace;
            }

            return m_scratchWorkspaceFactory;
        }

        public IWorkspaceFactory GetOrCreateInMemoryWorkspaceFactory()
        {
            if (m_inMemoryWorkspaceFactory == null)
            {
                m_inMemoryWorkspaceFactory = new InMemoryWorkspaceFactoryClass();
            }

            return m_inMemoryWorkspaceFactory;
        }

        #endregion
    }
}
