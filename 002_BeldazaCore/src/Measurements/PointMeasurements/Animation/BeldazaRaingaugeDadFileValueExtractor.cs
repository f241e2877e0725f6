/*
 * Turns each DAD data line into one value per requested sensor. Initialize maps header columns to
 * token positions for sensors the Filter knows, and takes the filter's overall window. ReadLine
 * parses date and time from the first two tokens, then reads each mapped token. The same buffer
 * objects are reset and returned on every call, so the caller has to consume them before the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Beldaza.Core.Animation;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	internal class BeldazaRaingaugeDadFileValueExtractor
	{
		/// <summary>
		/// A cell equal to this, or one that does not parse, gives no value.
		/// </summary>
		private const double NO_DATA_VALUE = -99.99;

		public BeldazaRaingaugeDadFileValueExtractor()
		{
			Buffers = new List<BeldazaRaingaugeTimeSerieValueBuffer>();
		}

		public BeldazaRaingaugeDadFileHeader Header { get; set; }

		public IBeldazaPointMeasurementAccumulatedFilter Filter { get; set; }

		private BeldazaInterval IntervalOfInterest { get; set; }

		public void Initialize()
		{
			if (Filter.IsEmpty)
				throw new System.InvalidOperationException("No station names to read");

			for (int columnIndex = 0; columnIndex < Header.Columns.Count; columnIndex++)
			{
				var column = Header.Columns[columnIndex];
				// A null filter entry means the sensor was not requested, so that column gets no
				// buffer.
				var filter = Filter[column.SensorName];
				if (filter != null)
				{
					Buffers.Add(new BeldazaRaingaugeTimeSerieValueBuffer
					{
						SensorName = column.SensorName,
						ColumnIndex = columnIndex + 2
					});
				}
			}

			// The overall window lets whole lines be skipped early; each sensor's own Start and
			// End are checked later.
			IntervalOfInterest = Filter.GetMaxIntervalOfInterest();
		}

		private IList<BeldazaRaingaugeTimeSerieValueBuffer> Buffers { get; set; }

		public IEnumerable<BeldazaRaingaugeTimeSerieValueBuffer> ReadLine(string line)
		{
			// Before Initialize, or with no matching columns, every line yields nothing.
			if ((IntervalOfInterest == null) || (Buffers.Count == 0)) return Enumerable.Empty<BeldazaRaingaugeTimeSerieValueBuffer>();

			foreach (var valueBuffer in Buffers)
				valueBuffer.TimeSerieValue = null;

			try
			{
				string[] lineParts = line.Split(new char[] {' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries);
				if (lineParts.Length < 2)
					throw new BrokenLineException();

				var timestamp = ParseDateTime(lineParts[0], lineParts[1]);
				// A line outside the window returns the buffers with every value null.
				if (!IntervalOfInterest.Contains(timestamp)) return Buffers;

				foreach (var valueBuffer in Buffers)
				{
					// A line too short for a column abandons the rest of it. Values already set
					// for earlier buffers on that line are kept and still returned.
					if (lineParts.Length <= valueBuffer.ColumnIndex) throw new BrokenLineException();
					var filter = Filter[valueBuffer.SensorName];
					// Each sensor's range is inclusive at both ends.
					if (timestamp < filter.Start || timestamp > filter.End) continue;
					double measurement = NO_DATA_VALUE;
					try
					{
						// Invariant culture makes '.' the decimal separator whatever the machine
						// locale.
						measurement = double.Parse(lineParts[valueBuffer.ColumnIndex], CultureInfo.InvariantCulture);
					}
					catch
					{
					}

					// The no-data check is an exact comparison, so only a parsed value equal to
					// the constant is dropped.
					if (measurement != NO_DATA_VALUE)
					{
						valueBuffer.TimeSerieValue = new BeldazaRaingaugeTimeSerieValue
						{
							Timestamp = timestamp,
							Measurement = measurement
						};
					}
				}
			}
			catch (BrokenLineException)
			{
			}

			return Buffers;
		}

		private System.DateTime ParseDateTime(string dateAsString, string timeAsString)
		{
			int year, month, day, hour, min;

			// The date is day.month.year and the time is hour:minute, with seconds set to zero.
			// Numbers that parse but fall out of range, such as month 13, throw
			// ArgumentOutOfRangeException from the DateTime constructor, and the
			// BrokenLineException handler in ReadLine does not catch it.
			string[] dateParts = dateAsString.Split(new[] {'.'});
			if (dateParts.Length != 3)
				throw new BrokenLineException();

			if (!int.TryParse(dateParts[2], out year) ||
			    !int.TryParse(dateParts[1], out month) ||
			    !int.TryParse(dateParts[0], out day))
				throw new BrokenLineException();

			string[] timeParts = timeAsString.Split(new[] {':'});
			if (timeParts.Length != 2)
				throw new BrokenLineException();

			if (!int.TryParse(timeParts[0], out hour) ||
			    !int.TryParse(timeParts[1], out min))
				throw new BrokenLineException();

			return new System.DateTime(year, month, day, hour, min, 0);
		}
	}

	/// <summary>
	/// One slot per requested sensor: its token position and the value parsed from the current
	/// line.
	/// </summary>
	internal class BeldazaRaingaugeTimeSerieValueBuffer
	{
		public IBeldazaGroundSensorName SensorName { get; set; }

		public int ColumnIndex { get; set; }

		public IBeldazaRaingaugeTimeSerieValue TimeSerieValue { get; set; }
	}

	/// <summary>
	/// Thrown inside ReadLine and ParseDateTime only to leave a malformed line; ReadLine swallows
	/// it.
	/// </summary>
	internal class BrokenLineException : Exception
	{
	}
}
