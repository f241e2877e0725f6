/*
 * XML holder for an element's fields and the internal name of its id field. Initialize replaces a
 * null list and then initializes each field.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelvoMex.Structure.Description
{
    [System.Serializable]
    public class FieldsDescription
    {
        public FieldsDescription()
        {
            InitializeFields();
        }

        [XmlAttribute(AttributeName = "IdField")]
        public string IdFieldInternalName
        {
            get;
            set;
        }

        /// <summary>
        /// XmlElement with no wrapper, so each Field entry sits directly under the parent Fields
        /// element.
        /// </summary>
        [XmlElement(ElementName = "Field", Type = typeof (FieldDescription))]
        public List<FieldDescription> Fields
        {
            get;
            set;
        }

        public void Initialize()
        {
            if (Fields == null)
            {
                InitializeFields();
            }

            // Each field fills its alias from its database name if the alias is missing.
            foreach (FieldDescription field in Fields)
            {
                field.Initialize();
            }
        }

        private void InitializeFields()
        {
            Fields = new List<FieldDescription>();
        }
    }
}
