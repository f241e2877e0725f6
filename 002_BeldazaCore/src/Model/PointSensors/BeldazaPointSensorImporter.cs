/*
 * Imports point sensors from a semicolon-separated file chosen in a dialog and stores them in the
 * point sensor dataset. Import reads the dialog parameters, checks the file, and parses every row
 * after the header into a station and coordinates. It then creates one dataset item per row for
 * each chosen sensor kind and saves them all inside one editing operation. A cancelled dialog ends
 * the import silently. An empty file, a short row, a bad station name, a point outside the spatial
 * domain or an existing name throws ValidationException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core.Properties;
using MelvoMex.Editing;
using MelvoMex.FileSystem;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Model.PointSensors
{
	public class BeldazaPointSensorImporter
	{
		public BeldazaPointSensorDataDomain DataDomain { get; set; }
		public IBeldazaApplicationContext ApplicationContext { get; set; }

		public void Import()
		{
			Paramaters parameters = GetParametersFromDialog();
			// A null result means the dialog was not closed with OK, so nothing is read or
			// changed.
			if (parameters == null)
				return;

			if (string.IsNullOrEmpty(parameters.CsvFilePath))
				throw new ValidationException(Resources.NO_FILE_SPECIFIED);
			if (!FileSystemContext.Default.FileExists(parameters.CsvFilePath))
				throw new ValidationException(Resources.SPECIFIED_FILE_DOES_NOT_EXIST);

			// Parsing, adding and saving all run under the wait cursor. A ValidationException
			// thrown before SaveWithinOperation means no save is attempted.
			using (new WaitCursorHelper().Start(false))
			{
				PointSensorParameters[] newSensors = GetPointSensorsFromCsvUsingImportDialog(parameters.CsvFilePath);
				// A file that holds only the header line yields zero rows and is rejected here.
				if (newSensors.Length == 0)
					throw new ValidationException(Resources.FILE_DOES_NOT_CONTAIN_ANY_LINE_WITH_DATA);
				AddSensorsToDataset(newSensors, parameters);
				SaveWithinOperation();
			}
		}

		private void AddSensorsToDataset(PointSensorParameters[] newSensors, Paramaters parameters)
		{
			double xMin, xMax, yMin, yMax;
			// The allowed area is the domain of the dataset's spatial reference, and every row is
			// checked against it before its item is created.
			DataDomain.Dataset.Element.EsriSpatialReference.GetDomain(out xMin, out xMax, out yMin, out yMax);
            IEnvelope allowedDomain = new EnvelopeClass { XMin = xMin, XMax = xMax, YMin = yMin, YMax = yMax };

			foreach (var pointSensor in newSensors)
			{
				// Both flags can be set. In that case each row is added twice, once as a ground
				// sensor and once as a remote sensor with the Rainfall measurement type.
				if (parameters.ImportGroundSensors)
					AddSinglePointSensorToDataset(pointSensor, parameters.GroundSensorType, parameters.GroundMeasurementType, allowedDomain);
				if (parameters.ImportRemoteSensors)
					AddSinglePointSensorToDataset(pointSensor, BeldazaPointSensorType.RemoteSensor, BeldazaGroundMeasurementType.Rainfall, allowedDomain);
			}
		}

		private void AddSinglePointSensorToDataset(PointSensorParameters pointSensorParameters, 
			BeldazaPointSensorType sensorType, BeldazaGroundMeasurementType groundMeasurementType, IEnvelope allowedDomain)
		{
			// Station names must be exactly four characters long, so "AB1" or "ABCDE" throws.
			if (pointSensorParameters.Station.Length != 4)
				throw new ValidationException(Resources.THE_NAME_OF_STATION_MUST_HAVE_EXACTLY_FOUR_CHARACTERS);
			// The bounds are inclusive, so a point lying exactly on XMin or XMax passes.
			if (pointSensorParameters.X < allowedDomain.XMin || pointSensorParameters.X > allowedDomain.XMax ||
				pointSensorParameters.Y < allowedDomain.YMin || pointSensorParameters.Y > allowedDomain.YMax)
				throw new ValidationException(string.Format(Resources.POINT_IS_NOT_WITHIN_DOMAIN_OF_FEATURE_CLASS,
					pointSensorParameters.X, pointSensorParameters.Y, DataDomain.Dataset.Element.EsriFeatureClass.AliasName));
			
			var newSensor = DataDomain.Dataset.CreateNewItem();
			newSensor.Station = pointSensorParameters.Station;
			newSensor.X = pointSensorParameters.X;
			newSensor.Y = pointSensorParameters.Y;
			newSensor.SensorType = sensorType;
			newSensor.MeasurementType = groundMeasurementType;
			// This runs after every property is set, so Exists is queried with the Name the new
			// item will carry.
			ValidateSensor(newSensor);
			newSensor.Validate();
			// The shape is built directly in the dataset's spatial reference from the same X and Y
			// already validated.
			newSensor.Shape = GeometryUtils.CreatePoint(pointSensorParameters.X, pointSensorParameters.Y, DataDomain.Dataset.Element.EsriSpatialReference);
			
			DataDomain.Dataset.Items.Add(newSensor);
		}

		private void ValidateSensor(IBeldazaPointSensor newSensor)
		{
			if (DataDomain.Dataset.Exists(newSensor.Name))
				throw new ValidationException(MelvoMex.Properties.Resources.ITEM_EXISTS);
			if (!newSensor.X.HasValue || !newSensor.Y.HasValue)
                throw new ValidationException(Resources.NO_COORDINATES_ARE_SPECIFIED_FOR_POINT);
		}

		private void SaveWithinOperation()
		{
			var operation = SmartEditingOperation.Create(DataDomain.Dataset.Element.Workspace);
			operation.ApplicationContext = ApplicationContext;
			// If StartEditing, Save or StopEditing throws, the operation is aborted and the same
			// exception is rethrown with "throw;", which keeps its stack trace.
			try
			{
				operation.StartEditing();
				DataDomain.Save();
				operation.StopEditing(Resources.ADD_POINT_MEASUREMENT_OPERATION);
			}
			catch (Exception)
			{
				operation.AbortEditing();
				throw;
			}
		}

		private Paramaters GetParametersFromDialog()
		{
			using (var dialog = new ImportPointSensorsDialog())
			{
				dialog.ShowDialog(ApplicationContext.ApplicationWnd);
				if (dialog.DialogResult != DialogResult.OK)
					return null;
				return dialog.Parameters;
			}
		}

		private PointSensorParameters[] GetPointSensorsFromCsvUsingImportDialog(string filePath)
		{
			List<PointSensorParameters> newSensors = new List<PointSensorParameters>();
			string[] lines = File.ReadAllLines(filePath);
			for (int i = 1; i < lines.Length; i++)
			{
				// Columns beyond the third are ignored. An empty line splits into one element and
				// fails the column check.
				var words = lines[i].Split(new[] { ';' });
				if (words.Length < 3)
					throw new ValidationException(string.Format(Resources.NOT_ENOUGH_COLUMNS_IN_CSV_IN_LINE, i + 1));
				// Coordinates are parsed with the invariant culture, so "12.5" reads as twelve and
				// a half in any locale. A non-numeric value throws FormatException from Convert
				// rather than ValidationException.
				newSensors.Add(new PointSensorParameters
				                       	{ 
											Station = words[0],
											X = Convert.ToDouble(words[1], CultureInfo.InvariantCulture),
											Y = Convert.ToDouble(words[2], CultureInfo.InvariantCulture)
				                       	});
			}
			return newSensors.ToArray();
		}

		public class Paramaters
		{
			public string CsvFilePath;
			/// <summary>
			/// Both flags start true, so unless the dialog clears one, each row produces two items.
			/// </summary>
			public bool ImportGroundSensors = true;
			public bool ImportRemoteSensors = true;
			public BeldazaPointSensorType GroundSensorType;
			public BeldazaGroundMeasurementType GroundMeasurementType;
		}

		private class PointSensorParameters
		{
			public string Station { get; set; }

			public double X { get; set; }

			public double Y { get; set; }
		}
	}
}
