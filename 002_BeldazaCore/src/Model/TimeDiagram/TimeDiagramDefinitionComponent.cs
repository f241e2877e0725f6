/*
 * Wraps one row that links a diagram, through DiagramId, to a sensor or catchment ID, together
 * with the source that says which kind it is. The same row can be wrapped either as a smart row or
 * as a raw row buffer with its element.
 */
using MelvoMex.Dataset.Parameters;
using System.Diagnostics;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Model.TimeDiagram
{
	internal class TimeDiagramDefinitionComponent : 
        SmartParameterBuffer, ITimeDiagramDefinitionComponent
	{
		public TimeDiagramDefinitionComponent(ISmartRow row)
			: base(row)
		{ }

        public TimeDiagramDefinitionComponent(IRowBuffer esriRow, IDatabaseElement element)
            : base(esriRow, element)
        { }

		/// <summary>
		/// Holds the ID of the diagram this component belongs to. Catchment IDs are catchment
		/// names, so SensorId holds a name when the source is Catchment.
		/// </summary>
		public string DiagramId
		{
            [DebuggerStepThrough]
			get { return Row.GetRowValue<string>("DiagramId"); }
            [DebuggerStepThrough]
            set { SetRowValue("DiagramId", value); }
		}

		public string SensorId
		{
            [DebuggerStepThrough]
            get { return Row.GetRowValue<string>("SensorId"); }
            [DebuggerStepThrough]
            set { SetRowValue("SensorId", value); }
		}

		/// <summary>
		/// An empty Source column reads as Catchment, so older or partial rows are treated as
		/// computed values.
		/// </summary>
		public BeldazaDiagramValueSource ValueSource
		{
            [DebuggerStepThrough]
            get { return Row.GetNullableRowValue<BeldazaDiagramValueSource>("Source") ?? BeldazaDiagramValueSource.Catchment; }
            [DebuggerStepThrough]
			set { SetRowValue("Source", value); }
		}
	}
}
