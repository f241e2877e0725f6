/*
 * Creates raingauge file readers from a path, a source type and a time zone.
 */
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    interface IBeldazaRaingaugeFileReaderFactory
    {
        IBeldazaRaingaugeFileReader CreateFileReader(string filePath, RaingaugeDataSourceType sourceType, RaingaugeDataTimeZone timeZone);
    }
}
