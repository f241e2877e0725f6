/*
 * Root of an XML-serialized description of a database structure, with lists of elements, domains
 * and relationships. The constructor creates empty lists. Initialize replaces any list that is
 * null with an empty one and initializes each element and domain. That work reaches each field,
 * which fills in a missing alias. Relationships only get the null check because they have no
 * Initialize.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelvoMex.Structure.Description
{
    public class DatabaseStructureDescription
    {
        #region Public properties

        /// <summary>
        /// Serialized as an Elements wrapper holding one Element entry per description.
        /// </summary>
        [XmlArray("Elements")]
        [XmlArrayItem("Element", typeof (ElementDescription))]
        public List<ElementDescription> Elements
        {
            get;
            set;
        }

        [XmlArray("Domains")]
        [XmlArrayItem("Domain", typeof (DomainDefinition))]
        public List<DomainDefinition> Domains
        {
            get;
            set;
        }

        [XmlArray("Relationships")]
        [XmlArrayItem("Relationship", typeof (RelationshipDefinition))]
        public List<RelationshipDefinition> Relationships
        {
            get;
            set;
        }

        #endregion Public properties

        #region Constructors

        public DatabaseStructureDescription()
        {
            InitializeElements();
            InitializeDomains();
            InitializeRelationships();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Repeated calls are harmless: each level only fills null lists or empty aliases.
        /// </summary>
        public void Initialize()
        {
            if (Elements == null)
            {
                InitializeElements();
            }

            // Each element ensures it has a field collection and initializes its fields.
            foreach (ElementDescription description in Elements)
            {
                description.Initialize();
            }

            if (Domains == null)
            {
                InitializeDomains();
            }

            foreach (DomainDefinition description in Domains)
            {
                description.Initialize();
            }

            // Relationships have no Initialize of their own, so only a null list is replaced.
            if (Relationships == null)
            {
                InitializeRelationships();
            }
        }

        #endregion

        #region Private methods

        private void InitializeElements()
        {
            Elements = new List<ElementDescription>();
        }

        private void InitializeDomains()
        {
            Domains = new List<DomainDefinition>();
        }

        private void InitializeRelationships()
        {
            Relationships = new List<RelationshipDefinition>();
        }

        #endregion Private methods
    }
}
