namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Lets the mapping constructor fill a structure with its elements and relationships.
    /// </summary>
    public interface IDatabaseStructureEdit
    {
        void AddElement(IDatabaseElement element);
        void AddRelationship(IElementRelationship relationship);
    }
}
