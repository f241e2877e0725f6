/*
 * Base reader for single-station rain files whose parsing comes from an IRegenImporter supplied by
 * a subclass. The file is matched to the first Rainfall sensor in Filter whose station name equals
 * the name the subclass derives from the path, ignoring case. File times are converted to UTC with
 * TimeZone and RegionInfo and clipped to the filter's widest interval. The resulting series is
 * padded with zeros: one at the start if rain begins later, zeros every interval width across
 * gaps, and trailing zeros up to the end.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Itwh.Basestructures;
using Itwh.ImportExport;
using Itwh.ImportExport.Adapters;
using Beldaza.Core.Animation;
using Beldaza.Core.Model.PointSensors;
using Beldaza.Core.Utils.Time;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	internal abstract class BeldazaRaingaugeMdAndUvfReaderBase : IBeldazaRaingaugeFileReader
	{
		protected BeldazaRaingaugeMdAndUvfReaderBase()
		{
			Filter = new BeldazaPointMeasurementAccumulatedFilter();
			// RegionInfo defaults to the current region; TimeZone is not set here.
			RegionInfo = RegionInfo.CurrentRegion;
		}

		public RaingaugeDataTimeZone TimeZone { get; set; }

		public RegionInfo RegionInfo { get; set; }

		private IBeldazaRaingaugeFileContent Contents { get; set; }

		public IBeldazaPointMeasurementAccumulatedFilter Filter { get; private set; }

		public IBeldazaRaingaugeFileContent ReadValues(string filePath)
		{
			if (Filter == null)
				throw new System.InvalidOperationException("Can't perform when filter is not initialized");

			Contents = new BeldazaRaingaugeFileContent();

			if (Filter.IsEmpty)
				return Contents;

			var interval = Filter.GetMaxIntervalOfInterest();

			IRegenImporter regenImporter = GetRegenImporter(filePath);
			string stationName;
			System.DateTime dummyBeginning;
			System.DateTime dummyEnding;
			// The importer is probed with a null adapter to get the file's time bounds. A false
			// result returns empty contents.
			if (!regenImporter.CanImportFile((RegenreiheAdapter) null, out stationName, out dummyBeginning, out dummyEnding)) return Contents;

			// Bounds are converted to UTC so they can be compared with the filter window.
			dummyBeginning = TimeConverter.GetUtcTime(dummyBeginning, TimeZone, RegionInfo);
			dummyEnding = TimeConverter.GetUtcTime(dummyEnding, TimeZone, RegionInfo);

			string fileNameStationColumnName = GetStationName(filePath);
			IBeldazaGroundSensorName groundSensorName = null;
			// The first match wins; sensors of other measurement types are ignored.
			foreach (var filter in Filter)
			{
				if (filter.SensorName.StationName.Equals(fileNameStationColumnName, System.StringComparison.InvariantCultureIgnoreCase) &&
				    filter.SensorName.MeasurementType == BeldazaGroundMeasurementType.Rainfall)
				{
					groundSensorName = filter.SensorName;
					break;
				}
			}
			if (groundSensorName == null)
				return Contents;
			// The series is added as soon as a sensor matches, so a file outside the window still
			// yields an empty series rather than none.
			Contents.AddTimeSerie(groundSensorName);

			var intervalOfFile = new BeldazaInterval(dummyBeginning, dummyEnding);
			if (!interval.Overlaps(intervalOfFile)) return Contents;

			RegenreiheAdapter adapter = new RegenreiheAdapter
			{
				Niederschlag = new List<ItwhKeyValuePair<System.DateTime, double?>>()
			};

			RegenschreiberAdapter regenschreiberAdapter = new RegenschreiberAdapter();
			List<ItwhKeyValuePair<string, long>> spaltenbelegung;

			regenImporter.ReadFile(adapter, regenschreiberAdapter, out spaltenbelegung);
			// All adapter times are moved to UTC before they are compared with the window.
			adapter.Dateibeginn = TimeConverter.GetUtcTime(adapter.Dateibeginn, TimeZone, RegionInfo);
			adapter.Dateiende = TimeConverter.GetUtcTime(adapter.Dateiende, TimeZone, RegionInfo);
			adapter.Regenbeginn = TimeConverter.GetUtcTime(adapter.Regenbeginn, TimeZone, RegionInfo);

			// The series starts at the later of the window start and the file start.
			System.DateTime actualStartTimePoint = interval.Start > adapter.Dateibeginn
			                                       	? interval.Start
			                                       	: adapter.Dateibeginn;
			// Example: window start 06:00, file start 05:00, rain begins 07:00 gives a zero at
			// 06:00, marking no rain before the first reading.
			if (adapter.Regenbeginn > actualStartTimePoint)
			{
				Contents.AppendValue(groundSensorName, new BeldazaRaingaugeTimeSerieValue
				{
					Timestamp = actualStartTimePoint,
					Measurement = 0
				});
			}

			foreach (var rainItem in adapter.Niederschlag)
			{
				// File times are converted to UTC before being compared with the window.
				var timestamp = TimeConverter.GetUtcTime(rainItem.Key, TimeZone, RegionInfo);
				// Readings outside the window are dropped.
				if (!interval.Contains(timestamp)) continue;

				// Gaps are filled from the last appended value, which may be the leading zero.
				if (Contents[groundSensorName].Values.Count > 0)
				{
					System.DateTime previousExistingTimestamp = Contents[groundSensorName].Values.Last().Timestamp;
					FillContentsWithZeros(previousExistingTimestamp, timestamp, groundSensorName, adapter.Intervallbreite);
				}

				// A reading without a value adds nothing, but the next reading fills the gap from
				// the last real value.
				if (rainItem.Value.HasValue)
				{
					Contents.AppendValue(groundSensorName, new BeldazaRaingaugeTimeSerieValue
					{
						Timestamp = timestamp,
						Measurement = rainItem.Value.Value
					});
				}
			}

			// The series ends at the earlier of the window end and the file end.
			System.DateTime actualEndTimePoint = interval.End < adapter.Dateiende
			                                     	? interval.End
			                                     	: adapter.Dateiende;
			if (Contents[groundSensorName].Values.Count > 0)
			{
				System.DateTime lastValue = Contents[groundSensorName].Values.Last().Timestamp;
				// Example: last value 10:00, end 10:20, width 5 gives zeros at 10:05, 10:10,
				// 10:15, then a zero at 10:20.
				if (lastValue < actualEndTimePoint)
				{
					FillContentsWithZeros(lastValue, actualEndTimePoint, groundSensorName, adapter.Intervallbreite);
					Contents.AppendValue(groundSensorName, new BeldazaRaingaugeTimeSerieValue
					{
						Timestamp = actualEndTimePoint,
						Measurement = 0
					});
				}
			}

			return Contents;
		}

		/// <summary>
		/// Supplies the file-format-specific importer for the given path.
		/// </summary>
		protected abstract IRegenImporter GetRegenImporter(string filePath);

		/// <summary>
		/// Appends zeros every intervallbreite minutes after the previous timestamp and stops
		/// before following. For example, previous 10:00, following 10:20 and width 5 give zeros at
		/// 10:05, 10:10 and 10:15. A gap of at most one width adds nothing. A width of zero or
		/// less is not guarded against.
		/// </summary>
		private void FillContentsWithZeros(System.DateTime previousExistingTimestamp, System.DateTime followingTimestep,
		                                   IBeldazaGroundSensorName groundSensorName, int intervallbreite)
		{
			var interval = followingTimestep - previousExistingTimestamp;
			if (interval.TotalMinutes <= intervallbreite)
				return;

			var tempTimestamp = previousExistingTimestamp;
			// The guard above makes sure the loop body runs only when the gap is larger than one
			// width.
			do 
			{
				tempTimestamp = tempTimestamp.AddMinutes(intervallbreite);
				Contents.AppendValue(groundSensorName, new BeldazaRaingaugeTimeSerieValue
				                                       	{
				                                       		Timestamp = tempTimestamp,
				                                       		Measurement = 0
				                                       	});
				interval = followingTimestep - tempTimestamp;
			}
			while (interval.TotalMinutes > intervallbreite);
		}

		/// <summary>
		/// Derives the station name that is matched against the filter's sensor names.
		/// </summary>
		protected abstract string GetStationName(string filePath);
	}
}
