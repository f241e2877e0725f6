/*
 * A row-backed item that raises PropertyChanged and can be flagged modified.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    public interface ISmartParameterBuffer: ISmartRowProvider
    {
        event EventHandler PropertyChanged;

        void SetModified();
    }
}
