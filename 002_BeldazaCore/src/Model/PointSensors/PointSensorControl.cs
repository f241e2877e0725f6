/*
 * Base user control for editing one point sensor. It holds a mediator that binds controls to the
 * current item and a receiver that lets the user pick a location on the map. A derived control
 * must assign m_coordinateReceiver, tied to its own X and Y controls, before Initialize is called,
 * because Initialize uses that receiver directly.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Controls;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Model.PointSensors
{
	public class PointSensorControl : UserControl, IItemPresentingControl<IBeldazaPointSensor>
	{
		protected MapCoordinateRecieverForXyControl m_coordinateReceiver;
		protected readonly DataItemControlMediator<IBeldazaPointSensor> m_mediator = new DataItemControlMediator<IBeldazaPointSensor>();

		public PointSensorControl()
		{
			InitializeComponent();
		}

		public BeldazaPointSensorDataDomain DataDomain { get; set; }

		public IBeldazaApplicationContext ApplicationContext { get; set; }

		public IBeldazaPointSensor CurrentItem
		{
			get { return m_mediator.CurrentItem; }
			set { m_mediator.CurrentItem = value; }
		}

		protected abstract class MapCoordinateRecieverForXyControl : SmartMapCoordinateReceiver
		{
			protected readonly PointSensorControl m_owner;

			protected MapCoordinateRecieverForXyControl(PointSensorControl owner)
			{
				m_owner = owner;
			}

			protected override Guid GetCoordinateToolGuid()
			{
				return new Guid("DE98C319-4826-4b71-ABCA-F63A0FAB89AB");
			}

			protected override void ProcessMapPoint(IPoint point)
			{
				// The picked point is copied and projected into the dataset's spatial reference.
				// The X and Y controls are updated even when no item is current, while the
				// sensor's coordinates and shape change only when one is.
				var projectedPoint = GeometryUtils.Project(GeometryUtils.CreateCopy(point), m_owner.DataDomain.Dataset.Element.EsriSpatialReference);
				XControl.Value = projectedPoint.X;
				YControl.Value = projectedPoint.Y;
				IBeldazaPointSensor sensor = m_owner.m_mediator.CurrentItem;
				if (sensor == null)
					return;
				sensor.X = projectedPoint.X;
				sensor.Y = projectedPoint.Y;
				sensor.Shape = projectedPoint;
			}

			protected abstract SmartNumericControl XControl { get; }
			protected abstract SmartNumericControl YControl { get; }
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PointSensorControl
			//            
			this.Name = "PointSensorControl";
			this.ResumeLayout(false);
		}

		public virtual void Initialize()
		{
			m_coordinateReceiver.Context = ApplicationContext;
			m_coordinateReceiver.Initialize();
		}
	}
}
