/*
 * Creates the raster objects used for cumulative rainfall: accumulating rasters, single-snapshot
 * independent rasters, and a writer for cumulative datasets. Default lazily builds and caches one
 * instance, and SetForTest swaps that shared instance for every later caller.
 * CreateAccumulatedRaster picks the time-cut or the simple accumulation from the stored animation
 * mode. The writer is given the application's context and the current project's dynamic workspace.
 */
using ESRI.ArcGIS.Geodatabase;
using FenteLio;

namespace Beldaza.Core.Raster.Cumulative
{
    /// <summary>
    ///  Implementation of <see cref="IBeldazaCumulatedRasterFactory"/>.
    /// </summary>
    internal class BeldazaCumulatedRasterFactory : IBeldazaCumulatedRasterFactory
    {
        private static IBeldazaCumulatedRasterFactory m_defaultFactory;

        public static IBeldazaCumulatedRasterFactory Default
        {
            // The first read creates and caches the factory. If SetForTest stored null, the next
            // read builds a fresh default.
            get { return m_defaultFactory ?? (m_defaultFactory = new BeldazaCumulatedRasterFactory()); }
        }

        public static void SetForTest(IBeldazaCumulatedRasterFactory factory)
        {
            m_defaultFactory = factory;
        }

        public IBeldazaAccumulatedRaster CreateAccumulatedRaster(
            IBeldazaSettingsVersion settings)
        {
            // Both two-way modes and the moving realtime and forecast windows, whose animatables
            // drop old data, need the time-cut implementation; historic accumulates one way only.
            if (settings.General.AnimationMode == AnimationMode.TwoWayCummulative
                || settings.General.AnimationMode == AnimationMode.TwoWayThenCummulative
                || settings.General.AnimationMode == AnimationMode.Realtime
                || settings.General.AnimationMode == AnimationMode.Forecast)
            {
                return new BeldazaTimeCutAccumulatedRaster();
            }
            else
            {
                return new BeldazaSimpleAccumulatedRaster();
            }
        }

        /// <summary>
        /// Ignores the settings and always returns the one-way summing raster, whatever animation
        /// mode is active.
        /// </summary>
        public IBeldazaAccumulatedRaster CreateAnimationModeInvariantAccumulatedRaster()
        {
            return new BeldazaSimpleAccumulatedRaster();
        }

        public IBeldazaIndependentRaster CreateIndependentRaster()
        {
            return new BeldazaIndependentRaster();
        }

        public IBeldazaCumulativeDatasetWriter CreateCummulativeDatasetWriter(IBeldazaApplication application)
        {
            // The project's dynamic workspace is cast to IRasterWorkspaceEx, so a workspace
            // without that interface throws InvalidCastException here.
            return new BeldazaCumulativeDatasetWriter
                       {
                           ApplicationContext = application.ApplicationContext,
                           RasterWorkspace = (IRasterWorkspaceEx)application.ProjectRepository.CurrentProject.Structure.DynamicWorkspace
                       };
        }
    }
}
