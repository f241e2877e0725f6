using System;
using System.Xml.Serialization;

namespace Beldaza.Core.Settings.Xml
{
    /// <summary>
    /// XML form of the raster extent, named as in the header of an ESRI ASCII grid; one cell size
    /// stands for both directions.
    /// </summary>
    [Serializable]
    public class BeldazaXmlRasterSettings
    {
        [XmlElement("NCols")]
        public int NCols { get; set; }

        [XmlElement("NRows")]
        public int NRows { get; set; }

        [XmlElement("XLLCorner")]
        public double XLLCorner { get; set; }

        [XmlElement("YLLCorner")]
        public double YLLCorner { get; set; }

        [XmlElement("CellSize")]
        public double CellSize { get; set; }

        [XmlElement("NoDataValue")]
        public double NoDataValue { get; set; }
    }
}
