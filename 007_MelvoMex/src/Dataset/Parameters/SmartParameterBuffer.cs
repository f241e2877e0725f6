/*
 * Wraps a row as a parameter and reports edits. SetRowValue writes a field only when the value
 * differs and then raises PropertyChanged. SetModified marks the row Modified unless it is already
 * Deleted.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartParameterBuffer : SmartRowProvider, ISmartParameterBuffer
    {
        protected SmartParameterBuffer(ISmartRow row) : base(row)
        {
        }

        protected SmartParameterBuffer(IRowBuffer esriRow, IDatabaseElement element) : base(esriRow, element)
        {

        }

        public event EventHandler PropertyChanged;

        protected void OnPropertyChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, EventArgs.Empty);
            }
        }

        public void SetModified()
        {
            // A deleted row keeps its Deleted status, so a later edit cannot bring it back to
            // life.
            if (Row.RowStatus != SmartRowStatus.Deleted)
            {
                Row.RowStatus = SmartRowStatus.Modified;
            }
        }

        protected void SetRowValue<T>(string internalFieldName, T value)
        {
            // An equal value causes neither a write nor an event, so reassigning the same value
            // triggers no change notifications.
            if (CommonUtils.AreObjectsEqual(Row[internalFieldName], value))
            {
                return;
            }
            Row[internalFieldName] = value;
            OnPropertyChanged();
        }
    }
}
