/*
 * XML form of the Radolan settings: a raster path, a raw data path and two URLs, one for recent
 * and one for historic data.
 */
using System;
using System.Xml.Serialization;

namespace Beldaza.Core.Settings.Xml
{
    [Serializable]
    public class BeldazaXmlRadolanSettings
    {
        [XmlElement("RasterPath")]
        public string RasterPath { get; set; }

        [XmlElement("RawDataPath")]
        public string RawDataPath { get; set; }

        [XmlElement("UrlRecent")]
        public string UrlRecent { get; set; }

        [XmlElement("UrlHistoric")]
        public string UrlHistoric { get; set; }
    }
}
