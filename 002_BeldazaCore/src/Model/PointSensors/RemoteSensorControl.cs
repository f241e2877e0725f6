/*
 * Specialises the point sensor control for remote sensors by supplying a map coordinate receiver
 * that writes picked coordinates into this control's nmX and nmY.
 */
using ESRI.ArcGIS.Geometry;
using FenteLio;
using Beldaza.Core.Properties;
using MelvoMex.Gui;

namespace Beldaza.Core.Model.PointSensors
{
	public partial class RemoteSensorControl : PointSensorControl
	{
		private class MapCoordinateReciever : MapCoordinateRecieverForXyControl
		{
			public MapCoordinateReciever(RemoteSensorControl owner) : base(owner) {}

			/// <summary>
			/// The cast holds because the constructor accepts only a RemoteSensorControl as owner.
			/// </summary>
			protected override MelvoMex.Controls.SmartNumericControl XControl
			{
				get { return ((RemoteSensorControl)m_owner).nmX; }
			}

			protected override MelvoMex.Controls.SmartNumericControl YControl
			{
				get { return ((RemoteSensorControl)m_owner).nmY; }
			}
		}
	}
}
