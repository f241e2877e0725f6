/*
 * XML description of a relationship between two tables, given by primary and secondary table and
 * field names stored as attributes.
 */
using System.Xml.Serialization;
using FenteLio.MelvoMex;

namespace MelvoMex.Structure.Description
{
    [System.Serializable]
    public class RelationshipDefinition : IRelationshipDefinition
    {
        [XmlAttribute(AttributeName = "PrimaryTable")]
        public string PrimaryTable
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "PrimaryField")]
        public string PrimaryField
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "SecondaryTable")]
        public string SecondaryTable
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "SecondaryField")]
        public string SecondaryField
        {
            get;
            set;
        }
    }
}
