/*
 * Hands out shared geodatabase workspace factories through a replaceable default context. Default
 * creates one context on first read, and SetForTest swaps in any other implementation so later
 * reads of Default return it. Each getter builds its factory on first use and caches it in a
 * static field, so every context instance shares the same factories. The file geodatabase and
 * scratch getters first probe the cached factory with a cheap call and rebuild it if that call
 * throws.
 */
using System;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset
{
    public class DatasetWorkspaceFactoryContext : IDatasetWorkspaceFactoryContext
    {
        public static IDatasetWorkspaceFactoryContext Default
        {
            get
            {
                // Passing null to SetForTest makes the next read of Default build a fresh default
                // context.
                if (m_defaultContext == null)
                {
                    m_defaultContext = new DatasetWorkspaceFactoryContext();
                }
                return m_defaultContext;
            }
        }

        public static void SetForTest(IDatasetWorkspaceFactoryContext context)
        {
            m_defaultContext = context;
        }

        /// <inherits/>
        public IWorkspaceFactory GetRasterWorkspaceFactory()
        {
            if (m_rasterWorkspaceFactory == null)
            {
                m_rasterWorkspaceFactory = new RasterWorkspaceFactoryClass();
            }
            return m_rasterWorkspaceFactory;
        }

        /// <inherits/>
        public IWorkspaceFactory GetFileGeodatabaseWorkspaceFactory()
        {
            if (m_fileGdbWorkspaceFactory == null)
            {
                m_fileGdbWorkspaceFactory = new FileGDBWorkspaceFactoryClass();
            }
            else
            {
                // GetClassID serves only as a probe of the cached factory; its result is
                // discarded, and any exception replaces the factory with a new one.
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

        /// <inherits/>
        public IScratchWorkspaceFactory GetScratchFileGeodatabaseWorkspaceFactory()
        {
            if (m_fileGdbScratchWorkspaceFactory == null)
            {
                m_fileGdbScratchWorkspaceFactory = new FileGDBScratchWorkspaceFactoryClass();
            }
            else
            {
                // Reading DefaultScratchWorkspace is the probe here; the value is discarded, and a
                // throw leads to a new scratch factory.
                try
                {
                    var dummy = m_fileGdbScratchWorkspaceFactory.DefaultScratchWorkspace;
                }
                catch
                {
                    m_fileGdbScratchWorkspaceFactory = new FileGDBScratchWorkspaceFactoryClass();
                }
            }

            return m_fileGdbScratchWorkspaceFactory;
        }

        /// <inherits/>
        public IWorkspaceFactory GetMdbGeodatabaseWorkspaceFactory()
        {
            if (m_fileMdbWorkspaceFactory == null)
            {
                m_fileMdbWorkspaceFactory = new AccessWorkspaceFactoryClass();
            }
            return m_fileMdbWorkspaceFactory;
        }

        /// <summary>
        /// These fields are static, so the cache is shared by all contexts, including one set
        /// through SetForTest if it derives from this class.
        /// </summary>
        private static IWorkspaceFactory m_fileGdbWorkspaceFactory;
        private static IScratchWorkspaceFactory m_fileGdbScratchWorkspaceFactory;
        private static IWorkspaceFactory m_fileMdbWorkspaceFactory;
        private static IWorkspaceFactory m_rasterWorkspaceFactory;
        private static IDatasetWorkspaceFactoryContext m_defaultContext;
    }
}
