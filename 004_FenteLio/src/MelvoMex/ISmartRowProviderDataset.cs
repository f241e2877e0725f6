/*
 * Loads and saves rows of one database element, raises Saved, and reports selected object ids.
 */
using System;
using System.Collections.Generic;

namespace FenteLio.MelvoMex
{
    public interface ISmartRowProviderDataset : IDisposable
    {
        IDatabaseElement Element { get; }
        void LoadData();
        void SaveData();
        event EventHandler Saved;
        IEnumerable<int> GetSelectedOids();
    }
}
