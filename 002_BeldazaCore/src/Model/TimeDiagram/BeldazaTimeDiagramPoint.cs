/*
 * Reads and writes one time-diagram point stored in a row: sensor ID, value, timestamp and source.
 * Empty columns read as defaults instead of nulls: 0.0 for the value, DateTime.MinValue for the
 * time and Catchment for the source.
 */
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;
using System;
using System.Diagnostics;

namespace Beldaza.Core.Model.TimeDiagram
{
    internal class BeldazaTimeDiagramPoint : SmartParameterBuffer, IBeldazaTimeDiagramPoint
    {
        public BeldazaTimeDiagramPoint(ISmartRow row)
            : base(row)
        { }

        public BeldazaTimeDiagramPoint(IRowBuffer esriRow, IDatabaseElement element)
            : base(esriRow, element)
        { }

        public string SensorId
        {
            [DebuggerStepThrough]
            get { return Row.GetRowValue<string>("SensorId"); }
            [DebuggerStepThrough]
            set { SetRowValue("SensorId", value); }
        }

        /// <summary>
        /// Maps to the Quantity column, so an empty quantity reads as 0.0 and cannot be told apart
        /// from a real zero.
        /// </summary>
        public double Value
        {
            [DebuggerStepThrough]
            get { return Row.GetNullableRowValue<double>("Quantity") ?? 0.0; }
            [DebuggerStepThrough]
            set { SetRowValue("Quantity", value); }
        }

        public DateTime Timestamp
        {
            // An empty timestamp reads as DateTime.MinValue. Once such a point is added to a point
            // collection, it pulls that collection's StartTime down to MinValue.
            [DebuggerStepThrough]
            get { return Row.GetNullableRowValue<DateTime>("Timestamp") ?? DateTime.MinValue; }
            [DebuggerStepThrough]
            set { SetRowValue("Timestamp", value); }
        }

        /// <summary>
        /// An empty Source reads as Catchment, so the point is treated as a catchment value.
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
