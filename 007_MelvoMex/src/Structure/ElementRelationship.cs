/*
 * Resolves one relationship definition's primary and secondary table and field names into
 * structure elements and their fields; Attach and TryAttach differ only in how a missing primary
 * table is handled.
 */
using FenteLio.MelvoMex;

namespace MelvoMex.Structure
{
    public class ElementRelationship : IElementRelationship
    {
        public ElementRelationship(IRelationshipDefinition relationshipDefinition, IDatabaseStructure databaseStructure)
        {
            RelationshipDefinition = relationshipDefinition;
            Structure = databaseStructure;
        }

        private IDatabaseStructure Structure { get; set; }

        public IRelationshipDefinition RelationshipDefinition { get; private set; }
        
        public IDatabaseElement PrimaryElement { get; private set; }
        public IElementField PrimaryField { get; private set; }

        public IDatabaseElement SecondaryElement { get; private set; }
        public IElementField SecondaryField { get; private set; }

        /// <summary>
        /// Tables are looked up through the structure's case-insensitive indexer, and fields
        /// through the element's field indexer. An unknown primary table leaves PrimaryElement
        /// null, and the next line throws NullReferenceException. An unknown secondary table leaves
        /// both secondary values null.
        /// </summary>
        public void Attach()
        {
            PrimaryElement = Structure[RelationshipDefinition.PrimaryTable];
            PrimaryField = PrimaryElement.Fields[RelationshipDefinition.PrimaryField];

            SecondaryElement = Structure[RelationshipDefinition.SecondaryTable];
            if (SecondaryElement != null)
            {
                SecondaryField = SecondaryElement.Fields[RelationshipDefinition.SecondaryField];
            }
        }

        /// <summary>
        /// Unknown tables or fields leave the matching properties null instead of throwing.
        /// </summary>
        public void TryAttach()
        {
            PrimaryElement = Structure[RelationshipDefinition.PrimaryTable];
            if (PrimaryElement != null)
            {
                PrimaryField = PrimaryElement.Fields[RelationshipDefinition.PrimaryField];
            }

            SecondaryElement = Structure[RelationshipDefinition.SecondaryTable];
            if (SecondaryElement != null)
            {
                SecondaryField = SecondaryElement.Fields[RelationshipDefinition.SecondaryField];
            }
        }
    }
}
