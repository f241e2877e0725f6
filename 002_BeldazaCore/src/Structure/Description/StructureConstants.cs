using System;

namespace Beldaza.Core.Structure.Description
{
    /// <summary>
    /// Provides declarations of constants used within 
    /// BELDAZA-Database structure description files
    /// and BELDAZA-Database Structure.
    /// </summary>
    public class StructureConstants
    {
        /// <summary>
        /// Declares constants of <c>Raster</c> element.
        /// </summary>
        public abstract class DynamicRasterCatalog
        {
            /// <summary>
            /// Name of the <c>Raster</c> feature dataset.
            /// </summary>
            public const string ELEMENT_NAME = "Raster";

            /// <summary>
            /// Name of the <c>Name</c> column.
            /// </summary>
            public const string NAME = "Name";

            /// <summary>
            /// Name of the <c>FromTime</c> column.
            /// </summary>
            public const string FROM_TIME = "FromTime";

            /// <summary>
            /// Name of <c>ToTime</c> column.
            /// </summary>
            public const string TO_TIME = "ToTime";

            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected DynamicRasterCatalog() { }
        }

        /// <summary>
        /// Declares constants of <c>PointSensors</c> element.
        /// </summary>
        public abstract class PointSensors
        {
            /// <summary>
            /// Name of <c>PointSensors</c> feature class.
            /// </summary>
            public const string ELEMENT_NAME = "PointSensors";

            /// <summary>
            /// Name of <c>Name</c> column.
            /// </summary>
            public const string NAME = "Name";

            /// <summary>
            /// Name of <c>Station</c> column.
            /// </summary>
            public const string STATION = "Station";

            /// <summary>
            /// Name of <c>MeasurementType</c> column.
            /// </summary>
            public const string MEASUREMENT_TYPE = "MeasurementType";

            /// <summary>
            /// Name of <c>SensorType</c> column.
            /// </summary>
            public const string SENSOR_TYPE = "SensorType";

            /// <summary>
            /// Name of <c>Description</c> column.
            /// </summary>
            public const string DESCRIPTION = "Description";

            /// <summary>
            /// Name of <c>X</c> column.
            /// </summary>
            public const string X = "X";

            /// <summary>
            /// Name of <c>Y</c> column.
            /// </summary>
            public const string Y = "Y";

            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected PointSensors() {}
        }

        /// <summary>
        /// Declares constants of &lt;c&gt;Catchments&lt;/c&gt; element.
        /// </summary>
        public abstract class Catchments
        {
            /// <summary>
            /// Name of <c>Catchments</c> feature class.
            /// </summary>
            public const string ELEMENT_NAME = "Catchments";

            /// <summary>
            /// Name of <c>Name</c> column.
            /// </summary>
            public const string NAME = "Name";


            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected Catchments() { }
        }

        /// <summary>
        /// Declares constants of <c>Diagrams</c> element.
        /// </summary>
        public abstract class Diagrams
        {
            /// <summary>
            /// Name of <c>Diagrams</c> feature class.
            /// </summary>
            public const string ELEMENT_NAME = "Diagrams";

            /// <summary>
            /// Name of <c>DiagramId</c> column.
            /// </summary>
            public const string DIAGRAM_ID = "DiagramId";

            /// <summary>
            /// Name of <c>Enabled</c> column.
            /// </summary>
            public const string ENABLED = "Enabled";
            
            /// <summary>
            /// Name of <c>Title</c> column.
            /// </summary>
            public const string TITLE = "Title";

            /// <summary>
            /// Name of <c>Type</c> column.
            /// </summary>
            public const string TYPE = "Type";

            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected Diagrams() { }
        }

        /// <summary>
        /// Declares constants of <c>TimeDiagramComponents</c> element.
        /// </summary>
        public abstract class TimeDiagramComponents
        {
            /// <summary>
            /// Name of <c>TimeDiagramComponents</c> feature class.
            /// </summary>
            public const string ELEMENT_NAME = "TimeDiagramComponents";

            /// <summary>
            /// Name of <c>DiagramId</c> column.
            /// </summary>
            public const string DIAGRAM_ID = "DiagramId";

            /// <summary>
            /// Name of <c>SensorId</c> column.
            /// </summary>
            public const string SENSOR_ID = "SensorId";

            /// <summary>
            /// Name of <c>Source</c> column.
            /// </summary>
            public const string SOURCE = "Source";

            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected TimeDiagramComponents() { }
        }

        /// <summary>
        /// Declares constants of <c>ScatterDiagramComponents</c> element.
        /// </summary>
        public abstract class ScatterDiagramComponents
        {
            /// <summary>
            /// Name of <c>ScatterDiagramComponents</c> feature class.
            /// </summary>
            public const string ELEMENT_NAME = "ScatterDiagramComponents";

            /// <summary>
            /// Name of <c>DiagramId</c> column.
            /// </summary>
            public const string DIAGRAM_ID = "DiagramId";

            /// <summary>
            /// Name of <c>SensorId</c> column.
            /// </summary>
            public const string SENSOR_ID = "SensorId";

            /// <summary>
            /// Name of <c>Source</c> column.
            /// </summary>
            public const string SOURCE = "Source";

            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected ScatterDiagramComponents() { }
        }

        /// <summary>
        /// Declares constants of <c>ScatterDiagramValues</c> element.
        /// </summary>
        public abstract class ScatterDiagramValues
        {
            /// <summary>
            /// Name of <c>ScatterDiagramValues</c> feature class.
            /// </summary>
            public const string ELEMENT_NAME = "ScatterDiagramValues";

            /// <summary>
            /// Name of <c>DiagramId</c> column.
            /// </summary>
            public const string DIAGRAM_ID = "DiagramId";
            
            /// <summary>
            /// Name of <c>Timestamp</c> column.
            /// </summary>
            public const string TIMESTAMP = "Timestamp";

            /// <summary>
            /// Name of <c>XQuantity</c> column.
            /// </summary>
            public const string X_QUANTITY = "XQuantity";

            /// <summary>
            /// Name of <c>YQuantity</c> column.
            /// </summary>
            public const string Y_QUANTITY = "YQuantity";

            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected ScatterDiagramValues() { }
        }

        /// <summary>
        /// Declares constants of <c>TimeDiagramValues</c> element.
        /// </summary>
        public abstract class TimeDiagramValues
        {
            /// <summary>
            /// Name of <c>TimeDiagramValues</c> feature class.
            /// </summary>
            public const string ELEMENT_NAME = "TimeDiagramValues";

            /// <summary>
            /// Name of <c>SensorId</c> column.
            /// </summary>
            public const string SENSOR_ID = "SensorId";

            /// <summary>
            /// Name of <c>Source</c> column.
            /// </summary>
            public const string SENSOR_NATURE = "Source";

            /// <summary>
            /// Name of <c>Timestamp</c> column.
            /// </summary>
            public const string TIMESTAMP = "Timestamp";

            /// <summary>
            /// Name of <c>Quantity</c> column.
            /// </summary>
            public const string QUANTITY = "Quantity";

            /// <summary>
            /// Protection of the constructor prevents
            /// users instantiating this class.
            /// </summary>
            protected TimeDiagramValues() { }
        }
    }
}
