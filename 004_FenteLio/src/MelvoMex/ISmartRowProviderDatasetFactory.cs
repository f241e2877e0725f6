/*
 * Creates datasets either by element name or by implementation type.
 */
using System;

namespace FenteLio.MelvoMex
{
    public interface ISmartRowProviderDatasetFactory
    {
        ISmartRowProviderDataset CreateDataset(string elementName);
        ISmartRowProviderDataset CreateDataset(Type implementationType);
    }
}
