/*
 * Builds the forecast service for rain gauge point-measurement files. The source type selects
 * which file name parser reads the files, and a single-directory changes tracker is wired to that
 * same parser. Directory path changes are passed on to that tracker.
 */
using Beldaza.Core.FileSystem.FileEnumeration;
using FenteLio;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    public class BeldazaForecastPointMeasurementsFileService : BeldazaForecastFileService
    {
        public BeldazaForecastPointMeasurementsFileService(RaingaugeDataSourceType sourceType, RaingaugeDataTimeZone timeZone)
        {
			// Rimax files go to the Dad parser without a time zone. The Erh, Itwh and ItwhRegen
			// parsers also receive the time zone, which their base class uses to convert dates to
			// UTC.
			switch (sourceType)
			{
				case RaingaugeDataSourceType.Rimax:
					FileNameParser = new BeldazaDadPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.Forecast, };
					break;
				case RaingaugeDataSourceType.Erh:
					FileNameParser = new BeldazaMdPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.Forecast, TimeZone = timeZone };
					break;
				case RaingaugeDataSourceType.Itwh:
				case RaingaugeDataSourceType.ItwhRegen:
					FileNameParser = new BeldazaUvfPointMeasurementFileNameParser { DynamicSource = DynamicDataSource.Forecast, TimeZone = timeZone };
					break;
				default:
					// For any other source type the parser stays null, and the tracker below is
					// then given that null parser.
					FileEnumerator = null;
					FileNameParser = null;
					break;
			}

			ChangesTracker = new Tracking.BeldazaSingleDirectoryFileChangesTracker
                                 {
                                     FileNameParser = FileNameParser,
                                     FileChangeEventProcessor = new BeldazaPointMeasurementFileChangeEventProcessor()
                                 };
        }

        protected override void OnDirectoryPathChanged(string directoryPath)
        {
            ((IBeldazaSingleDirectoryFileChangesTracker)ChangesTracker).DirectoryPath = directoryPath;
        }
    }
}
