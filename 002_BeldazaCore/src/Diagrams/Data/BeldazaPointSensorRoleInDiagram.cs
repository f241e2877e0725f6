/*
 * Wraps a point sensor for diagram use. Id and Shape are read from the sensor on each access. Two
 * sets, created empty, collect string entries for scatter and time diagrams.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    public class BeldazaPointSensorRoleInDiagram : IBeldazaPointSensorRoleInDiagram
    {
        public BeldazaPointSensorRoleInDiagram(IBeldazaPointSensor sensor)
        {
            Sensor = sensor;
            ScatterDiagrams = new HashSet<string>();
            TimeDiagrams = new HashSet<string>();
        }

        public string Id { get { return Sensor.ID; } }
        public IBeldazaPointSensor Sensor { get; private set; }
        public IPoint Shape { get { return Sensor.Shape; } }
        public HashSet<string> ScatterDiagrams { get; private set; }
        public HashSet<string> TimeDiagrams { get; private set; }
        /// <summary>
        /// True only for a non-null sensor whose measurement type is Rainfall. A null measurement
        /// type or any other type gives false.
        /// </summary>
        public bool IsAggregatable
        {
            get { return Sensor != null && Sensor.MeasurementType == BeldazaGroundMeasurementType.Rainfall; }
        }
    }
}
