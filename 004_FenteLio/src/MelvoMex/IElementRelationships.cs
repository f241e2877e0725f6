using System.Collections.Generic;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// All relationships of a structure, found by their primary element.
    /// </summary>
    public interface IElementRelationships : IEnumerable<IElementRelationship>
    {
        void Add(IElementRelationship relationship);
        void Attach();
        void TryAttach();

        /// <summary>
        /// The relationships whose primary table has the given name; empty when there are none.
        /// </summary>
        IEnumerable<IElementRelationship> GetForPrimaryElement(string elementName);
    }
}
