/*
 * Declares the rain gauge data contracts. A ground sensor name pairs a station name with a
 * measurement type. A file content is an enumerable of time series indexed by sensor name, and
 * each series holds a list of timestamped measurements. A separate contract marks types that take
 * a dynamic histogram.
 */
using System.Collections.Generic;
using FenteLio.MelvoMex;
using System;

namespace FenteLio
{
    public interface IBeldazaDynamicHistrogramAssignable
    {
        IDynamicResultHistogram Histogram { get; set; }
    }

    public interface IBeldazaGroundSensorName
    {
        string StationName { get; }
        BeldazaGroundMeasurementType MeasurementType { get; }
    }

    public interface IBeldazaRaingaugeFileContent : IEnumerable<IBeldazaRaingaugeTimeSerie>
    {
        /// <summary>
        /// The indexer is keyed by an IBeldazaGroundSensorName object; how two keys compare is left
        /// to the implementer.
        /// </summary>
        IBeldazaRaingaugeTimeSerie this[IBeldazaGroundSensorName sensorName] { get; }
        IEnumerable<IBeldazaGroundSensorName> MeasurementNames { get; }
        bool IsEmpty { get; }
        void AddTimeSerie(IBeldazaGroundSensorName sensorName);
        /// <summary>
        /// AppendValue names the series by sensor name, like the indexer and AddTimeSerie.
        /// </summary>
        void AppendValue(IBeldazaGroundSensorName sensorName, IBeldazaRaingaugeTimeSerieValue timeSerieValue);

    }

    public interface IBeldazaRaingaugeTimeSerie
    {
        IBeldazaGroundSensorName SensorName { get; set; }
        /// <summary>
        /// Get-only IList, so values are added or removed through the list itself rather than by
        /// replacing it.
        /// </summary>
        IList<IBeldazaRaingaugeTimeSerieValue> Values { get; }
    }

    public interface IBeldazaRaingaugeTimeSerieValue
    {
        DateTime Timestamp { get; set; }
        double Measurement { get; set; }
    }
}
