/*
 * XML form of the forecast settings: a forecast and a realtime raster path plus three period
 * durations kept as integers. The integer properties are named in minutes, while their element
 * names drop that suffix.
 */
using System;
using System.Xml.Serialization;
using FenteLio;

namespace Beldaza.Core.Settings.Xml
{
    [Serializable]
    public class BeldazaXmlForecastSettings
    {
        [XmlElement("ForecastRasterPath")]
        public string ForecastRasterPath { get; set; }

        [XmlElement("RealtimeRasterPath")]
        public string RealtimeRasterPath { get; set; }

        [XmlElement("RealtimeRasterPeriodDuration")]
        public int RealTimeRasterPeriodDurationInMinutes { get; set; }

        [XmlElement("ForecastRasterPeriodDuration")]
        public int ForecastRasterPeriodDurationInMinutes { get; set; }

        [XmlElement("DiagramPeriodDuration")]
        public int DiagramPeriodDurationInMinutes { get; set; }
    }
}
