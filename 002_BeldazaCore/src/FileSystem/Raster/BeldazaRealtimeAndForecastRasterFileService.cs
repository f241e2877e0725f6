/*
 * Joins a real-time raster service and a forecast raster service into one. A combined tracker
 * relays both trackers' events, and file listings append forecast files after the real-time ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;

namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Provides service for two directories with raster files (real-time data)
    /// and directories with snapshot and forecast
    /// </summary>
    public class BeldazaRealtimeAndForecastRasterFileService : BeldazaRealtimeAndForecastFileService
    {
        public BeldazaRealtimeAndForecastRasterFileService()
        {
            RealTimeService = new BeldazaRealtimeRasterFileService();
            ForecastService = new BeldazaForecastRasterFileService();

            ChangesTracker = new BeldazaRealtimeAndForecastFileChangesTracker
                                 {
                                     RealtimeChangesTracker = RealTimeService.ChangesTracker,
                                     ForecastChangesTracker = ForecastService.ChangesTracker
                                 };
        }

        public override IEnumerable<IBeldazaFileName> GetChronologicallyOrderedFiles(DateTime uploadStart, DateTime uploadEnd)
        {
            var realTimeOrdered = RealTimeService.GetChronologicallyOrderedFiles(uploadStart, uploadEnd).ToList();
            var lastRealTimeName = realTimeOrdered.LastOrDefault();

            var forecastOrdered = ForecastService.GetChronologicallyOrderedFiles(uploadStart, uploadEnd);
            // Only forecasts later than the last real-time file are appended, so real-time data
            // wins where both exist. Example: real-time files up to 10:00 and forecasts at 09:00,
            // 10:00 and 11:00 add only 11:00. With no real-time file, every forecast is kept. The
            // result is chronological only if both inner lists are.
            realTimeOrdered.AddRange(forecastOrdered.Where(name => lastRealTimeName == null || name.FileTimestamp > lastRealTimeName.FileTimestamp));
            return realTimeOrdered;
        }
    }
}
