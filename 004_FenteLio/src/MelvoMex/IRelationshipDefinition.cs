/*
 * Describes a link between two tables by naming the table and field on each side, with each of the
 * four names marked as an XML attribute of the same name.
 */
using System.Xml.Serialization;

namespace FenteLio.MelvoMex
{
    public interface IRelationshipDefinition
    {
        [XmlAttribute("PrimaryTable")]
        string PrimaryTable { get; set; }

        [XmlAttribute("PrimaryField")]
        string PrimaryField { get; set; }

        [XmlAttribute("SecondaryTable")]
        string SecondaryTable { get; set; }

        [XmlAttribute("SecondaryField")]
        string SecondaryField { get; set; }
    }
}
