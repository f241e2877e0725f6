/*
 * XML description of one field: its internal and database names, alias, length, type, domain name
 * and a MustNotCreate flag. Initialize fills in a missing alias.
 */
using System.Xml.Serialization;
using FenteLio.MelvoMex;

namespace MelvoMex.Structure.Description
{
    [System.Serializable]
    public class FieldDescription : IFieldDescription
    {
        #region Public properties

        [XmlAttribute(AttributeName = "InternalName")]
        public string InternalName
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "DatabaseName")]
        public string DatabaseName
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "DatabaseAlias")]
        public string DatabaseAlias
        {
            get;
            set;
        }

        /// <summary>Длина поля </summary>
        [XmlAttribute(AttributeName = "Length")]
        public short Length
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "FieldType")]
        public ElementFieldType FieldType
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "MustNotCreate")]
        public bool MustNotCreate
        {
            get;
            set;
        }

        /// <summary>
        /// Holds a domain's name as text rather than a reference to a DomainDefinition.
        /// </summary>
        [XmlAttribute(AttributeName = "Domain")]
        public string Domain
        {
            get;
            set;
        }

        #endregion Public properties

        #region Public methods

        public void Initialize()
        {
            // A null or empty alias takes the database name. For example, alias "" and
            // DatabaseName "ROADS" give the alias "ROADS". A non-empty alias is left alone.
            if (string.IsNullOrEmpty(DatabaseAlias))
            {
                DatabaseAlias = DatabaseName;
            }
        }

        #endregion Public methods
    }
}
