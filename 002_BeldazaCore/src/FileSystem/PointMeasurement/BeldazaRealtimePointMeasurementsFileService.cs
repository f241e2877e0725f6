/*
 * Configures a single-directory file service for realtime raingauge data. It picks the enumerator
 * and name parser by source format as the historic service does, but marks parsed names as
 * realtime. Unlike the historic service it watches its directory: a subtree changes tracker shares
 * the chosen parser and receives each directory change. The combined realtime and forecast service
 * reuses this tracker.
 */
using System;
using Beldaza.Core.FileSystem;
using Beldaza.Core.FileSystem.FileEnumeration;
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    public class BeldazaRealtimePointMeasurementsFileService : BeldazaSingleDirectoryFileService
    {
        public BeldazaRealtimePointMeasurementsFileService(RaingaugeDataSourceType sourceType, RaingaugeDataTimeZone timeZone)
        {

            switch (sourceType)
            {
                case RaingaugeDataSourceType.Dat:
                    FileEnumerator = new BeldazaYearStructuredFileEnumerator();
                    FileNameParser = new BeldazaDadPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.RealTime };
                    break;
                case RaingaugeDataSourceType.Md:
                    FileEnumerator = new BeldazaRootFileEnumerator();
                    FileNameParser = new BeldazaMdPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.RealTime, TimeZone = timeZone };
                    break;
                case RaingaugeDataSourceType.UvfCumulative:
                case RaingaugeDataSourceType.Uvf:
                    FileEnumerator = new BeldazaRootFileEnumerator();
                    FileNameParser = new BeldazaUvfPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.RealTime, TimeZone = timeZone };
                    break;

                default:
                    FileEnumerator = null;
                    FileNameParser = null;
                    break;
            }

            // The tracker is built after the switch so it receives the parser just chosen;
            // creating it first would give it a null parser.
            ChangesTracker = new BeldazaSingleDirectorySubtreeFileChangesTracker
            {
                FileNameParser = FileNameParser,
                FileChangeEventProcessor = new BeldazaPointMeasurementFileChangeEventProcessor()
            };
        }


        /// <summary>
        /// Keeps the tracker watching the directory the service reads; the cast relies on the
        /// tracker set in the constructor.
        /// </summary>
        protected override void OnDirectoryPathChanged(string directoryPath)
        {
            ((IBeldazaSingleDirectoryFileChangesTracker)ChangesTracker).DirectoryPath = directoryPath;
        }
    }
}
