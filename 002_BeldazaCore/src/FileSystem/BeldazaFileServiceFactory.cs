using FenteLio;

namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// Contains the logic that is necessary to create a mapping between a number of settings and the
    /// responsible concrete <see cref="IBeldazaFileService" /> implementation.
    /// </summary>
    public class BeldazaFileServiceFactory : IBeldazaFileServiceFactory
    {
        /// <summary>
        /// Creates a new instance of <see cref="BeldazaFileServiceFactory" />.
        /// </summary>
        /// <param name="application">The framework application instance.</param>
        public BeldazaFileServiceFactory(IBeldazaApplication application)
        {
            Application = application;
        }

        /// <summary>
        /// The instance of <see cref="IBeldazaApplication" />.
        /// </summary>
        public IBeldazaApplication Application { get; private set; }

        /// <summary>
        /// Creates an instance of an <see cref="IBeldazaFileService" /> derived type.
        /// </summary>
        /// <param name="settings">An instance of <see cref="IBeldazaSettingsVersion" />.</param>
        /// <param name="animationMode">An instance of <see cref="AnimationMode" />.</param>
        /// <returns>An instance of <see cref="IBeldazaFileService" />.</returns>
        public IBeldazaFileService CreateRasterService(IBeldazaSettingsVersion settings, AnimationMode animationMode)
        {
            // Chooses the file service from the animation mode and then the raster source; every
            // combination not listed gets a service that returns no files.
            switch (animationMode)
            {
                case AnimationMode.Historic:
                    switch (settings.General.RasterDataSource)
                    {
                        // Historic radar processing and RADOLAN share one service type and differ
                        // only in which settings section supplies the directory.
                        case RasterDataSource.Radarprocessing:
                            return new Raster.BeldazaHistoricRasterFileService { DirectoryPath = settings.Historic.RasterPath };
                        case RasterDataSource.Radolan:
                            return new Raster.BeldazaHistoricRasterFileService { DirectoryPath = settings.Radolan.RasterPath };
                        default:
                            // Cosmo and other sources have no historic service.
                            return new DummyBeldazaFileService();
                    }
                case AnimationMode.Realtime:
                    switch (settings.General.RasterDataSource)
                    {
                        // Same mapping as in historic mode, using the realtime service type.
                        case RasterDataSource.Radarprocessing:
                            return new Raster.BeldazaRealtimeRasterFileService 
                                { DirectoryPath = settings.Realtime.RasterPath };
                        case RasterDataSource.Radolan:
                            return new Raster.BeldazaRealtimeRasterFileService
                                { DirectoryPath = settings.Radolan.RasterPath };
                        default:
                            return new DummyBeldazaFileService();
                    }
                case AnimationMode.Forecast:
                    switch (settings.General.RasterDataSource)
                    {
                        case RasterDataSource.Radarprocessing:
                            // Forecast-only presentation reads one directory; any other
                            // presentation combines realtime and forecast rasters from two
                            // directories.
                            return settings.General.Presentation == DataPresentation.Forecast
                                ? (IBeldazaFileService)new Raster.BeldazaForecastRasterFileService
                                {
                                    DirectoryPath = settings.Forecast.ForecastRasterPath
                                }
                                : new Raster.BeldazaRealtimeAndForecastRasterFileService
                                {
                                    ForecastDirectoryPath = settings.Forecast.ForecastRasterPath,
                                    RealtimeDirectoryPath = settings.Forecast.RealtimeRasterPath
                                };
                        // Cosmo rasters are served only in forecast mode.
                        case RasterDataSource.Cosmo:
                            return new Raster.BeldazaForecastCosmoRasterFileService
                            {
                                DirectoryPath = settings.Cosmo.RasterPath
                            };
                        default:
                            return new DummyBeldazaFileService();
                    }
                default:
                    // Modes without raster support get an empty service instead of null, so
                    // callers need no null checks.
                    return new DummyBeldazaFileService();
            }
        }

        /// <summary>
        /// A convenience method to create an instance of an <see cref="IBeldazaFileService" /> derived type.
        /// This method will use current animation mode from <paramref name="settings" />.
        /// </summary>
        /// <param name="settings">An instance of <see cref="IBeldazaSettingsVersion" />.</param>
        /// <returns>An instance of <see cref="IBeldazaFileService" />.</returns>
        public IBeldazaFileService CreateRasterService(IBeldazaSettingsVersion settings)
        {
            // Uses the mode stored in the settings; the other overload allows a different mode to
            // be passed.
            return CreateRasterService(settings, settings.General.AnimationMode);
        }

        /// <summary>
        /// Creates an instance of <see cref="IBeldazaFileService" /> responsible for point measurement files.
        /// </summary>
        /// <param name="settings">An instance of <see cref="IBeldazaSettingsVersion" />.</param>
        /// <returns>An instance of <see cref="IBeldazaFileService" />.</returns>
        public IBeldazaFileService CreatePointMeasurementsService(IBeldazaSettingsVersion settings)
        {
            // With no rain gauge source, an empty service is returned whatever the mode.
            if (settings.RaingaugeData.SourceType == RaingaugeDataSourceType.None)
            {
                return new DummyBeldazaFileService();
            }
            // Point measurements exist only for historic and realtime; forecast and any other mode
            // get an empty service.
            switch (settings.General.AnimationMode)
            {
                case AnimationMode.Historic:
                    // The source type and time zone are passed on, so the service can create
                    // matching readers.
                    return new PointMeasurement.BeldazaHistoricPointMeasurementsFileService(
                        settings.RaingaugeData.SourceType, settings.RaingaugeData.TimeZone)
                        { DirectoryPath = settings.Historic.PointMeasurementsPath };
                case AnimationMode.Realtime:
                    return new PointMeasurement.BeldazaRealtimePointMeasurementsFileService(
                        settings.RaingaugeData.SourceType, settings.RaingaugeData.TimeZone)
                        { DirectoryPath = settings.Realtime.PointMeasurementsPath };
                default:
                    return new DummyBeldazaFileService();
            }
        }
    }
}
