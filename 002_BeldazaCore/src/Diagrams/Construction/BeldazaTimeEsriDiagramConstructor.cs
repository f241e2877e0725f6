/*
 * Builds the ESRI time-series graph for a time diagram, with one line series per catchment and per
 * point sensor in the definition. Every series reads the TimeDiagramValues table, filtered by
 * sensor id and value source and plotted as Quantity against Timestamp. Measurement types are
 * spread over two vertical axes: one type takes the left axis and every other type shares the
 * right. ConstructEsriDiagram runs SetupTimeSeries, which loads the sensors, assigns axes and adds
 * series, and then SetupAxes, which reads the axis map the first step filled. The definition,
 * graph and map are instance fields, so builds must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using Beldaza.Core.Model.PointSensors;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Utils;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs an ESRI diagram for Beldaza diagrams of type BeldazaTimeDiagram.
    /// </summary>
    internal class BeldazaTimeEsriDiagramConstructor : BeldazaEsriDiagramConstructor
    {
        private IDataGraphT m_esriDiagram;
        private ITimeDiagramDefinition m_diagramDefinition;
        /// <summary>
        /// Maps each measurement type present to LEFT_AXIS_INDEX or RIGHT_AXIS_INDEX. It is filled
        /// in SetupTimeSeries and read when curves are added and by SetupAxes.
        /// </summary>
        private Dictionary<BeldazaGroundMeasurementType, int> m_yAxesByMeasurementType;

        /// <summary>
        /// Constructs the ESRI diagram corresponding to the given diagram definition. The structure needs to be set.
        /// </summary>
        public override IDataGraphT ConstructEsriDiagram(IBeldazaDiagramDefinition diagramDefinition)
        {
            if (diagramDefinition == null)
            {
                throw new ArgumentNullException("diagramDefinition");
            }

            // A direct cast, so a definition that is not an ITimeDiagramDefinition fails with
            // InvalidCastException.
            return ConstructEsriDiagram((ITimeDiagramDefinition)diagramDefinition);
        }

        private IDataGraphT ConstructEsriDiagram(ITimeDiagramDefinition diagramDefinition)
        {
            m_diagramDefinition = diagramDefinition;

            m_esriDiagram = new DataGraphTClass();

            m_esriDiagram.GeneralProperties.Title = m_diagramDefinition.Title;
            m_esriDiagram.Name = m_diagramDefinition.Name;

            // Order matters: SetupTimeSeries fills m_yAxesByMeasurementType, which SetupAxes
            // iterates.
            SetupTimeSeries();
            SetupAxes();

            return m_esriDiagram;
        }

        private void SetupTimeSeries()
        {
            IDatabaseElement catchmentGraphElement = Structure["TimeDiagramValues"];

            // Loads only the sensors whose ids the definition lists; the dataset is disposed at
            // the end of this method.
            var pointSensors = new BeldazaPointSensorDataset(Structure);
            pointSensors.LoadItems(m_diagramDefinition.PointSensorIds);
            // The axis map must exist before any curve is added, because each curve looks up its
            // vertical axis in it.
            m_yAxesByMeasurementType = DistributeMeasurementsByAxes(pointSensors);

            // Catchment curves are added before sensor curves, so they come first in the graph's
            // series list.
            foreach ( string catchmentId in m_diagramDefinition.CatchmentIds )
            {
                AddCatchmentCurve(catchmentId, catchmentGraphElement);
            }

            foreach ( IBeldazaPointSensor i in pointSensors.Items )
            {
                AddPointMeasurementCurve(i, catchmentGraphElement);
            }

            // The legend is hidden only when exactly one series was added; with zero or two or
            // more it keeps its default visibility.
            if ( m_esriDiagram.SeriesCount == 1 )
            {
                m_esriDiagram.LegendProperties.Visible = false;
            }

            pointSensors.Dispose();
        }

        private Dictionary<BeldazaGroundMeasurementType, int> DistributeMeasurementsByAxes(IBeldazaPointSensorDataset pointSensorDataset)
        {
            var result = new Dictionary<BeldazaGroundMeasurementType, int>();

            // Sensors without a measurement type count as Rainfall. For example, types [null,
            // Temperature, null] give the set {Rainfall, Temperature}.
            var types = new HashSet<BeldazaGroundMeasurementType>( pointSensorDataset.Items.Select(i => i.MeasurementType ?? BeldazaGroundMeasurementType.Rainfall).Distinct());

            BeldazaGroundMeasurementType axis0Type;
            // Rainfall takes the left axis when there are any catchments (whose curves are
            // rainfall), no sensors at all, or any rainfall sensor. Otherwise the first type
            // enumerated from the set does. For example, with catchments and only Temperature
            // sensors, Rainfall goes left and Temperature right.
            if ( m_diagramDefinition.CatchmentIds.Count > 0 || types.Count == 0 || types.Contains(BeldazaGroundMeasurementType.Rainfall) )
            {
                axis0Type = BeldazaGroundMeasurementType.Rainfall;
            }
            else
            {
                axis0Type = types.First();
            }

            // Rainfall can be mapped even with no series of that type, such as when the definition
            // has neither catchments nor sensors; SetupAxes then still shows a titled left axis.
            result[axis0Type] = LEFT_AXIS_INDEX;

            // Every remaining type shares the right axis. With Rainfall, Temperature and
            // Intensity, both Temperature and Intensity map to RIGHT_AXIS_INDEX.
            foreach ( BeldazaGroundMeasurementType type in types )
            {
                if ( type != axis0Type )
                {
                    result[type] = RIGHT_AXIS_INDEX;
                }
            }

            return result;
        }

        private void AddCatchmentCurve(string catchmentId, IDatabaseElement catchmentGraphElement)
        {
            // Catchment values are plotted as rainfall, so they go on whichever axis Rainfall was
            // given.
            int yAxisIndex = GetYAxisIndex(BeldazaGroundMeasurementType.Rainfall);
            if ( yAxisIndex == NO_AXIS_INDEX )
            {
                return;
            }

            ISeriesProperties catchmentSeries = m_esriDiagram.AddSeries("line:vertical");

            catchmentSeries.InLegend = true;
            // The legend name comes from a resource template, with the catchment id as its
            // argument.
            catchmentSeries.Name = string.Format(Resources.RAINFALL_DIAGRAM_CATCHMENT_CURVE_TEMPLATE, catchmentId);
            catchmentSeries.SourceData = catchmentGraphElement.EsriTable;
            // Filtering on Source as well as SensorId keeps catchment rows apart from point sensor
            // rows that share the same id.
            catchmentSeries.WhereClause = QueryConstructor.And(QueryConstructor.FieldEquals(catchmentGraphElement, "SensorId", catchmentId),
                                                                QueryConstructor.FieldEquals(catchmentGraphElement, "Source", (int)BeldazaDiagramValueSource.Catchment));
            catchmentSeries.SetField(X_FIELD_INDEX, catchmentGraphElement.Fields.FindEsriName("Timestamp"));
            catchmentSeries.SetField(Y_FIELD_INDEX, catchmentGraphElement.Fields.FindEsriName("Quantity"));
            int index = -1;
            ((IDataSortSeriesProperties)catchmentSeries).AddSortingField(catchmentGraphElement.Fields.FindEsriName("Timestamp"), true, ref index);

            // Catchments use a dotted pen of width 4, which sets them apart from sensor lines of
            // width 2.
            catchmentSeries.PenProperties.Style = esriDataGraphTPenType.esriDGTPenDot;
            catchmentSeries.PenProperties.Width = 4;

            catchmentSeries.VerticalAxis = yAxisIndex;

            // Random.Next(255) returns 0 to 254, so each channel stays below 255, and nothing
            // prevents two series from getting the same colour.
            int rgb = GraphicalUtils.CreateColor(RandomGenerator.Next(255), RandomGenerator.Next(255), RandomGenerator.Next(255)).RGB;

            catchmentSeries.ColorType = esriGraphColorType.esriGCTCustom;
            catchmentSeries.CustomColor = rgb;

            ((ILineSeriesProperties)catchmentSeries).SymbolProperties.BorderProperties.Color = rgb;
            ((ILineSeriesProperties)catchmentSeries).SymbolProperties.BorderProperties.Visible = true;

            ((ILineSeriesProperties)catchmentSeries).SymbolProperties.Color = rgb;
            ((ILineSeriesProperties)catchmentSeries).SymbolProperties.Style = esriDataGraphTSymbolType.esriDGTSymCircle;
        }

        private void AddPointMeasurementCurve(IBeldazaPointSensor pointSensor, IDatabaseElement catchmentGraphElement)
        {
            // Untyped sensors are treated as Rainfall here, the same default used when the axis
            // map was built, so they find an axis.
            int yAxisIndex = GetYAxisIndex(pointSensor.MeasurementType ?? BeldazaGroundMeasurementType.Rainfall);

            if ( yAxisIndex == NO_AXIS_INDEX )
            {
                return;
            }

            ISeriesProperties pointSensorSeries = m_esriDiagram.AddSeries("line:vertical");

            pointSensorSeries.InLegend = true;
            pointSensorSeries.Name = string.Format(Resources.RAINFALL_DIAGRAM_POINT_MEASUREMENT_TEMPLATE, pointSensor.ID);
            pointSensorSeries.SourceData = catchmentGraphElement.EsriTable;
            // Source = PointSensor selects sensor rows, mirroring the catchment filter above.
            pointSensorSeries.WhereClause = QueryConstructor.And(QueryConstructor.FieldEquals(catchmentGraphElement, "SensorId", pointSensor.ID),
                                                                 QueryConstructor.FieldEquals(catchmentGraphElement, "Source", (int)BeldazaDiagramValueSource.PointSensor));
            pointSensorSeries.SetField(X_FIELD_INDEX, catchmentGraphElement.Fields.FindEsriName("Timestamp"));
            pointSensorSeries.SetField(Y_FIELD_INDEX, catchmentGraphElement.Fields.FindEsriName("Quantity"));
            int index = -1;
            ((IDataSortSeriesProperties)pointSensorSeries).AddSortingField(catchmentGraphElement.Fields.FindEsriName("Timestamp"), true, ref index);

            // Rain gauges are drawn dashed and every other sensor type solid.
            pointSensorSeries.PenProperties.Style = pointSensor.SensorType == BeldazaPointSensorType.RainGauge
                                                        ? esriDataGraphTPenType.esriDGTPenDash
                                                        : esriDataGraphTPenType.esriDGTPenSolid;
            pointSensorSeries.PenProperties.Width = 2;

            pointSensorSeries.VerticalAxis = yAxisIndex;

            int rgb = GraphicalUtils.CreateColor(RandomGenerator.Next(255), RandomGenerator.Next(255), RandomGenerator.Next(255)).RGB;

            pointSensorSeries.ColorType = esriGraphColorType.esriGCTCustom;
            pointSensorSeries.CustomColor = rgb;

            ((ILineSeriesProperties)pointSensorSeries).SymbolProperties.BorderProperties.Color = rgb;
            ((ILineSeriesProperties)pointSensorSeries).SymbolProperties.Color = rgb;
            ((ILineSeriesProperties)pointSensorSeries).SymbolProperties.BorderProperties.Visible = true;
            ((ILineSeriesProperties)pointSensorSeries).SymbolProperties.Style = esriDataGraphTSymbolType.esriDGTSymCircle;
        }

        /// <summary>
        /// Returns the mapped axis, or NO_AXIS_INDEX when the type has no entry, which makes the
        /// caller skip the curve.
        /// </summary>
        private int GetYAxisIndex(BeldazaGroundMeasurementType measurementType)
        {
            int result;
            if ( m_yAxesByMeasurementType.TryGetValue(measurementType, out result) )
            {
                return result;
            }
            return NO_AXIS_INDEX;
        }

        private void SetupAxes()
        {
            // All four axes are hidden first; afterwards only the bottom axis and the mapped Y
            // axes are turned back on, so the top axis stays hidden.
            int[] axesToCrop = new[] { TOP_AXIS_INDEX, BOTTOM_AXIS_INDEX, RIGHT_AXIS_INDEX, LEFT_AXIS_INDEX };

            foreach ( int axisToCrop in axesToCrop )
            {
                m_esriDiagram.get_AxisProperties(axisToCrop).Visible = false;
            }
            
            m_esriDiagram.get_AxisProperties(BOTTOM_AXIS_INDEX).Title = Resources.RAINFALL_DIAGRAM_X_NAME;
            // Bottom axis labels show month, day, hours and minutes.
            m_esriDiagram.get_AxisProperties(BOTTOM_AXIS_INDEX).DateTimeFormat = "MM.dd HH:mm";
            m_esriDiagram.get_AxisProperties(BOTTOM_AXIS_INDEX).Visible = true; //pokaži os s donje strane

            // Each mapped type titles its axis. When several types share the right axis, the type
            // enumerated last sets its title.
            foreach ( var kvp in m_yAxesByMeasurementType )
            {
                m_esriDiagram.get_AxisProperties(kvp.Value).Title = GetTitleByMeasurementType(kvp.Key);
                m_esriDiagram.get_AxisProperties(kvp.Value).Visible = true;
            }
        }

        /// <summary>
        /// Only four measurement types have axis titles; any other value throws, which aborts
        /// SetupAxes for the whole graph.
        /// </summary>
        private string GetTitleByMeasurementType(BeldazaGroundMeasurementType measurementType)
        {
            switch ( measurementType )
            {
                case BeldazaGroundMeasurementType.Rainfall:
                    return Resources.DIAGRAM_RAINFALL_AXIS_NAME;

                case BeldazaGroundMeasurementType.Intensity:
                    return Resources.DIAGRAM_INTENSITY_AXIS_NAME;

                case BeldazaGroundMeasurementType.Temperature:
                    return Resources.DIAGRAM_TEMPERATURE_AXIS_NAME;

                case BeldazaGroundMeasurementType.Reflectivity:
                    return Resources.DIAGRAM_REFLECTIVITY_AXIS_NAME;

                default:
                    throw new ArgumentOutOfRangeException("measurementType");
            }
        }
    }
}
