/*
 * Configures a single-directory file service for historic raingauge data, according to the source
 * format. Dat files are found through a year-structured enumerator and parsed by date only. Md and
 * both Uvf variants are read from the root directory with parsers that also take the time zone.
 * Historic files get no change tracking.
 */
using System;
using Beldaza.Core.FileSystem;
using Beldaza.Core.FileSystem.FileEnumeration;
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    public class BeldazaHistoricPointMeasurementsFileService : BeldazaSingleDirectoryFileService
    {

        public BeldazaHistoricPointMeasurementsFileService(RaingaugeDataSourceType sourceType, RaingaugeDataTimeZone timeZone)
        {

            switch (sourceType)
            {
                case RaingaugeDataSourceType.Dat:
                    FileEnumerator = new BeldazaYearStructuredFileEnumerator();
                    FileNameParser = new BeldazaDadPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.Historic };
                    break;
                case RaingaugeDataSourceType.Md:
                    FileEnumerator = new BeldazaRootFileEnumerator();
                    FileNameParser = new BeldazaMdPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.Historic, TimeZone = timeZone };
                    break;
                case RaingaugeDataSourceType.UvfCumulative:
                case RaingaugeDataSourceType.Uvf:
                    FileEnumerator = new BeldazaRootFileEnumerator();
                    FileNameParser = new BeldazaUvfPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.Historic, TimeZone = timeZone };
                    break;

                default:
                    FileEnumerator = null;
                    // Unknown source types leave both the enumerator and the parser null.
                    FileNameParser = null;
                    break;
            }

            // A dummy tracker is set in place of a watching one; OnDirectoryPathChanged below
            // ignores directory changes to match.
            ChangesTracker = new BeldazaDummyChangesTracker();

        }

        protected override void OnDirectoryPathChanged(string directoryPath)
        {
            // no directory watcher for historic raingauge files
        }
    }
}
