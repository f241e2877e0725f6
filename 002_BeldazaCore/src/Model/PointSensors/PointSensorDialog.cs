/*
 * Runs a dialog for adding point sensors by hand and saving them to the sensor dataset. The nested
 * UiMediator keeps two unsaved default items, one remote and one ground, bound to the two editor
 * controls. The add buttons validate these defaults, swap in fresh ones, give the added items
 * point geometry from their X and Y, and put them in the dataset's item list. SaveAndRefresh then
 * saves the data domain inside one editing operation and refreshes the map and table of contents.
 * DataDomain and ApplicationContext must be set before the dialog loads, since Initialize reads
 * both.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;

using FenteLio;
using FenteLio.MelvoMex;

using MelvoMex.Dataset;
using MelvoMex.Dataset.DataDomain;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Editing;
using MelvoMex.Gui;
using MelvoMex.Utils;

using Beldaza.Core.Help;
using Beldaza.Core.Properties;

namespace Beldaza.Core.Model.PointSensors
{
	public partial class PointSensorDialog : StandardApplicationDialog
	{
		private readonly UiMediator m_mediator;

		public PointSensorDialog()
		{
			InitializeComponent();

			var mediator = new UiMediator(this);

			// Only the controls are attached here; the mediator's own Initialize runs in
			// DialogLoad, after the caller has set DataDomain and ApplicationContext.
			mediator.ListMediator =
				new DatasetSmartParameterListMediator<IBeldazaPointSensor>
					{
						DeleteButton = btnDelete,
						ItemsList = lbItems,
						NewNameDialogText = string.Empty
					};

			m_mediator = mediator;
		}

		protected override BeldazaHelpCode HelpCode
		{
			get
			{
				return BeldazaHelpCode.AddPointSensorsManually;
			}
		}

		public IBeldazaApplicationContext ApplicationContext { get; set; }

		public BeldazaPointSensorDataDomain DataDomain { get; set; }

		#region UI init and validation

		private void DialogLoad(object sender, EventArgs e)
		{
			// At design time DataDomain and ApplicationContext are unset, so Initialize would
			// fail.
			if (DesignMode)
			{
				return;
			}

			m_mediator.Initialize();

			// Subscribed after Initialize, so on a click this save runs after any Click handler
			// attached to the delete button earlier.
			btnDelete.Click += btnDelete_Click;
		}

		private void SaveAndRefresh(bool close = false)
		{
			try
			{
				SaveWithinOperation();

				ApplicationContext.DefaultMapContext.Refresh();
				ApplicationContext.RefreshToc();

				// Closing sits inside the try, so a failed save keeps the dialog open.
				if (close == true)
				{
					Close();
				}
			}
			catch (ValidationException exception)
			{
				CommonUtils.ShowWarningMessage(this, exception.Message);
			}
			catch (Exception exception)
			{
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			SaveAndRefresh(close: true);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			SaveAndRefresh();
		}

		private void SaveWithinOperation()
		{
			// The whole save runs in one editing operation, which is stopped with the
			// add-point-measurement label on success or aborted on failure.
			var operation = SmartEditingOperation.Create(DataDomain.Dataset.Element.Workspace);
			operation.ApplicationContext = ApplicationContext;

			try
			{
				operation.StartEditing();
				DataDomain.Save();
				operation.StopEditing(Resources.ADD_POINT_MEASUREMENT_OPERATION);
			}
			catch (Exception)
			{
				// Aborting before rethrowing leaves no editing session open; SaveAndRefresh then
				// reports the exception.
				operation.AbortEditing();
				throw;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		private class UiMediator : ParametersListMediator<IBeldazaPointSensor>
		{
			private readonly PointSensorDialog m_owner;
		
			public UiMediator(PointSensorDialog owner)
			{
				m_owner = owner;
			}

			private BeldazaPointSensorDataDomain DataDomain
			{
				get
				{
					return m_owner.DataDomain;
				}
			}

			private IBeldazaApplicationContext ApplicationContext
			{
				get
				{
					return m_owner.ApplicationContext;
				}
			}

			private Button AddGroundSensorButton
			{
				get
				{
					return m_owner.btnAddGroundSensor;
				}
			}

			private Button AddRemoteSensorButton
			{
				get
				{
					return m_owner.btnAddRemoteSensor;
				}
			}

			private Button AddBothSensorsButton
			{
				get
				{
					return m_owner.btnAddBoth;
				}
			}

			private GroundObservationSensorControl GroundSensorControl
			{
				get
				{
					return m_owner.ctrlGroundSensor;
				}
			}

			private RemoteSensorControl RemoteSensorControl
			{
				get
				{
					return m_owner.ctrlRemoteSensor;
				}
			}

			private IBeldazaPointSensor DefaultGroundSensor { get; set; }
			private IBeldazaPointSensor DefaultRemoteSensor { get; set; }

			public override void Initialize()
			{
				// Controls get the context and data domain before the defaults are created and the
				// controls initialize; Validate runs once the defaults exist, and the add-button
				// handlers are attached last, after base.Initialize.
				MaxIdLength = 8;
				Dataset = DataDomain.Dataset;

				RemoteSensorControl.ApplicationContext = GroundSensorControl.ApplicationContext = ApplicationContext;
				RemoteSensorControl.DataDomain = GroundSensorControl.DataDomain = DataDomain;

				InitializeRemoteSensor();
				InitializeGroundSensor();

				RemoteSensorControl.Initialize();
				GroundSensorControl.Initialize();

				Validate();

				base.Initialize();

				AddGroundSensorButton.Click += AddGroundSensorButtonOnClick;
				AddRemoteSensorButton.Click += AddRemoteSensorButtonOnClick;
				AddBothSensorsButton.Click += AddBothSensorsButtonOnClick;
			}

			private void InitializeRemoteSensor()
			{
				DefaultRemoteSensor = DataDomain.Dataset.CreateNewItem();
				DefaultRemoteSensor.SensorType = BeldazaPointSensorType.RemoteSensor;

				RemoteSensorControl.CurrentItem = DefaultRemoteSensor;
			}

			private void InitializeGroundSensor()
			{
				// Unsubscribing from the replaced default stops it from reaching the remote
				// control after it has gone into the dataset.
				if (DefaultGroundSensor != null)
				{
					DefaultGroundSensor.PropertyChanged -= DefaultGroundSensorOnPropertyChanged;
				}

				DefaultGroundSensor = DataDomain.Dataset.CreateNewItem();
				DefaultGroundSensor.SensorType = BeldazaPointSensorType.RainGauge;
				DefaultGroundSensor.MeasurementType = BeldazaGroundMeasurementType.Rainfall;

				DefaultGroundSensor.PropertyChanged += DefaultGroundSensorOnPropertyChanged;

				GroundSensorControl.CurrentItem = DefaultGroundSensor;
			}

			private void DefaultGroundSensorOnPropertyChanged(object sender, EventArgs eventArgs)
			{
				// Every property change on the ground default is handed to the remote control
				// through InitializeValuesByPrototype.
				RemoteSensorControl.InitializeValuesByPrototype(DefaultGroundSensor);
			}

			/// <summary>
			/// These empty overrides replace the base reactions, so nothing happens here when a
			/// list item or its properties change.
			/// </summary>
			protected override void OnListItemChanged(object sender, EventArgs e)
			{
				
			}

			protected override void OnListItemPropertyChanged(object sender, EventArgs e)
			{
				
			}

			private void AddRemoteSensorButtonOnClick(object sender, EventArgs eventArgs)
			{
				AddSensorsToDataset(DefaultRemoteSensor);
				// AddSensorsToDataset reports its own errors, so this save still runs after a
				// rejected add.
				m_owner.SaveAndRefresh();
			}

			private void AddGroundSensorButtonOnClick(object sender, EventArgs eventArgs)
			{
				AddSensorsToDataset(DefaultGroundSensor);
				m_owner.SaveAndRefresh();
			}

			private void AddBothSensorsButtonOnClick(object sender, EventArgs eventArgs)
			{
				AddSensorsToDataset(DefaultGroundSensor, DefaultRemoteSensor);
				m_owner.SaveAndRefresh();
			}

			private void AddSensorsToDataset(params IBeldazaPointSensor[] newSensors)
			{
				try
				{
					AddSensorsToDatasetUnsafe(newSensors);
				}
				catch (ValidationException validationException)
				{
					ApplicationContext.ShowInfoMessage(validationException.Message);
				}
				catch (Exception exception)
				{
					ApplicationContext.ShowErrorMessage(exception.ToString());
				}
			}

			private void AddSensorsToDatasetUnsafe(IBeldazaPointSensor[] newSensors)
			{
				// All sensors are checked before any is changed or added, so with two sensors a
				// failure on either adds neither.
				foreach (var newSensor in newSensors)
				{
					ValidateSensor(newSensor);
				}

				foreach (var newSensor in newSensors)
				{
					newSensor.Validate();
				}

				// Fresh defaults are bound to the controls first; the array still holds the old
				// items, which go into the dataset while the controls show new unsaved ones.
				InitializeRemoteSensor();
				InitializeGroundSensor();
				
				foreach (var newSensor in newSensors)
				{
					// X.Value and Y.Value are non-null here because ValidateSensor rejected
					// missing coordinates.
					newSensor.Shape = GeometryUtils.CreatePoint(newSensor.X.Value, newSensor.Y.Value,
						Dataset.Element.EsriSpatialReference);

					Dataset.Items.Add(newSensor);
				}

			}

			private void ValidateSensor(IBeldazaPointSensor newSensor)
			{
				// Name already carries the station and type suffixes, so a ground and a remote
				// sensor at one station, such as ST1_RS_R and ST1_RA_R, do not collide.
				if (Dataset.Exists(newSensor.Name))
				{
					throw new ValidationException(MelvoMex.Properties.Resources.ITEM_EXISTS);
				}

				if (newSensor.X == null || newSensor.Y == null)
				{
					throw new ValidationException(Resources.NO_COORDINATES_ARE_SPECIFIED_FOR_POINT);
				}
			}

			private void Validate()
			{
				// Runs after the defaults are created and before base.Initialize, so a missing
				// context, data domain, dataset, control or button stops initialization with an
				// exception.
				if (DefaultGroundSensor == null)
				{
					throw new InvalidOperationException("DefaultGroundSensor is undefined");
				}

				if (DefaultRemoteSensor == null)
				{
					throw new InvalidOperationException("DefaultRemoteSensor is undefined");
				}

				if (DataDomain == null)
				{
					throw new InvalidOperationException("DataDomain is undefined");
				}

				if (ApplicationContext == null)
				{
					throw new InvalidOperationException("ApplicationContext is undefined");
				}

				if (Dataset == null)
				{
					throw new InvalidOperationException("Dataset is undefined");
				}

				if (RemoteSensorControl == null)
				{
					throw new InvalidOperationException("DefaultRemoteSensor is undefined");
				}

				if (GroundSensorControl == null)
				{
					throw new InvalidOperationException("DefaultRemoteSensor is undefined");
				}

				if (AddGroundSensorButton == null)
				{
					throw new InvalidOperationException("DefaultRemoteSensor is undefined");
				}

				if (AddRemoteSensorButton == null)
				{
					throw new InvalidOperationException("DefaultRemoteSensor is undefined");
				}
			}
		}
		#endregion UI init and validation
	}
}
