/*
 * XML description of a database domain, given by its name, field type and named integer values.
 * The constructor and Initialize both make sure Values is a list, even if it was null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using FenteLio.MelvoMex;

namespace MelvoMex.Structure.Description
{
    [System.Serializable]
    public class DomainDefinition
    {
        #region Properties

        [XmlAttribute(AttributeName = "DatabaseName")]
        public string DatabaseName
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

        /// <summary>
        /// Serialized as a Values wrapper holding one Value entry per DomainValue.
        /// </summary>
        [XmlArray("Values")]
        [XmlArrayItem(ElementName = "Value", Type = typeof (DomainValue))]
        public List<DomainValue> Values
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        public DomainDefinition()
        {
            InitializeValues();
        }

        #endregion

        #region Public methods

        public void Initialize()
        {
            // Replaces only a null list; existing entries are kept as they are.
            if (Values == null)
            {
                InitializeValues();
            }
        }

        #endregion

        #region Private methods

        private void InitializeValues()
        {
            Values = new List<DomainValue>();
        }

        #endregion Private methods
    }
}
