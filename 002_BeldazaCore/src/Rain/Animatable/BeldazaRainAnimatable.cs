/*
 * Shared base for rain animations. Creating the start snapshot loads all animation data into the
 * dynamic workspace within one edit operation. During that load, subclasses react to collected
 * file system errors and to the finished uploader, and then the edit is committed. The class also
 * derives the stored time interval from the FromTime values of the catalog element named "Raster".
 * Progressor lifetime is tied to animation start and end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Animation;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Properties;
using Beldaza.Core.Rain.Uploading;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Editing;
using MelvoMex.Utils;

namespace Beldaza.Core.Rain.Animatable
{
    /// <summary>
    /// Base-Class for RainAnimatables, as they are similar in some ways.
    /// </summary>
    internal abstract class BeldazaRainAnimatable : BeldazaSingleFileSourceAnimatable, IBeldazaRainAnimatable
    {
        #region Uploading / Strategy
        protected override void DoCreateStartSnapshot(ISmartProgressBar progressBar)
        {
            LoadAnimatedItems(progressBar);
        }
        private void LoadAnimatedItems(ISmartProgressBar progressBar)
        {
            // The edit is opened on the dynamic workspace, where the uploaded rasters are stored.
            var editingOperation = SmartEditingOperation.CreateWithoutEditorIfPossible(Structure.DynamicWorkspace);
            editingOperation.ApplicationContext = (ISmartApplicationContext)Application.ApplicationContext;
            try
            {
                editingOperation.StartEditing();
                var uploader = CreateAnimationDataUploader(progressBar);

                uploader.UploadAll();
                // The hook runs only when at least one error was collected; each subclass decides
                // whether to ignore it or throw.
                if (uploader.FileSystemExceptionsThrownDuringUploading.Any())
                {
                    OnFileSystemExceptionsThrownDuringUploading(uploader.FileSystemExceptionsThrownDuringUploading);
                }

                // Runs while the edit is still open, so an exception thrown here or by the error
                // hook leads to AbortEditing below.
                OnAnimatedItemsLoaded(uploader);

                editingOperation.StopEditing(Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
            }
            catch (Exception)
            {
                // The edit is aborted before rethrowing, so a failed load commits none of its
                // rasters and the caller still sees the failure.
                editingOperation.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// Does nothing by default; the forecast animation uses it to read state from its uploader.
        /// </summary>
        protected virtual void OnAnimatedItemsLoaded(IBeldazaAnimationDataBatchUploader animationDataUploader) { }

        protected abstract void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions);
        protected virtual IBeldazaAnimationDataBatchUploader CreateAnimationDataUploader(ISmartProgressBar progressBar)
        {
            // Default uploader, which subclasses can replace; it gets the structure, file service,
            // stored settings, definition and progress bar.
            return new BeldazaAnimationRasterDataBatchUploader
            {
                Structure = Structure,
                FileService = FileService,
                Settings = Application.Settings.StoredSettings,
                AnimatableDefinition = Definition,
                ProgressBar = progressBar
            };
        }
        #endregion

        #region Element retrieval And Utility

        public IRasterCatalogElement ElementToAnimate
        {
            get { return (IRasterCatalogElement)Structure["Raster"]; }

        }
        protected IBeldazaInterval GetRainInterval()
        {
            var rasterCatalogElement = (IRasterCatalogElement)Structure["Raster"]; //Find the beginning of the raster series in the current Rain-Raster-Catalog.
            // Reads the FromTime values of the raster catalog and sorts them ascending; values
            // 10:10, 10:00 and 10:05 give an interval from 10:00 to 10:10.
            var uniqueTimestamps = GdbUtils.GetValuesFromTable<DateTime>(rasterCatalogElement.EsriTable,
                                                    GdbUtils.CreateQueryFilter(
                                                        QueryConstructor.MakeFieldsList(rasterCatalogElement,
                                                                                        true, false, "FromTime"), string.Empty),
                                                    rasterCatalogElement.Fields.FindEsriIndex("FromTime"), true)
                                                    .OrderBy(d => d).ToList();
            // Returns null for an empty catalog, which callers treat as having no stored rasters.
            if (uniqueTimestamps.Count == 0)
            {
                return null;
            }
            return new BeldazaInterval(uniqueTimestamps.First(), uniqueTimestamps.Last());
        }
        #endregion

        #region EventHandling
        public override void OnAnimationStart()
        {
            // A progressor bound to the raster element is created at each animation start and
            // disposed in OnAnimationEnd.
            Progressor = new BeldazaRainAnimatableProgressor
            {
                Application = Application,
                ElementToAnimate = this.ElementToAnimate,
            };
        }
        public override void OnAnimationEnd()
        {
            // The progressor is disposed through IDisposable and then cleared, so a second
            // OnAnimationEnd does nothing.
            if (Progressor != null)
            {
                ((IDisposable)Progressor).Dispose();
            }
            Progressor = null;
        }

        #endregion

        #region IBeldazaRainAnimatable implementation
        public IBeldazaAnimatableProgressor Progressor { get; private set; }
        #endregion
    }
}
