using System;
using System.Collections.Generic;
using Beldaza.Core.FileSystem.Tracking;
using System.Linq;
using FenteLio;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    /// <summary>
    /// This class provides a facade to the management of raingauge realtime and forecast data,
    /// which are stored in two separate directories. If both directories
    /// store files with overlapping time periods, it is assumed that the data of the realtime directory
    /// have higher priority.
    /// This class will in the end create separate lists for the realtime and the forecast data, and
    /// it will mix those lists with the realtime taking priority over the forecast.
    /// </summary>
    public class BeldazaRealtimeAndForecastPointMeasurementsFileService : BeldazaRealtimeAndForecastFileService
    {
        /// <summary>
        /// The combined tracker wraps the trackers of both child services, so the children must be
        /// built before it.
        /// </summary>
        public BeldazaRealtimeAndForecastPointMeasurementsFileService(RaingaugeDataSourceType sourceType, RaingaugeDataTimeZone timeZone)
        {
            RealTimeService = new BeldazaRealtimePointMeasurementsFileService(sourceType, timeZone);
            ForecastService = new BeldazaForecastPointMeasurementsFileService(sourceType, timeZone);
            ChangesTracker = new BeldazaRealtimeAndForecastFileChangesTracker
            {
                RealtimeChangesTracker = RealTimeService.ChangesTracker,
                ForecastChangesTracker = ForecastService.ChangesTracker
            };
        }

        /// <summary>
        /// Realtime files come first; forecast files are appended only from the last realtime
        /// timestamp on, so realtime wins where the two overlap.
        /// </summary>
        public override IEnumerable<IBeldazaFileName> GetChronologicallyOrderedFiles(DateTime uploadStart, DateTime uploadEnd)
        {
            var realTimeList = RealTimeService.GetChronologicallyOrderedFiles(uploadStart, uploadEnd).ToList();
            // Taken before the forecast names are appended, so it stays the last realtime file.
            var lastRealTimeName = realTimeList.LastOrDefault();
            var forecastList = ForecastService.GetChronologicallyOrderedFiles(uploadStart, uploadEnd);
            // With no realtime files every forecast file is kept. A forecast file stamped the same
            // as the last realtime file is still kept because of >=.
            realTimeList.AddRange(forecastList.Where(name => lastRealTimeName == null || name.FileTimestamp >= lastRealTimeName.FileTimestamp));

            return realTimeList;
        }
    }
}
