/*
 * Changes the ToTime of a catalog item that is selected by its FromTime.
 * UpdateToTimeForLatestRaster targets the item with the greatest FromTime.
 * UpdateToTimeForPreviousRaster targets the greatest FromTime that the older-than condition
 * selects for the given time. TargetCatalogElement must be set before either call.
 */
using System;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;

using FenteLio.MelvoMex;

using MelvoMex.Dataset;
using MelvoMex.Utils;

namespace Beldaza.Core.Rain.Uploading
{
    internal class RasterCatalogItemToTimeUpdater
    {
        public IRasterCatalogElement TargetCatalogElement { get; set; }

        public void UpdateToTimeForLatestRaster(DateTime newToTime)
        {
            // An empty catalog has no item to change, so the method returns before any query.
            if (TargetCatalogElement.FeatureCount == 0)
            {
                return;
            }

            // DateTime.MinValue stands for "no FromTime found";
            // UpdateToTimeInItemWithFromTimeGiven then returns without a change.
            var fromTime = GdbUtils.GetValuesFromTable<DateTime>(TargetCatalogElement.EsriTable, GdbUtils.CreateQueryFilter(), TargetCatalogElement.Fields.FindEsriIndex("FromTime"), true)
                                   .DefaultIfEmpty(DateTime.MinValue)
                                   .Max();
            UpdateToTimeInItemWithFromTimeGiven(newToTime, fromTime);
        }

        public void UpdateToTimeForPreviousRaster(DateTime startTime)
        {
            if (TargetCatalogElement.FeatureCount == 0)
            {
                return;
            }

            // The same time is used both to filter the candidate rows and as the new ToTime.
            // Callers pass the new raster's start minus RASTERS_MINIMAL_DISTANCE.
            var fromTime = GdbUtils.GetValuesFromTable<DateTime>(TargetCatalogElement.EsriTable, GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.DateFieldIsOlderThanDate(TargetCatalogElement, "FromTime", startTime)), TargetCatalogElement.Fields.FindEsriIndex("FromTime"), true)
                                   .DefaultIfEmpty(DateTime.MinValue)
                                   .Max();
            UpdateToTimeInItemWithFromTimeGiven(startTime, fromTime);
        }

        private void UpdateToTimeInItemWithFromTimeGiven(DateTime newToTime, DateTime fromTime)
        {
            // Either no row was found, or the found FromTime equals DateTime.MinValue; in both
            // cases nothing is updated.
            if (fromTime == DateTime.MinValue)
            {
                return;
            }

            var queryFilter = GdbUtils.CreateQueryFilter(QueryConstructor.MakeFieldsList(TargetCatalogElement, true, false, "FromTime", "ToTime"), QueryConstructor.DateFieldIsEqualToDate(TargetCatalogElement, "FromTime", fromTime));
            using (var updateCursor = SmartRowCursor.MakeUpdateCursor(TargetCatalogElement.RasterCatalog as IFeatureClass, queryFilter))
            {
                // Every row with exactly this FromTime gets the new ToTime, so duplicates are all
                // updated.
                foreach (var feature in updateCursor.Rows)
                {
                    TargetCatalogElement.SetRowValue(feature, "ToTime", newToTime);
                    updateCursor.UpdateCurrent();
                }
            }
        }
    }
}
