/*
 * Presents one row of the point sensor dataset as a typed object: each property reads or writes a
 * column through the base SmartParameter, and Shape goes straight to the row geometry. Setting
 * Station, MeasurementType or SensorType rebuilds Name from the station plus a sensor-type suffix
 * and a measurement-type suffix, and Name also serves as the item ID. Validate and
 * CreateGroundSensorName check that the fields a sensor needs are set before it is used.
 */
using System;
using System.Diagnostics;

using ESRI.ArcGIS.Geometry;

using FenteLio;
using FenteLio.MelvoMex;

using MelvoMex.Dataset.Parameters;
using MelvoMex.Gui;
using MelvoMex.Utils;

using Beldaza.Core.Properties;
using Beldaza.Core.Structure.Description;

namespace Beldaza.Core.Model.PointSensors
{
	public class BeldazaPointSensor : SmartParameter, IBeldazaPointSensor
	{
		public BeldazaPointSensor(ISmartRow row)
			:
			base(row)
		{

		}

		public string Name
		{
			[DebuggerStepThrough]
			get
			{
				return Row.GetRowValue<string>("Name");
			}

			[DebuggerStepThrough]
			set
			{
				SetRowValue("Name", value);
			}
		}

		public string Description
		{
			[DebuggerStepThrough]
			get
			{
				return Row.GetRowValue<string>("Description");
			}
			[DebuggerStepThrough]
			set
			{
				SetRowValue("Description", value);
			}
		}

		public string Station
		{
			[DebuggerStepThrough]
			get
			{
				return Row.GetRowValue<string>("Station");
			}

			[DebuggerStepThrough]
			set
			{
				SetRowValue("Station", value);
				// Name is rebuilt on every station change, so a name written directly through Name
				// or AssignId is overwritten here.
				UpdateName();
			}
		}

		public BeldazaGroundMeasurementType? MeasurementType
		{
			[DebuggerStepThrough]
			get
			{
				return Row.GetNullableRowValue<BeldazaGroundMeasurementType>("MeasurementType");
			}

			[DebuggerStepThrough]
			set
			{
				SetRowValue("MeasurementType", value);				
				UpdateName();
			}
		}

		public BeldazaPointSensorType SensorType
		{
			[DebuggerStepThrough]
			get
			{
				// A null column reads as RemoteSensor. Setting RemoteSensor stores null back in the column.
				var value = Row.GetNullableRowValue<BeldazaPointSensorType>(StructureConstants.PointSensors.SENSOR_TYPE);
				return value ?? BeldazaPointSensorType.RemoteSensor;
			}

			[DebuggerStepThrough]
			set
			{
				if (value == BeldazaPointSensorType.RemoteSensor)
				{
					SetRowValue<BeldazaPointSensorType?>(StructureConstants.PointSensors.SENSOR_TYPE, null);
					// Every switch to RemoteSensor also sets MeasurementType to Rainfall; that
					// setter already rebuilds Name while SensorType reads as RemoteSensor, and the
					// call below rebuilds it again with the same result.
					MeasurementType = BeldazaGroundMeasurementType.Rainfall;
				}
				else
				{
					SetRowValue(StructureConstants.PointSensors.SENSOR_TYPE, value);
				}
				
				UpdateName();
			}
		}

		public double? X
		{
			[DebuggerStepThrough]
			get
			{
				return Row.GetNullableRowValue<double>("X");
			}

			[DebuggerStepThrough]
			set
			{
				SetRowValue("X", value);
			}
		}

		public double? Y
		{
			[DebuggerStepThrough]
			get
			{
				return Row.GetNullableRowValue<double>("Y");
			}

			[DebuggerStepThrough]
			set
			{
				SetRowValue("Y", value);
			}
		}

		public IPoint Shape
		{
			[DebuggerStepThrough]
			get
			{
				// The as cast returns null when the row has no geometry or its geometry is not a
				// point.
				return Row.Shape as IPoint;
			}

			[DebuggerStepThrough]
			set
			{
				Row.Shape = value;
			}
		}

		public override string ID
		{
			get
			{
				// ID and Name share one column, so AssignId and UpdateName write the same value.
				return Name;
			}
		}

		public override void AssignId(string newId)
		{
			Name = newId;
		}

		private void UpdateName()
		{
			// Example: Station "ST1", SensorType RainGauge and MeasurementType Rainfall give
			// "ST1_RS_R", while a remote sensor with Rainfall gives "ST1_RA_R"; a null Station
			// concatenates as empty, leaving only the suffixes.
			Name = Station + GetSensorTypeSuffix() + GetMeasurementTypeSuffix();
		}

		private string GetSensorTypeSuffix()
		{
			switch (SensorType)
			{
				case BeldazaPointSensorType.RemoteSensor:
					{
						return REMOTE_SENSOR_SUFFIX;						
					}

				case BeldazaPointSensorType.RainGauge:
					{
						return RAINGAUGE_SENSOR_SUFFIX;
					}

				case BeldazaPointSensorType.Disdrometer:
					{
						return DISDROMETER_SENSOR_SUFFIX;
					}

				case BeldazaPointSensorType.AutomaticWeatherStation:
					{
						return AUTOMATIC_WEATHER_STATION_SENSOR_SUFFIX;						
					}

				// Any sensor type without a suffix throws here, so every setter
				// that calls UpdateName throws for such a type.
				default:
					{
						throw new ArgumentOutOfRangeException();
					}				
			}
		}

		public const string REMOTE_SENSOR_SUFFIX = "_RA";
		public const string RAINGAUGE_SENSOR_SUFFIX = "_RS";
		public const string DISDROMETER_SENSOR_SUFFIX = "_RD";
		public const string AUTOMATIC_WEATHER_STATION_SENSOR_SUFFIX = "_AS";

		private string GetMeasurementTypeSuffix()
		{
			if (MeasurementType != null)
			{
				switch (MeasurementType.Value)
				{
					case BeldazaGroundMeasurementType.Rainfall:
						{
							return RAINFALL_UNIT_SUFFIX;
						}

					case BeldazaGroundMeasurementType.Intensity:
						{
							return INTENSITY_UNIT_SUFFIX;
						}

					case BeldazaGroundMeasurementType.Reflectivity:
						{
							return REFLECTIVITY_UNIT_SUFFIX;
						}

					case BeldazaGroundMeasurementType.Temperature:
						{
							return TEMPERATURE_UNIT_SUFFIX;
						}
				}
			}

			// A null measurement type, or a value not listed above, adds no suffix, so a RainGauge
			// at station ST1 with no measurement type is named "ST1_RS".
			return string.Empty;
		}

		public const string RAINFALL_UNIT_SUFFIX = "_R";
		public const string INTENSITY_UNIT_SUFFIX = "_RH";
		public const string REFLECTIVITY_UNIT_SUFFIX = "_Z";
		public const string TEMPERATURE_UNIT_SUFFIX = "_T";


		public IBeldazaGroundSensorName CreateGroundSensorName()
		{
			if (MeasurementType == null)
			{
				// Only the measurement type is checked here; an empty Station is not rejected
				// until Validate.
				throw new Exception("Not a ground sensor");
			}

			var result = new BeldazaGroundSensorName(Station, (BeldazaGroundMeasurementType)MeasurementType);
			return result;
		}

		public void Validate()
		{
			if (string.IsNullOrEmpty(Station))
			{
				throw new ValidationException(Resources.STATION_NAME_IS_NOT_SPECIFIED);					
			}

			// Remote sensors pass with no measurement type; every other sensor type needs one.
			if (SensorType != BeldazaPointSensorType.RemoteSensor)
			{
				if (MeasurementType == null)
				{
					throw new ValidationException(Resources.GROUND_MEASUREMENT_TYPE_IS_NOT_SPECIFIED);
				}
			}
		}
	}
}
