using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Dataset interface for dependent BELDAZA data. Dependent means these kind 
    /// of data belongs to parent table. 
    /// </summary>
    public interface ISmartDependentSpecificObjectDataset : ISmartRowProviderDataset, IDisposable
    {
        /// <summary>
        /// An event that is raised when item originally related to parent item is added or deleted
        /// </summary>
        event EventHandler EditableItemsModified;

        /// <summary>
        /// Starts a scope for initializing editable items; disposing the returned object ends that
        /// scope.
        /// </summary>
        IDisposable BeginEditableItemsInitialize();

        /// <summary>
        /// Gets the id of a parent element related collections of this dataset edit id items for
        /// </summary>
        string EditableParentId { get; }

        /// <summary>
        /// Brings the editable items back in line with the stored items.
        /// </summary>
        void ReconcileEditableItems();

        /// <summary>
        /// Invoked when all parent items were deleted from the database
        /// </summary>
        void OnAllParentItemsRemoved();

        /// <summary>
        /// Invoked when the parent item with the specified names has been deleted
        /// </summary>
        /// <param name="id">An id of an item has been deleted</param>
        void OnParentItemRemoved(string id);

        /// <summary>
        /// Invoked when the parent item with the specified name has been renamed
        /// </summary>
        void OnParentItemRenamed(string oldId, string newId);
    }
}
