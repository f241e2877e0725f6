/*
 * Binds the structure description to a DatabaseMapping XML root in the application namespace;
 * documents with another root or namespace fail to deserialize.
 */
using System.Xml.Serialization;
using Beldaza.Core.Properties;
using MelvoMex.Structure.Description;
using MelvoMex.Utils;

namespace Beldaza.Core.Structure.Description
{
    [XmlRoot(
        ElementName = "DatabaseMapping", 
        IsNullable = false,
        Namespace = APPLICATION_XML_NAMESPACE)]
    public class BeldazaStructureDescription : DatabaseStructureDescription
    {
        public const string APPLICATION_XML_NAMESPACE = "http://www.evdania.de/BELDAZA";
    }
}
