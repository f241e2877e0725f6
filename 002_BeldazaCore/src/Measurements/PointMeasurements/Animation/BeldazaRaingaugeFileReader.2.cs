/*
 * Reads a rain-gauge file into time series for the sensors the filter selects. The first line goes
 * to the header constructor, and the extractor is then given that header and the filter. Each
 * following line goes to the extractor, whose filled buffers are appended to Contents under their
 * sensor names. The constructor creates the three collaborators once, and every ReadValues call on
 * this instance uses those same objects.
 */
using System;
using System.IO;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    internal class BeldazaRaingaugeFileReader : IBeldazaRaingaugeFileReader
    {
        public BeldazaRaingaugeFileReader()
        {
            HeaderConstructor = new BeldazaRaingaugeFileHeaderConstructor();
            ValuesExtractor = new BeldazaRaingaugeFileValueExtractor();
            Filter = new BeldazaPointMeasurementAccumulatedFilter();
        }

        private BeldazaRaingaugeFileHeaderConstructor HeaderConstructor { get; set; }
        private BeldazaRaingaugeFileValueExtractor ValuesExtractor { get; set; }
        public IBeldazaPointMeasurementAccumulatedFilter Filter { get; private set; }
        private BeldazaRaingaugeFileHeader Header { get; set; }
        private BeldazaRaingaugeFileContent Contents { get; set; }


        public IBeldazaRaingaugeFileContent ReadValues(string filePath)
        {
            // The file stream is disposed when this method returns, including after the overload's
            // empty-filter early return.
            using (Stream stream = File.OpenRead(filePath))
            { 
                return ReadValues(stream);
            }
        }

        internal BeldazaRaingaugeFileContent ReadValues(Stream stream)
        {
            if (Filter == null)
            {
                throw new InvalidOperationException("Can\'t perform when filter is not initialized");
            }
            if (HeaderConstructor == null)
            {
                throw new InvalidOperationException("Can\'t perform when HeaderConstructor is not initialized");
            }
            if (ValuesExtractor == null)
            {
                throw new InvalidOperationException("Can\'t perform when ValuesExtractor is not initialized");
            }

            // A new Contents is made on each call, and it must exist before
            // InitializeValuesReading adds series to it.
            Contents = new BeldazaRaingaugeFileContent();
            // With an empty filter the result is empty and the stream is not read at all.
            if (Filter.IsEmpty)
            {
                return Contents;
            }

            // Disposing the StreamReader also closes the stream it wraps.
            using (StreamReader reader = new StreamReader(stream))
            {
                Header = ReadHeader(reader);
                InitializeValuesReading();

                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    var buffers = ValuesExtractor.ReadLine(line);
                    // Reading stops if the extractor yields null; values already appended stay in
                    // Contents.
                    if (buffers == null)
                    {
                        break;
                    }

                    foreach (BeldazaRaingaugeTimeSerieValueBuffer buffer in buffers)
                    {
                        // A buffer left null for this line (out of range, broken, unparseable or
                        // no-data) adds nothing.
                        if (buffer.TimeSerieValue != null)
                        {
                            Contents.AppendValue(buffer.SensorName, buffer.TimeSerieValue);
                        }
                    }
                }
            }

            return Contents;
        }

        private BeldazaRaingaugeFileHeader ReadHeader(StreamReader reader)
        {
            string headerString = reader.ReadLine();
            HeaderConstructor.ReadHeader(headerString);
            return HeaderConstructor.Header;
        }

        private void InitializeValuesReading()
        {
            if (Header == null)
            {
                throw new InvalidOperationException("Can\'t perform when header is not initialized");
            }

            ValuesExtractor.Header = Header;
            ValuesExtractor.Filter = Filter;
            ValuesExtractor.Initialize();

            // A series is created for each filtered sensor the header lists, even if it never gets
            // a value; filtered sensors absent from the header get no series.
            foreach (IBeldazaGroundMeasurementFilter measurementFilter in Filter)
            {
                if (Header.ContainsSensor(measurementFilter.SensorName))
                {
                    Contents.AddTimeSerie(measurementFilter.SensorName);
                }
            }
        }
    }
}
