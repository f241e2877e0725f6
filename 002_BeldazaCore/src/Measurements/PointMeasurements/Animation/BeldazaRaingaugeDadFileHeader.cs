/*
 * Holds the parsed header of a DAD rain-gauge file: the line count and the columns in header
 * order, with a dictionary for lookup by sensor name.
 */
using System.Collections.Generic;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	internal class BeldazaRaingaugeDadFileHeader
	{
		private readonly Dictionary<IBeldazaGroundSensorName, BeldazaRaingaugeFileHeaderColumn> m_columnsByName =
			new Dictionary<IBeldazaGroundSensorName, BeldazaRaingaugeFileHeaderColumn>();

		public BeldazaRaingaugeDadFileHeader()
		{
			Columns = new List<BeldazaRaingaugeFileHeaderColumn>();
		}

		public void AddColumn(BeldazaRaingaugeFileHeaderColumn column)
		{
			// Dictionary.Add throws on a duplicate key before the list is touched, so the
			// dictionary and the list stay in step.
			m_columnsByName.Add(column.SensorName, column);
			Columns.Add(column);
		}

		public int LinesCount { get; set; }

		/// <summary>
		/// List order is the header order; the value extractor turns each position into a token
		/// index.
		/// </summary>
		public IList<BeldazaRaingaugeFileHeaderColumn> Columns
		{
			get; private set;
		}

		public bool ContainsSensor(IBeldazaGroundSensorName sensorName)
		{
			return m_columnsByName.ContainsKey(sensorName);
		}
	}

	internal class BeldazaRaingaugeFileHeaderColumn
	{
		public IBeldazaGroundSensorName SensorName { get; set; }
	}
}
