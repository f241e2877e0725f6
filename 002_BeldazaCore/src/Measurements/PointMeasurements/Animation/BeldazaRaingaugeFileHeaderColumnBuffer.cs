using Beldaza.Core.Model.PointSensors;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	internal class BeldazaRaingaugeFileHeaderColumnBuffer
	{
		public BeldazaRaingaugeFileHeaderColumnBuffer()
		{
			// A new buffer starts as a rain gauge, so a station name with no type code before it
			// is read as Rainfall.
			SensorNameEdit = new BeldazaGroundSensorName(string.Empty, BeldazaGroundMeasurementType.Rainfall);
		}

		public IBeldazaGroundSensorNameEdit SensorNameEdit { get; set; }

		public bool IsValid
		{
			get
			{
				return SensorNameEdit != null;
			}
		}

		/// <summary>
		/// Hands over the current name and starts a new one, so a type code never carries over to
		/// the next column.
		/// </summary>
		public BeldazaRaingaugeFileHeaderColumn DetatchData()
		{
			var headerColumn = new BeldazaRaingaugeFileHeaderColumn
			{
				SensorName = (IBeldazaGroundSensorName) SensorNameEdit
			};
			SensorNameEdit = new BeldazaGroundSensorName(string.Empty, BeldazaGroundMeasurementType.Rainfall);
			return headerColumn;
		}
	}
}
