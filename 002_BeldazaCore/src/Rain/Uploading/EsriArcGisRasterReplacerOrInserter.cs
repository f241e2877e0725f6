/*
 * Puts a raster into the catalog so that its time range fits between its neighbours. Before
 * inserting, the item that starts before the new raster is closed. An item with the same FromTime
 * is removed, and its ToTime is reused as the new raster's end. Otherwise the new raster ends just
 * before the next item's start. Only when neither case applies does the new raster keep the end
 * time passed to Upload.
 */
using System;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;

using Beldaza.Core.Properties;
using FenteLio.MelvoMex;

using MelvoMex.Dataset;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Rain.Uploading
{
    public class EsriArcGisRasterReplacerOrInserter : EsriGisRasterUploader
    {
        public EsriArcGisRasterReplacerOrInserter()
        {
            ToTimeUpdater = new RasterCatalogItemToTimeUpdater();
        }

        private RasterCatalogItemToTimeUpdater ToTimeUpdater { get; set; }

        protected override void UploadRasterDatasetToCatalog(IRasterDataset rasterDataset)
        {
            // Example with RASTERS_MINIMAL_DISTANCE d: uploading 10:10 between existing items at
            // 10:00 and 10:20 sets the 10:00 item's ToTime to 10:10 - d, and the new raster then
            // ends at 10:20 - d.
            UpdateToTimeForPreviousRaster(ValidityStart.Subtract(BeldazaAnimationRasterDataBatchUploader.RASTERS_MINIMAL_DISTANCE));

            // A null result means either that no item with the same FromTime exists, or that an
            // item existed but its ToTime was null. In both cases the next start is used.
            var rasterEndTime = TryRemoveRasterDatasetInCatalog();
            if (rasterEndTime == null)
            {
                rasterEndTime = GetNextStartInCatalog(ValidityStart);
                if (rasterEndTime != null)
                {
                    rasterEndTime = rasterEndTime.Value.Subtract(BeldazaAnimationRasterDataBatchUploader.RASTERS_MINIMAL_DISTANCE);
                }
            }

            // If there is neither an equal item nor a later item, ValidityEnd keeps the value
            // passed to Upload, which is the start plus the default span.
            if (rasterEndTime != null)
            {
                ValidityEnd = rasterEndTime.Value;
            }

            InsertRasterDatasetToCatalog(rasterDataset);
        }

        protected void UpdateToTimeForPreviousRaster(DateTime newToTime)
        {
            ToTimeUpdater.TargetCatalogElement = TargetCatalogElement;
            ToTimeUpdater.UpdateToTimeForPreviousRaster(newToTime);
        }

        private DateTime? TryRemoveRasterDatasetInCatalog()
        {
            // Matches items whose FromTime equals ValidityStart. Only the first match is deleted,
            // and its ToTime is returned.
            var queryFilter = GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.DateFieldIsEqualToDate(TargetCatalogElement, "FromTime", ValidityStart));
            using (var updateCursor = SmartRowCursor.MakeUpdateCursor(TargetCatalogElement.RasterCatalog as IFeatureClass, queryFilter))
            {
                foreach (var firstRow in updateCursor.Rows)
                {
                    var toTime = TargetCatalogElement.GetNullableRowValue<DateTime>(firstRow, "ToTime");
                    updateCursor.DeleteCurrent();
                    return toTime;
                }
            }

            return null;
        }

        private DateTime? GetNextStartInCatalog(DateTime rasterValidityStart)
        {
            // Takes the smallest non-null FromTime among the rows the younger-than condition
            // selects. DateTime.MaxValue marks an empty result, so a stored FromTime equal to
            // MaxValue also yields null.
            var queryFilter = GdbUtils.CreateQueryFilter(
                QueryConstructor.MakeFieldsList(TargetCatalogElement, true, false, "FromTime"),
                QueryConstructor.DateFieldIsYoungerToDate(TargetCatalogElement, "FromTime", rasterValidityStart));
            DateTime firstNotYoungerFrom;
            using (var searchCursor = SmartRowCursor.MakeSearchCursor(TargetCatalogElement.RasterCatalog as IFeatureClass, queryFilter, true))
            {
                firstNotYoungerFrom = searchCursor.Rows.Select(row => TargetCatalogElement.GetNullableRowValue<DateTime>(row, "FromTime"))
                                                  .Where(date => date.HasValue)
                                                  .Cast<DateTime>()
                                                  .DefaultIfEmpty(DateTime.MaxValue)
                                                  .Min();
                if (firstNotYoungerFrom == DateTime.MaxValue)
                {
                    return null;
                }
            }
            return firstNotYoungerFrom;
        }
    }
}
