using System.Xml.Serialization;
using MelvoMex.Utils;

namespace Beldaza.Core.Structure.Description
{
    /// <summary>
    /// Class provides the functionality to serialize a <see cref="BeldazaStructureDescription"/>.
    /// </summary>
    class DatabaseStructureDescriptionSerializer : UsualXmlSerializer<BeldazaStructureDescription>
    {
    }
}
