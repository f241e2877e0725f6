/*
 * XML form of the Cosmo settings, holding just one raster path.
 */
using System;
using System.Xml.Serialization;

namespace Beldaza.Core.Settings.Xml
{
    [Serializable]
    public class BeldazaXmlCosmoSettings
    {
        [XmlElement("RasterPath")]
        public string RasterPath { get; set; }
    }
}
