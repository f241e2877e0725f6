/*
 * XML form of the historic settings. The raster, point measurement and diagram periods are each
 * stored as a start and an end DateTime, alongside raster and point measurement paths and a
 * symbology settings file path.
 */
using System;
using System.Xml.Serialization;

namespace Beldaza.Core.Settings.Xml
{
    [Serializable]
    public class BeldazaXmlHistoricSettings
    {
        [XmlElement("RasterPeriodStart")]
        public DateTime RasterPeriodStart { get; set; }

        [XmlElement("RasterPeriodEnd")]
        public DateTime RasterPeriodEnd { get; set; }

        [XmlElement("RasterPath")]
        public string RasterPath { get; set; }

        [XmlElement("PointMeasurementsPath")]
        public string PointMeasurementsPath { get; set; }

        /// <summary>
        /// The element name keeps the property's spelling, so renaming either one stops existing
        /// files from being read into it.
        /// </summary>
        [XmlElement("CummulativeSymbologySettingsFilePath")]
        public string CummulativeSymbologySettingsFilePath { get; set; }

        [XmlElement("DiagramPeriodStart")]
        public DateTime DiagramPeriodStart { get; set; }

        [XmlElement("DiagramPeriodEnd")]
        public DateTime DiagramPeriodEnd { get; set; }

        [XmlElement("PointMeasurementsPeriodStart")]
        public DateTime PointMeasurementsPeriodStart { get; set; }

        [XmlElement("PointMeasurementsPeriodEnd")]
        public DateTime PointMeasurementsPeriodEnd { get; set; }
    }
}
