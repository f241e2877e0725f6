/*
 * Collects the relationships of a database structure and indexes each one by its primary and by
 * its secondary table name, so callers can find every relationship a table takes part in on either
 * side. Add keeps the list and both indexes in step. Attach and TryAttach forward to each
 * relationship in the order added. The lookup methods report which relationships exist for a
 * table, or for a table and field pair.
 */
using System.Collections;
using System.Collections.Generic;
using FenteLio.MelvoMex;
using System.Linq;

namespace MelvoMex.Structure
{
    public class ElementRelationships : IElementRelationships
    {
        private readonly List<IElementRelationship> m_relationships;
        private IDictionary<string, IList<IElementRelationship>> m_relationshipsByPrimaryElementName;
        private IDictionary<string, IList<IElementRelationship>> m_relationshipsBySecondaryElementName;

        public ElementRelationships(IDatabaseStructure structure)
        {
            m_relationships = new List<IElementRelationship>();
            // These maps use the default comparer, so table name keys here are case-sensitive,
            // unlike the structure's element lookup.
            m_relationshipsByPrimaryElementName = new Dictionary<string, IList<IElementRelationship>>();
            m_relationshipsBySecondaryElementName = new Dictionary<string, IList<IElementRelationship>>();
            Structure = structure;
        }

        /// <summary>
        /// There is no duplicate check; adding the same relationship twice lists it twice in the
        /// list and in both indexes.
        /// </summary>
        public void Add(IElementRelationship relationship)
        {
            m_relationships.Add(relationship);
            RegisterByPrimaryElement(relationship);
            RegisterBySecondaryElement(relationship);
        }

        private void RegisterBySecondaryElement(IElementRelationship relationship)
        {
            IList<IElementRelationship> relationships;
            if (!m_relationshipsBySecondaryElementName.TryGetValue(relationship.RelationshipDefinition.SecondaryTable, out relationships))
            {
                // Creates the bucket on first use and stores it before adding, so later
                // relationships on the same table append to the same list.
                relationships = m_relationshipsBySecondaryElementName[relationship.RelationshipDefinition.SecondaryTable] = new List<IElementRelationship>();
            }
            
            relationships.Add(relationship);
        }

        private void RegisterByPrimaryElement(IElementRelationship relationship)
        {
            IList<IElementRelationship> relationships;
            if (!m_relationshipsByPrimaryElementName.TryGetValue(relationship.RelationshipDefinition.PrimaryTable, out relationships))
            {
                relationships = m_relationshipsByPrimaryElementName[relationship.RelationshipDefinition.PrimaryTable] = new List<IElementRelationship>();
            }
            
            relationships.Add(relationship);
        }

        private IDatabaseStructure Structure { get; set; }

        public void Attach()
        {
            foreach (var relationship in m_relationships)
            {
                relationship.Attach();
            }
        }

        public void TryAttach()
        {
            foreach (var relationship in m_relationships)
            {
                relationship.TryAttach();
            }
        }

        public IEnumerator<IElementRelationship> GetEnumerator()
        {
            return m_relationships.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_relationships.GetEnumerator();
        }

        public IEnumerable<IElementRelationship> GetForPrimaryElement(string elementName)
        {
            if (!m_relationshipsByPrimaryElementName.ContainsKey(elementName))
            {
                return Enumerable.Empty<IElementRelationship>();
            }
            
            // Returns the stored list itself, which later Add calls extend.
            return m_relationshipsByPrimaryElementName[elementName];
        }

        public IEnumerable<IElementRelationship> GetForSecondaryElement(string elementName)
        {
            if (!m_relationshipsBySecondaryElementName.ContainsKey(elementName))
            {
                return Enumerable.Empty<IElementRelationship>();
            }
            
            return m_relationshipsBySecondaryElementName[elementName];
        }

        /// <summary>
        /// True when any relationship with elementName as its primary table names fieldName as its
        /// primary field. Both comparisons are ordinal and case-sensitive, and an unknown table
        /// gives false.
        /// </summary>
        public bool HasPrimaryKeyRelationship(string elementName, string fieldName)
        {
            return GetForPrimaryElement(elementName).Any(relationship => relationship.RelationshipDefinition.PrimaryField == fieldName);
        }

        public bool HasSecondaryKeyRelationship(string elementName, string fieldName)
        {
            return GetForSecondaryElement(elementName).Any(relationship => relationship.RelationshipDefinition.SecondaryField == fieldName);
        }
    }
}
