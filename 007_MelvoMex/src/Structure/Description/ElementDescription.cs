/*
 * XML description of one database element: its names, geometry type, raster-catalog flag and field
 * collection. The constructor creates an empty FieldsDescription. Initialize replaces a null
 * collection and then initializes every field in it. StructureMappingConstructor uses
 * IsRasterCatalog to choose the element class it builds.
 */
using System.Xml.Serialization;
using FenteLio.MelvoMex;

namespace MelvoMex.Structure.Description
{
    [System.Serializable]
    public class ElementDescription
    {
        public ElementDescription()
        {
            InitializeFields();
        }

        #region Public properties

        /// <summary>
        /// Written as a single Fields element, not a list wrapper. The field entries live inside
        /// FieldsDescription.
        /// </summary>
        [XmlElement("Fields", typeof (FieldsDescription))]
        public FieldsDescription FieldCollection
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

        [XmlAttribute(AttributeName = "InternalName")]
        public string InternalName
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "LayerName")]
        public string LayerName
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "IsRasterCatalog")]
        public bool IsRasterCatalog
        {
            get;
            set;
        }

        /// <summary>
        /// The XML attribute is named ShapeType even though the property is GeometryType.
        /// </summary>
        [XmlAttribute(AttributeName = "ShapeType")]
        public ElementGeometryType GeometryType
        {
            get;
            set;
        }

        #endregion Public properties

        #region Public methods

        public void Initialize()
        {
            if (FieldCollection == null)
            {
                InitializeFields();
            }

            // Runs after the null check, so the collection always exists here, even when
            // deserialization left it null.
            FieldCollection.Initialize();
        }

        #endregion Public methods

        #region Private methods

        private void InitializeFields()
        {
            FieldCollection = new FieldsDescription();
        }

        #endregion Private methods
    }
}
