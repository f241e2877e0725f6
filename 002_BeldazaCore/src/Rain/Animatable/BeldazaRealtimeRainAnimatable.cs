/*
 * Realtime rain animation that keeps only the current window and shows the newest stored raster on
 * the map. Its updater keeps the latest dynamic raster. ValidateContents only removes rasters
 * older than the animation start and never fills gaps. When the animation starts and after each
 * upload, it scans the whole catalog for the greatest FromTime and passes that raster's dataset to
 * the project's map representation. File system errors during the initial upload are ignored.
 */
using System;
using System.Collections.Generic;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Rain.Uploading;
using Beldaza.Core.Validation;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Utils;

namespace Beldaza.Core.Rain.Animatable
{
    /// <summary>
    /// Encapsulates Realtime-Animation behavior
    /// </summary>
    internal class BeldazaRealtimeRainAnimatable : BeldazaDynamicRainAnimatable
    {
        #region Constructor

        public BeldazaRealtimeRainAnimatable()
        {
            DynamicRasterUpdater = new BeldazaLatestDynamicRasterUpdater { DefaultRasterTimeSpanProvider = this };
        }
        #endregion

        #region Validation
        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaRealtimeRainRasterAnimatableDefinition { SettingsEngine = Application.Settings };
        }

        protected override void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions)
        {
        }
        #endregion

        #region Synchronization

        protected override void ValidateContents()
        {
            var animationStart = Definition.GetAnimatableStart();
            var rainInterval = GetRainInterval();
            // Only old rasters are pruned; unlike the forecast animation, no missing files are
            // added here.
            if (rainInterval != null && rainInterval.Start < animationStart)
            {
                RemoveOldRastersWithinOperation(animationStart);
            }
        }
        public override void OnAnimationStart()
        {
            // The base runs first so the progressor exists before the map is updated.
            base.OnAnimationStart();

            // Load the most recent raster to map
            LoadMostCurrentRasterToMap(ElementToAnimate);
        }

        protected override void OnRasterFileUploaded(IBeldazaFileName fileName)
        {
            LoadMostCurrentRasterToMap(ElementToAnimate); 
        }

        private void LoadMostCurrentRasterToMap(IRasterCatalogElement rasterCatalogElement)
        {
            ESRI.ArcGIS.Geodatabase.IRasterDataset mostCurrentRaster = null;
            DateTime mostCurrent = DateTime.MinValue;
            // The null filter scans every row, so each upload rescans the whole catalog.
            using (var rowCursor = SmartRowCursor.MakeSearchCursor((ESRI.ArcGIS.Geodatabase.IFeatureClass)rasterCatalogElement.RasterCatalog, null, true))
            {
                foreach (var row in rowCursor.Rows)
                {
                    var dateTime = rasterCatalogElement.GetNullableRowValue<DateTime>(row, "FromTime");
                    // Rows without FromTime are skipped, and the strict comparison keeps the first
                    // row found among equal timestamps.
                    if (dateTime.HasValue && dateTime.Value > mostCurrent)
                    {
                        mostCurrent = dateTime.Value;
                        mostCurrentRaster = ((ESRI.ArcGIS.Geodatabase.IRasterCatalogItem)row).RasterDataset;
                    }
                }
            }

            // When the catalog is empty or every FromTime is null, null is passed on as the
            // raster.
            Application.ProjectRepository.CurrentProject.MapRepresentation.LoadOrUpdateMostRecentRasterInMap(mostCurrentRaster);
        }
        #endregion
    }
}
