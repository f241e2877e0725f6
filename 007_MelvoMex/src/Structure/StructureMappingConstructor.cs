/*
 * Fills an IDatabaseStructure from a DatabaseStructureDescription. Both properties must be set
 * before Construct, which throws InvalidOperationException otherwise. Construct adds one element
 * per description, either a raster catalog element or an ordinary one, and then one relationship
 * per definition. The structure is cast to IDatabaseStructureEdit for each addition.
 */
using FenteLio.MelvoMex;
using MelvoMex.Structure.Description;

namespace MelvoMex.Structure
{
    internal class StructureMappingConstructor
    {
        #region Public Properties

        public IDatabaseStructure Structure
        {
            get;
            set;
        }

        public DatabaseStructureDescription StructureDescription
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        public void Construct()
        {
            if (Structure == null)
            {
                throw new System.InvalidOperationException("Structure is not specified");
            }

            if (StructureDescription == null)
            {
                throw new System.InvalidOperationException("Structure description is not specified");
            }

            // Elements and Relationships must not be null; DatabaseStructureDescription's
            // constructor and Initialize supply empty lists.
            foreach (ElementDescription element in StructureDescription.Elements)
            {
                // The cast throws InvalidCastException if the structure does not implement
                // IDatabaseStructureEdit.
                var edit = (IDatabaseStructureEdit) Structure;

                edit.AddElement(CreateElement(element));
            }

            // Relationships are added only after every element.
            foreach (RelationshipDefinition definition in StructureDescription.Relationships)
            {
                var edit = (IDatabaseStructureEdit)Structure;

                edit.AddRelationship(CreateRelationship(definition));
            }
        }

        #endregion

        #region Private methods

        private IDatabaseElement CreateElement(ElementDescription elementDescription)
        {
            // The raster-catalog flag is the only thing that selects which element class is built;
            // both classes get the description and the structure.
            if (elementDescription.IsRasterCatalog)
            {
                return new RasterCatalogElement(elementDescription, Structure);
            }

            return new DatabaseElement(elementDescription, Structure);
        }

        private IElementRelationship CreateRelationship(IRelationshipDefinition relationshipDefinition)
        {
            return new ElementRelationship(relationshipDefinition, Structure);
        }

        #endregion
    }
}
