using System;
using System.IO;
using System.Xml.Serialization;
using Beldaza.Core.Framework;

namespace Beldaza.Core.Settings.Xml
{
    /// <summary>
    /// Root of the settings file beldaza.xml: one element per settings group, all in the
    /// application's XML namespace, which the readers of the file look for as well.
    /// </summary>
    [Serializable]
    [XmlRoot("Beldaza", Namespace = BeldazaApplicationDescription.NAMESPACE)]
    public class BeldazaXmlSettings
    {
        [XmlElement("General")]
        public BeldazaXmlGeneralSettings General { get; set; }

        [XmlElement("Proxy")]
        public BeldazaXmlProxySettings Proxy { get; set; }

        [XmlElement("Raster")]
        public BeldazaXmlRasterSettings Raster { get; set; }

        [XmlElement("Historic")]
        public BeldazaXmlHistoricSettings Historic { get; set; }

        [XmlElement("Realtime")]
        public BeldazaXmlRealtimeSettings Realtime { get; set; }

        [XmlElement("Forecast")]
        public BeldazaXmlForecastSettings Forecast { get; set; }

        [XmlElement("Radolan")]
        public BeldazaXmlRadolanSettings Radolan { get; set; }

        [XmlElement("Cosmo")]
        public BeldazaXmlCosmoSettings Cosmo { get; set; }

        [XmlElement("RaingaugeData")]
        public BeldazaXmlRaingaugeDataSettings RaingaugeData { get; set; }

        /// <summary>
        /// Reads the settings file; Initialize must follow before the settings are used.
        /// </summary>
        public static BeldazaXmlSettings Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (BeldazaXmlSettings) new XmlSerializer(typeof(BeldazaXmlSettings)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes the settings file, replacing an existing one.
        /// </summary>
        public void Save(string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(BeldazaXmlSettings)).Serialize(stream, this);
            }
        }

        /// <summary>
        /// Rebuilds what is stored as text only, the spatial reference and the transformation.
        /// </summary>
        public void Initialize()
        {
            General.Initialize();
        }
    }
}
