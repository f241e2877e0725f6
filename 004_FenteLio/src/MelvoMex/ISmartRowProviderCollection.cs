using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Collection of row providers tied to one database element.
    /// </summary>
    public interface ISmartRowProviderCollection<T>: ISmartList<T> where T : ISmartRowProvider 
    {
        IDatabaseElement Element { get; }
        /// <summary>
        /// shallowClone controls whether items are shared or copied.
        /// </summary>
        ISmartRowProviderCollection<T> Clone(bool shallowClone);
        /// <summary>
        /// Returns a collection holding only the items with the given status.
        /// </summary>
        ISmartRowProviderCollection<T> CollectRowsOfStatus(SmartRowStatus status);
        /// <summary>
        /// Query filter for the rows of this collection's element.
        /// </summary>
        IQueryFilter MakeStandardQuery();
        /// <summary>
        /// Finds an item by its object id.
        /// </summary>
        T GetByOID(int oid);
        /// <summary>
        /// Name of the field that holds item ids.
        /// </summary>
        string IdFieldBeldazaName { get; set; }

        /// <summary>
        /// Applies all pending row changes.
        /// </summary>
        void ApplyAllRows();

        /// <summary>
        /// Checks for any unsaved modifications in rows that belongs to the collection
        /// </summary>
        /// <returns>True if any updates were detected.</returns>
        bool CheckIfCollectionHasBeenUpdated();
        /// <summary>
        /// Removes the items matched by selector and puts the replacement items in their place.
        /// </summary>
        void ReplaceItems(Predicate<T> selector, IEnumerable<T> replacementItems);
    }
}
