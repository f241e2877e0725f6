/*
 * Holds one ISmartRow, which is either passed in or newly created by the database element and
 * filled from an ESRI row buffer.
 */
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Dataset
{
    public abstract class SmartRowProvider : ISmartRowProvider
    {
        protected SmartRowProvider(ISmartRow row)
        {
            Row = row;
        }

        protected SmartRowProvider(IRowBuffer esriRow, IDatabaseElement element)
        {
            Row = element.CreateNewRow();
            Row.FromRowBuffer(esriRow);
        }

        public ISmartRow Row { get; protected set; }

    }
}
