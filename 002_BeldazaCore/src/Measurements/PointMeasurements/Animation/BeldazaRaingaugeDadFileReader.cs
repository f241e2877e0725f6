/*
 * Reads a DAD rain-gauge file: the header line first, then each data line, keeping values only for
 * sensors the Filter asks for. The header constructor, the value extractor and the filter are
 * created in the constructor. ReadValues builds the header, gives it and the filter to the
 * extractor, creates one time series per requested sensor that appears in the header, and then
 * appends each non-null value the extractor returns.
 */
using System.IO;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	internal class BeldazaRaingaugeDadFileReader : IBeldazaRaingaugeFileReader
	{
		public BeldazaRaingaugeDadFileReader()
		{
			HeaderConstructor = new BeldazaRaingaugeDadFileHeaderConstructor();
			ValuesExtractor = new BeldazaRaingaugeDadFileValueExtractor();
			Filter = new BeldazaPointMeasurementAccumulatedFilter();
		}

		private BeldazaRaingaugeDadFileHeaderConstructor HeaderConstructor { get; set; }

		private BeldazaRaingaugeDadFileValueExtractor ValuesExtractor { get; set; }

		public IBeldazaPointMeasurementAccumulatedFilter Filter { get; private set; }

		private BeldazaRaingaugeDadFileHeader Header { get; set; }

		private BeldazaRaingaugeFileContent Contents { get; set; }

		public IBeldazaRaingaugeFileContent ReadValues(string filePath)
		{
			// The using block and the StreamReader inside the inner method both dispose the
			// stream.
			using (Stream stream = File.OpenRead(filePath))
			{
				return ReadValues(stream);
			}
		}

		internal BeldazaRaingaugeFileContent ReadValues(Stream stream)
		{
			if (Filter == null)
				throw new System.InvalidOperationException("Can't perform when filter is not initialized");
			if (HeaderConstructor == null)
				throw new System.InvalidOperationException("Can't perform when HeaderConstructor is not initialized");
			if (ValuesExtractor == null)
				throw new System.InvalidOperationException("Can't perform when ValuesExtractor is not initialized");

			Contents = new BeldazaRaingaugeFileContent();

			// An empty filter returns empty contents without reading any line.
			if (Filter.IsEmpty)
				return Contents;

			using (StreamReader reader = new StreamReader(stream))
			{
				// The header has to be read before InitializeValuesReading, because the extractor
				// maps columns from it.
				Header = ReadHeader(reader);
				
				InitializeValuesReading();

				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine();
					var timeSerieValueBuffer = ValuesExtractor.ReadLine(line);
					if (timeSerieValueBuffer == null) break;
					// The extractor returns its reused buffers, where a null value means out of
					// range, no data or a broken line. Those entries are skipped.
					foreach (var valueBuffer in timeSerieValueBuffer)
						if (valueBuffer.TimeSerieValue != null)
							Contents.AppendValue(valueBuffer.SensorName, valueBuffer.TimeSerieValue);
				}
			}

			return Contents;
		}

		private BeldazaRaingaugeDadFileHeader ReadHeader(StreamReader reader)
		{
			string headerLine = reader.ReadLine();
			if (headerLine == null)
				throw new IOException("Rain-gauge file has no header line");

			HeaderConstructor.ReadHeader(headerLine);

			return HeaderConstructor.Header;
		}

		private void InitializeValuesReading()
		{
			if (Header == null)
				throw new System.InvalidOperationException("Can't perform when header is not initialized");

			ValuesExtractor.Header = Header;
			ValuesExtractor.Filter = Filter;
			ValuesExtractor.Initialize();

			// Requested sensors that are missing from the header get no series, and every sensor
			// the extractor reports is one that has a series.
			foreach (var filter in Filter)
			{
				if (Header.ContainsSensor(filter.SensorName))
					Contents.AddTimeSerie(filter.SensorName);
			}
		}
	}
}
