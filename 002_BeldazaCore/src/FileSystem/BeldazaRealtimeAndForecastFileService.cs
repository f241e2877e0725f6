using System.Linq;
using FenteLio;

namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// Base class for file services that manages contents from realtime and forecast rasters.
    /// </summary>
    public abstract class BeldazaRealtimeAndForecastFileService : BeldazaFileService
    {
        /// <summary>
        /// Path to the directory containing realtime rasters.
        /// </summary>
        public string RealtimeDirectoryPath
        {
            // The path is kept only in the sub-service; RealTimeService must be set before this
            // property is used, or it throws NullReferenceException.
            get { return RealTimeService.DirectoryPath; }
            set { RealTimeService.DirectoryPath = value; }
        }

        /// <summary>
        /// Path to the directory containing forecast rasters.
        /// </summary>
        public string ForecastDirectoryPath
        {
            // As above: ForecastService must be assigned before the path is read or written.
            get { return ForecastService.DirectoryPath; }
            set { ForecastService.DirectoryPath = value; }
        }

        /// <summary>
        /// Concrete services must ensure that this <see cref="IBeldazaSingleDirectoryFileService" />
        /// is properly instantiated.
        /// This service is responsible for getting files for the <see cref="RealtimeDirectoryPath" />.
        /// </summary>
        protected IBeldazaSingleDirectoryFileService RealTimeService { get; set; }

        /// <summary>
        /// Concrete services must ensure that this <see cref="IBeldazaSingleDirectoryFileService" />
        /// is properly instantiated.
        /// This service is responsible for getting files for the <see cref="ForecastDirectoryPath" />.
        /// </summary>
        protected IBeldazaSingleDirectoryFileService ForecastService { get; set; }
    }
}
