/*
 * Identifies a ground sensor by its station name and measurement type. Two instances are equal
 * when both parts match, and a setter is only reachable through the edit interface.
 */
using System;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using FenteLio;

namespace Beldaza.Core.Model.PointSensors
{
	internal class BeldazaGroundSensorName : IBeldazaGroundSensorName, IBeldazaGroundSensorNameEdit
	{
		public BeldazaGroundSensorName(string stationName, BeldazaGroundMeasurementType measurementType)
		{
			if (stationName == null)
				throw new ArgumentNullException("stationName");
			StationName = stationName;
			MeasurementType = measurementType;
		}

		public string StationName { get; private set; }

		public BeldazaGroundMeasurementType MeasurementType { get; private set; }

		BeldazaGroundMeasurementType IBeldazaGroundSensorNameEdit.MeasurementType
		{
			get { return MeasurementType; }
			set { MeasurementType = value; }
		}

		string IBeldazaGroundSensorNameEdit.StationName
		{
			get { return StationName; }
			set { StationName = value; }
		}

		public override bool Equals(object obj)
		{
			// Any IBeldazaGroundSensorName is accepted, not only this class. The station names are
			// compared with ordinal, case-sensitive string equality.
			if (obj == null || !(obj is IBeldazaGroundSensorName))
				return false;
			var name = (IBeldazaGroundSensorName)obj;
			return StationName == name.StationName && MeasurementType == name.MeasurementType;
		}

		public override int GetHashCode()
		{
			// The hash uses both parts that Equals compares. Changing either part through the edit
			// interface changes the hash, so an instance must not be edited while it is a key in a
			// hash-based collection.
			return StationName.GetHashCode() ^ MeasurementType.GetHashCode();
		}
	}
}
