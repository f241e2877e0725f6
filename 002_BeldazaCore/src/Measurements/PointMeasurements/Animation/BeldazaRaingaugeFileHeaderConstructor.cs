/*
 * Reads the first line of a rain-gauge file into a header. The line is split on spaces and tabs,
 * and the date-time column name is skipped wherever it appears. The first remaining token becomes
 * the line count. Each later token either sets the measurement type of the column being built (two
 * characters or fewer) or gives its station name and closes it into Header, so a type must come
 * before its station: "120 Datum_Zeit R GaugeA" gives LinesCount 120 and one Rainfall column for
 * GaugeA.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    internal class BeldazaRaingaugeFileHeaderConstructor
    {
        private const string DATE_TIME_COLUMN_NAME = "Datum_Zeit";

        /// <summary>
        /// Set once the count token is read. Neither this flag nor Header is ever reset, so a
        /// second ReadHeader call on the same instance appends columns and reads no count.
        /// </summary>
        private bool m_auxiliariesAreRead;
        private readonly BeldazaRaingaugeFileHeaderColumnBuffer m_columnBuffer = new BeldazaRaingaugeFileHeaderColumnBuffer();

        public BeldazaRaingaugeFileHeaderConstructor()
        {
            Header = new BeldazaRaingaugeFileHeader();
        }

        public BeldazaRaingaugeFileHeader Header { get; private set; }

        public void ReadHeader(string headerLine)
        {
            string[] headerParts = headerLine.Split(new []{ ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string headerPart in headerParts)
            {
                ReadHeaderPart(headerPart);
            }
        }

        private void ReadHeaderPart(string headerPart)
        {
            if (headerPart == DATE_TIME_COLUMN_NAME)
            {
                return;
            }

            if (!m_auxiliariesAreRead)
            {
                // int.Parse throws a FormatException when the first non-date token is not a whole
                // number.
                Header.LinesCount = int.Parse(headerPart);
                m_auxiliariesAreRead = true;
                return;
            }

            // A station name of one or two characters is taken as a type code instead and goes to
            // ParseMeasurementTypeString.
            if (headerPart.Length > 2)
            {
                m_columnBuffer.SensorNameEdit.StationName = headerPart;
                AddBufferedColumn();
                return;
            }

            m_columnBuffer.SensorNameEdit.MeasurementType = ParseMeasurementTypeString(headerPart);
        }

        private void AddBufferedColumn()
        {
            Header.AddColumn(m_columnBuffer.DetatchData());
        }

        /// <summary>
        /// Matching is case-sensitive; "T" and "TL" both give Temperature, and any other code
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private BeldazaGroundMeasurementType ParseMeasurementTypeString(string measurementTypeAsString)
        {
            if (measurementTypeAsString == "R")
            {
                return BeldazaGroundMeasurementType.Rainfall;
            }
            if (measurementTypeAsString == "RH")
            {
                return BeldazaGroundMeasurementType.Intensity;
            }
            if (measurementTypeAsString == "T" || measurementTypeAsString == "TL")
            {
                return BeldazaGroundMeasurementType.Temperature;
            }
            if (measurementTypeAsString == "Z")
            {
                return BeldazaGroundMeasurementType.Reflectivity;
            }
            if (measurementTypeAsString == "SY")
            {
                return BeldazaGroundMeasurementType.Discharge;
            }
            throw new ArgumentOutOfRangeException("measurementTypeAsString");
        }
    }
}
