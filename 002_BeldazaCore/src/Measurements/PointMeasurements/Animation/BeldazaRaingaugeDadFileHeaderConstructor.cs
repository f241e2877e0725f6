/*
 * Parses a DAD header line token by token into Header. The date-time column name is skipped. The
 * first other token is the line count. After that, tokens of two characters or fewer set the
 * measurement type on a buffered sensor name, and longer tokens set the station name and close the
 * column. So a type code comes before its station. The parse flag and buffer persist across
 * ReadHeader calls.
 */
using System;
using FenteLio;
using Beldaza.Core.Model.PointSensors;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	internal class BeldazaRaingaugeDadFileHeaderConstructor
	{
		private const string DATE_TIME_COLUMN_NAME = "Datum_Zeit";

		private bool m_auxiliariesAreRead;
		private readonly BeldazaRaingaugeFileHeaderColumnBuffer m_columnBuffer = new BeldazaRaingaugeFileHeaderColumnBuffer();

		public BeldazaRaingaugeDadFileHeaderConstructor()
		{
			Header = new BeldazaRaingaugeDadFileHeader();
		}

		public BeldazaRaingaugeDadFileHeader Header { get; private set; }

		public void ReadHeader(string headerLine)
		{
			string[] headerParts = headerLine.Split(new[] {' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string headerPart in headerParts)
				ReadHeaderPart(headerPart);
		}

		private void ReadHeaderPart(string headerPart)
		{
			// The date-time token is skipped wherever it appears, even before the count.
			if (headerPart == DATE_TIME_COLUMN_NAME)
				return;
			if (!m_auxiliariesAreRead)
			{
				// int.Parse throws FormatException if the first counted token is not a number.
				Header.LinesCount = int.Parse(headerPart);
				m_auxiliariesAreRead = true;
				return;
			}

			// Example: tokens RH then ABC3 set Intensity, then add a column for ABC3. A station
			// name of two characters or fewer would be taken as a type code.
			if (headerPart.Length > 2)
			{
				m_columnBuffer.SensorNameEdit.StationName = headerPart;
				AddBufferedColumn();
			}
			else
			{
				m_columnBuffer.SensorNameEdit.MeasurementType = ParseMeasurementTypeString(headerPart);
			}
		}

		private void AddBufferedColumn()
		{
			// DetatchData resets the buffer to Rainfall, so a station with no code before it
			// becomes a rainfall column.
			Header.AddColumn(m_columnBuffer.DetatchData());
		}

		private BeldazaGroundMeasurementType ParseMeasurementTypeString(string measurementTypeAsString)
		{
			if (measurementTypeAsString == "R")
				return BeldazaGroundMeasurementType.Rainfall;
			if (measurementTypeAsString == "RH")
				return BeldazaGroundMeasurementType.Intensity;
			if ((measurementTypeAsString == "T") || (measurementTypeAsString == "TL"))
				return BeldazaGroundMeasurementType.Temperature;
			if (measurementTypeAsString == "Z")
				return BeldazaGroundMeasurementType.Reflectivity;
			if (measurementTypeAsString == "SY")
				return BeldazaGroundMeasurementType.Discharge;

			// Any unknown short token aborts header parsing with this exception.
			throw new ArgumentOutOfRangeException("measurementTypeAsString");
		}
	}
}
