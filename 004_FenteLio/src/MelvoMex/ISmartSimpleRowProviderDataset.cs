/*
 * Dataset with an item collection, a separate ActualItems sequence, and item construction.
 */
using System.Collections.Generic;

namespace FenteLio.MelvoMex
{
    public interface ISmartSimpleRowProviderDataset<T> : ISmartRowProviderDataset, IObjectConstructorFactory<T> where T: ISmartRowProvider
    {   
        ISmartRowProviderCollection<T> Items { get; }
        IEnumerable<T> ActualItems { get; }
    }
}
