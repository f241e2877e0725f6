/*
 * Pulls per-sensor measurements out of one data line of a rain-gauge file. Initialize needs Header
 * and Filter set first. It makes one buffer for each header column the filter selects and stores
 * the filter's widest interval. ReadLine clears every buffer and parses the date and time from the
 * first two tokens. It then fills each buffer whose sensor window contains that time with the
 * number from its column. The same buffer objects come back from every call, so their values hold
 * only until the next ReadLine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    internal class BeldazaRaingaugeFileValueExtractor
    {
        /// <summary>
        /// A parsed value equal to this, or one that fails to parse, is left out of the result.
        /// </summary>
        private const double NO_DATA_VALUE = -99.99;

        public BeldazaRaingaugeFileValueExtractor()
        {
            Buffers = new List<BeldazaRaingaugeTimeSerieValueBuffer>();
        }

        public BeldazaRaingaugeFileHeader Header { get; set; }
        public IBeldazaPointMeasurementAccumulatedFilter Filter { get; set; }
        private Beldaza.Core.Animation.BeldazaInterval IntervalOfInterest { get; set; }

        public void Initialize()
        {
            if (Filter.IsEmpty)
            {
                throw new InvalidOperationException("No station names to read");
            }

            for (int i = 0; i < Header.Columns.Count; i++)
            {
                BeldazaRaingaugeFileHeaderColumn column = Header.Columns[i];
                if (Filter[column.SensorName] != null)
                {
                    // ColumnIndex skips the date and time tokens: header column 0 is read from
                    // token 2, column 1 from token 3.
                    Buffers.Add(new BeldazaRaingaugeTimeSerieValueBuffer
                                    {
                                        SensorName = column.SensorName, 
                                        ColumnIndex = i + 2
                                    });
                }
            }

            IntervalOfInterest = Filter.GetMaxIntervalOfInterest();
        }

        private IList<BeldazaRaingaugeTimeSerieValueBuffer> Buffers { get; set; }

        public IEnumerable<BeldazaRaingaugeTimeSerieValueBuffer> ReadLine(string line)
        {
            // Before Initialize, or when no column matched the filter, every line yields an empty
            // sequence.
            if (IntervalOfInterest == null || Buffers.Count == 0)
            {
                return Enumerable.Empty<BeldazaRaingaugeTimeSerieValueBuffer>();
            }

            foreach (BeldazaRaingaugeTimeSerieValueBuffer valueBuffer in Buffers)
            {
                // Cleared first so that a value from an earlier line never reappears for a line
                // that skips this buffer.
                valueBuffer.TimeSerieValue = null;
            }

            try
            {
                string[] parts = line.Split(new [] {' ', '\t'}, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2)
                {
                    throw new BrokenLineException();
                }

                DateTime time = ParseDateTime(parts[0], parts[1]);
                // Both bounds are inclusive; a time outside them returns every buffer with a null
                // value.
                if (time < IntervalOfInterest.Start || time > IntervalOfInterest.End)
                {
                    return Buffers;
                }

                foreach (BeldazaRaingaugeTimeSerieValueBuffer valueBuffer in Buffers)
                {
                    // A line too short for this column ends processing of the line. Buffers
                    // earlier in the list keep values already set from this line, and later ones
                    // stay null.
                    if (parts.Length <= valueBuffer.ColumnIndex)
                    {
                        throw new BrokenLineException();
                    }

                    IBeldazaGroundMeasurementFilter measurementFilter = Filter[valueBuffer.SensorName];
                    if (time < measurementFilter.Start || time > measurementFilter.End)
                    {
                        continue;
                    }

                    double value = NO_DATA_VALUE;
                    try
                    {
                        value = double.Parse(
                            parts[valueBuffer.ColumnIndex], 
                            CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }

                    // Exact comparison works because parsing "-99.99" yields the same double as
                    // the constant.
                    if (value == NO_DATA_VALUE)
                    {
                        continue;
                    }

                    valueBuffer.TimeSerieValue = new BeldazaRaingaugeTimeSerieValue
                                                     {
                                                         Timestamp = time,
                                                         Measurement = value
                                                     };
                }
            }
            catch (BrokenLineException)
            {
            }

            return Buffers;
        }

        /// <summary>
        /// Expects day.month.year and hour:minute, with seconds set to zero. Wrong shapes or
        /// non-numbers throw BrokenLineException, which ReadLine catches. Numbers out of range make
        /// the DateTime constructor throw ArgumentOutOfRangeException, which ReadLine does not
        /// catch.
        /// </summary>
        private DateTime ParseDateTime(string dateAsString, string timeAsString)
        {
            int year;
            int month;
            int day;
            int hour;
            int minute;

            string[] dayParts = dateAsString.Split('.');
            if (dayParts.Length != 3)
            {
                throw new BrokenLineException();
            }
            if (!int.TryParse(dayParts[2], out year) ||
                !int.TryParse(dayParts[1], out month) ||
                !int.TryParse(dayParts[0], out day))
            {
                throw new BrokenLineException();
            }

            string[] timeParts = timeAsString.Split(':');
            if (timeParts.Length != 2)
            {
                throw new BrokenLineException();
            }
            if (!int.TryParse(timeParts[0], out hour) ||
                !int.TryParse(timeParts[1], out minute))
            {
                throw new BrokenLineException();
            }

            return new DateTime(year, month, day, hour, minute, 0);
        }
    }
}
