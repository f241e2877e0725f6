namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A declared link from a primary element's field to a secondary element's field, resolved
    /// when attached.
    /// </summary>
    public interface IElementRelationship
    {
        IRelationshipDefinition RelationshipDefinition { get; }
        IDatabaseElement SecondaryElement { get; }
        IElementField SecondaryField { get; }

        /// <summary>
        /// Resolves both ends; throws when the primary element is missing.
        /// </summary>
        void Attach();

        /// <summary>
        /// Resolves what it can and leaves missing ends null.
        /// </summary>
        void TryAttach();
    }
}
