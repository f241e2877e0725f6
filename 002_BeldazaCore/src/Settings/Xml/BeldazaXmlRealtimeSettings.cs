using System;
using System.Xml.Serialization;

namespace Beldaza.Core.Settings.Xml
{
    /// <summary>
    /// XML form of the realtime settings. Durations are stored as whole minutes under element
    /// names without the unit, as in the forecast settings.
    /// </summary>
    [Serializable]
    public class BeldazaXmlRealtimeSettings
    {
        [XmlElement("RasterPath")]
        public string RasterPath { get; set; }

        [XmlElement("PointMeasurementsPath")]
        public string PointMeasurementsPath { get; set; }

        [XmlElement("DiagramPeriodDuration")]
        public int DiagramDurationInMinutes { get; set; }

        [XmlElement("PointMeasurementsPeriodDuration")]
        public int PointMeasurementsPeriodDurationInMinutes { get; set; }

        [XmlElement("RasterPeriodDuration")]
        public int RasterPeriodDurationInMinutes { get; set; }
    }
}
