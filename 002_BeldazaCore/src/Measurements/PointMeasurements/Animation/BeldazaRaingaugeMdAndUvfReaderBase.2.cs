using System;
using System.Globalization;
using Evdania.ImportExport;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	/// <summary>
	/// Shared import flow for MD and UVF files: subclasses supply the importer and the station name
	/// rule.
	/// </summary>
	abstract class BeldazaRaingaugeMdAndUvfReaderBase : BeldazaRaingaugeFileReaderBase
	{
		#region private fields
		private DateTime m_startDemandPeriod;
		private DateTime m_endDemandPeriod;
		#endregion

        protected BeldazaRaingaugeMdAndUvfReaderBase()
        {
        }

	    #region protected implementation
        /// <summary>
        /// In this implementation this method will collect all 
        /// measurements from the specified source file.
        /// </summary>
        /// <param name="filePath">Path to the file to be processed as a string.</param>
        /// <returns>The <see cref="IBeldazaRaingaugeFileContent" /> instance to be filled with measurements by the concrete reader.</returns>
        protected override IBeldazaRaingaugeFileContent DoReadFile(string filePath)
		{
            // The same content the callback fills through the FileContent property.
            var fileContent = this.FileContent;
			var reader = GetRegenImporter(filePath);
            // The window bounds are copied before import because the callback compares every
            // record against them.
            m_startDemandPeriod = AnimationWindow.WindowStart;
            m_endDemandPeriod = AnimationWindow.WindowEnd;
			// ReadFile calls CollectMeasurementCallback once per record.
			reader.ReadFile(CollectMeasurementCallback); // Start Import
		    // Runs only after the whole file is imported, rewriting every stored timestamp with
		    // AddOriginOffset.
		    ShrinkMeasurementsToDemandedTimePeriod(fileContent);
		    return fileContent;
		}

		protected abstract IRegenImporter GetRegenImporter(string filePath);

		#endregion

		#region private implementation methods
		/// <summary>
		/// da and ti are the date and time text passed on to GetAssambledDateTime; ow is stored as
		/// the measured value.
		/// </summary>
		private void CollectMeasurementCallback(string da, string ti, double ow)
		{
            var fileContent = this.FileContent;
		    // The sensor name comes from the file path, so every record of one file maps to the
		    // same sensor.
		    IBeldazaGroundSensorName sensorName = GetSensorName(this.CurrentFilePath);
            // Records of a file without a usable sensor name are dropped without an error.
            if (sensorName == null || string.IsNullOrEmpty(sensorName.StationName))
			{
				return; // filename does not confirm to raingauge naming convention
			}

            // The series is added on the first record only; because all records share one sensor
            // name, later records append to it.
            if (fileContent.IsEmpty)
			{
			    fileContent.AddTimeSerie(sensorName);
			}

			// Assamble date-time stamp from separate date and time fields
            DateTime measurementTimestamp = GetAssambledDateTime(da, ti);

			// Check if measurement is within the period of interest if such exists
            if (!IsMeasurementTimestampValid(measurementTimestamp))
			{
				return;
			}

            // Only records that pass the period check are stored.
            var newMeasurement = new BeldazaRaingaugeTimeSerieValue { Timestamp = measurementTimestamp, Measurement = ow };
            fileContent.AppendValue(sensorName, newMeasurement);
		}

		/// <summary>
		/// This method will process <see cref="IBeldazaRaingaugeFileContent" /> by 
		/// applying the origin offset to the timestamps of all measurements.
		/// </summary>
		/// <param name="raingaugesReadFromFile"><see cref="IBeldazaRaingaugeFileContent" />.</param>
		private void ShrinkMeasurementsToDemandedTimePeriod(IBeldazaRaingaugeFileContent raingaugesReadFromFile)
		{
			foreach (IBeldazaRaingaugeTimeSerie series in raingaugesReadFromFile)
			{
				foreach (IBeldazaRaingaugeTimeSerieValue measurement in series.Values)
				{
					// The value object is changed in place; no new measurement is created.
					measurement.Timestamp = AddOriginOffset(measurement.Timestamp);
				}
			}
		}

		/// <summary>
		/// This method will assemble <see cref="DateTime" /> object from 
		/// separate date and time fields.
		/// </summary>
		/// <param name="date"><see cref="string" /> object containing date in german format (dd.mm.yyyy).</param>
		/// <param name="time"><see cref="string" /> object containing time in 24 hours format (hh:mm).</param>
		/// <returns><see cref="DateTime" /> object or <see cref="DateTime.MinValue" /> if date-time stamp could not be built.</returns>
        private static DateTime GetAssambledDateTime(string date, string time)
		{
			try
			{
				// Both parts use invariant culture and fixed patterns; any mismatch throws
				// FormatException.
				DateTime extractedDay = DateTime.ParseExact(date, @"dd.MM.yyyy", CultureInfo.InvariantCulture);
				DateTime extractedTime = DateTime.ParseExact(time, @"HH:mm", CultureInfo.InvariantCulture);
				// Adds the parsed hour and minute to the day at midnight, so "14:30" adds 14 hours
				// and 30 minutes; seconds are never read.
				return extractedDay.AddHours(extractedTime.Hour).AddMinutes(extractedTime.Minute);
			}
			catch (FormatException)
			{
				// MinValue marks an unparseable record; IsMeasurementTimestampValid rejects it.
				return DateTime.MinValue;
			}
		}

		private bool IsMeasurementTimestampValid(DateTime timeStamp)
		{
			// Parse failures arrive here as MinValue and are dropped.
			if (timeStamp.Equals(DateTime.MinValue))
			{
				return false;
			}

			// Check if record is demanded
			timeStamp = AddOriginOffset(timeStamp);
			return IsMeasurementTimestampWithinStartAndEndDemandPeriod(timeStamp);
		}

		/// <summary>
		/// This method will check whether <paramref name="timeStamp" /> is between 
		/// demand period.
		/// Boundarys are inluclusive.
		/// </summary>
		/// <param name="timeStamp">Measurement time stam to be checked.</param>
		/// <returns><c>true</c> if timestamp is valid, <c>false</c> otherwise.</returns>
        private bool IsMeasurementTimestampWithinStartAndEndDemandPeriod(DateTime timeStamp)
		{
			// Both bounds are inclusive: a record exactly at the window start or end is kept.
			return m_startDemandPeriod.CompareTo(timeStamp) <= 0 && m_endDemandPeriod.CompareTo(timeStamp) >= 0;
		}
		#endregion
	}
}
