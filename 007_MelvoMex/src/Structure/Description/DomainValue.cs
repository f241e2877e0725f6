/*
 * One name and integer pair of a domain, both stored as XML attributes.
 */
using System.Xml.Serialization;

namespace MelvoMex.Structure.Description
{
    [System.Serializable]
    public class DomainValue
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "Value")]
        public int Value
        {
            get;
            set;
        }
    }
}
