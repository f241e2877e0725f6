/*
 * Dataset of point sensor rows. Each new row is wrapped in a BeldazaPointSensor, and the element
 * is named "PointSensors". After a save, the map layer is redrawn if it is shown.
 */
using FenteLio;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using MelvoMex.Dataset.Parameters;


namespace Beldaza.Core.Model.PointSensors
{
    sealed class BeldazaPointSensorDataset : SmartParentObjectDataset<IBeldazaPointSensor>, IBeldazaPointSensorDataset
    {
        #region Constructor. Properties.
        public BeldazaPointSensorDataset(IDatabaseStructure structure):base(structure)
        {            
        }
        #endregion

        #region Initialization. Loading/saving.

        protected override IBeldazaPointSensor CreateNewItem(ISmartRow newItemRow)
        {
            return new BeldazaPointSensor(newItemRow);
        }

        protected override void OnSaving()
        {

        }

        protected override void OnSaved()
        {
            var layer = Element.EsriFeatureLayer;
            // The refresh is skipped when the element has no feature layer or the layer is hidden.
            if (layer != null && layer.Visible)
            {
                CurrentStructure.ApplicationContext.DefaultMapContext.Refresh(layer);
            }
        }


        #endregion


        protected override string ElementName
        {
            get { return "PointSensors"; }
        }
    }
}
