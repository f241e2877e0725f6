/*
 * Maps the Catchments element to catchment objects and refreshes the map after a save. Each new
 * row becomes a BeldazaCatchment. Nothing runs before a save. After a save, the catchment layer is
 * redrawn only if it exists and is visible.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Editing;
using MelvoMex.Utils;
using ESRI.ArcGIS.Carto;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Model.Catchments
{
    /// <summary>
    /// Dataset over the "Catchments" element that wraps each row in an BeldazaCatchment.
    /// </summary>
    internal sealed class BeldazaCatchmentDataset : SmartUniqueIdRowProviderDataset<IBeldazaCatchment>
    {
        public BeldazaCatchmentDataset(IDatabaseStructure structure) : base(structure)
		{
		}
		/// <summary>
		/// Called with a freshly created row, so each new dataset item is backed by its own row.
		/// </summary>
		protected override IBeldazaCatchment CreateNewItem(ISmartRow newItemRow)
		{
			return new BeldazaCatchment(newItemRow);
		}
        protected override string ElementName
        {
            get { return "Catchments"; }
        }
        /// <summary>
        /// Intentionally empty; saving needs no preparation for catchments.
        /// </summary>
        protected override void OnSaving()
        {}

        protected override void OnSaved()
        {
            IFeatureLayer layer = Element.EsriFeatureLayer;
            // A missing or hidden layer is skipped, since there is nothing on screen to redraw.
            if (layer != null && layer.Visible)
            {
                CurrentStructure.ApplicationContext.DefaultMapContext.Refresh(layer);
            }
        }
    }
}
