using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using MelvoMex.Structure.Description;
using MelvoMex.Utils;
using XmlDeserializer = MelvoMex.Utils.UsualXmlDeserializer<Beldaza.Core.Structure.Description.BeldazaStructureDescription>;

namespace Beldaza.Core.Structure.Description
{
    /// <summary>
    /// This class can be used to create a default database structure
    /// description.
    /// </summary>
    class BeldazaStructureDescriptionFactory
    {
        private const string STRUCTURE_XML_PATH = "Beldaza.Core.Structure.Description.RasterCatalogDescription.xml";

        static BeldazaStructureDescription m_databaseDescription;

        /// <summary>
        /// Creates a default <see cref="DatabaseStructureDescription"/>
        /// and throws an exception if the default description is not available.
        /// </summary>
        /// <returns>The <see cref="DatabaseStructureDescription"/> or exception.</returns>
        public BeldazaStructureDescription CreateDatabaseDescription()
        {
            // The description is cached in a static field, so every factory instance shares one
            // deserialized object, loaded on first use; this lazy load is not synchronized.
            if (m_databaseDescription == null)
                m_databaseDescription = DeserializeElementDescription(STRUCTURE_XML_PATH, typeof(BeldazaStructureDescriptionFactory).Assembly);

            return m_databaseDescription;
        }

        // reading resource xml string
        private BeldazaStructureDescription DeserializeElementDescription(string resourcePath, Assembly assembly)
        {
            // The resource name must match the embedded resource's namespace-qualified name
            // exactly, or the stream is null.
            Stream resourceStream = assembly.GetManifestResourceStream(resourcePath);

            if (resourceStream == null)
                throw new NullReferenceException("Resource stream requested is null");

            var deserializer = new DatabaseStructureDescriptionDeserializer();
            deserializer.Open(resourceStream);
            return deserializer.Deserialize();
        }
    }
}
