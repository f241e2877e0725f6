/*
 * Reader that parses a raingauge file at a path and exposes its filter.
 */
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    public interface IBeldazaRaingaugeFileReader
    {
        IBeldazaPointMeasurementAccumulatedFilter Filter { get; }

        IBeldazaRaingaugeFileContent ReadValues(string filePath);
    }
}
