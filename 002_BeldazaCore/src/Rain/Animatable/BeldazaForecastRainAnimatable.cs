/*
 * Forecast rain animation that mixes realtime and forecast rasters. It tracks the newest realtime
 * timestamp so that forecast rasters at or before it are rejected. LastRealtimeDate starts at
 * MinValue. After the initial load it is taken from the forecast batch uploader, and each later
 * realtime upload can only move it forward. ValidateContents brings the stored rasters in line
 * with the animation window by appending files after the stored interval's end and removing
 * rasters before the window's start. File system errors during the initial upload are tolerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.FileSystem.Tracking;
using Beldaza.Core.Rain.Uploading;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Editing;

namespace Beldaza.Core.Rain.Animatable
{
    /// <summary>
    /// Represents forcast-Animation behavior
    /// </summary>
    internal class BeldazaForecastRainAnimatable : BeldazaDynamicRainAnimatable
    {
        #region Properties

        private DateTime LastRealtimeDate { get; set; }
        #endregion

        #region Constructor

        public BeldazaForecastRainAnimatable()
        {
            // This animatable acts as the default time-span provider for the replacing or
            // appending updater.
            DynamicRasterUpdater = new BeldazaDynamicRasterReplacerOrAppender
                {
                    DefaultRasterTimeSpanProvider = this
                };
            // MinValue lets every forecast timestamp pass the realtime cut-off until a realtime
            // raster has been seen.
            LastRealtimeDate = DateTime.MinValue;
        }
        #endregion

        #region Validation
        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaForecastRainRasterAnimatableDefinition { SettingsEngine = Application.Settings };
        }

        /// <summary>
        /// Left empty, so file system errors collected by the uploader do not abort the initial
        /// load, unlike the historic animation, which rethrows them.
        /// </summary>
        protected override void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions)
        {
            // Errors during a forecast animation should be tolerated to some degree.
        }
        protected override bool IsCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            if (!base.IsCreatedFileAcceptable(e)) return false;
            var animationStart = Definition.GetAnimatableStart();
            var animationEnd = Definition.GetAnimatableEnd();
            // Realtime files need only reach the start, while forecast files must also lie after
            // the newest realtime file and not after the end. With start 10:00, end 12:00 and last
            // realtime 10:30: realtime 10:15 is accepted, forecast 10:30 is rejected (not strictly
            // later), forecast 10:45 is accepted and forecast 12:05 is rejected.
            return (e.FileName.DynamicSource == DynamicDataSource.RealTime && e.FileName.FileTimestamp >= animationStart) ||
                   (e.FileName.DynamicSource == DynamicDataSource.Forecast && e.FileName.FileTimestamp >= animationStart && e.FileName.FileTimestamp > LastRealtimeDate && e.FileName.FileTimestamp <= animationEnd);
        }
        #endregion

        #region Synchronization
        protected override void ValidateContents()
        {
            var animationStart = Definition.GetAnimatableStart();
            var animationEnd = Definition.GetAnimatableEnd();

            var rainInterval = GetRainInterval();
            // A null interval means the catalog holds no FromTime values, so the whole window from
            // the animation start is loaded.
            if (rainInterval == null || rainInterval.End < animationEnd)
            {
                AddNewFilesInInterval(rainInterval != null ? rainInterval.End : animationStart, animationEnd);
            }
            // Removal runs only when stored rasters begin before the window; a catalog that
            // already starts inside it is left alone.
            if (rainInterval != null && rainInterval.Start < animationStart)
            {
                RemoveOldRastersWithinOperation(animationStart);
            }
        }
        private void AddNewFilesInInterval(DateTime startTime, DateTime endTime)
        {
            // With a stored end of 10:15 the file query starts at 10:16.
            startTime = startTime.AddMinutes(1); // Start-Date of 10:15 should imply that all-files from 10:15 should be overwritten 
            var missingFiles = FileService.GetChronologicallyOrderedFiles(startTime, endTime).ToList();
            if (missingFiles.Count == 0)
            {
                return;
            }
            try
            {
                // A single edit operation spans all missing files, so they are committed together
                // by StopEditing or discarded together.
                var editingOperation = SmartEditingOperation.CreateWithoutEditorIfPossible(Structure.DynamicWorkspace);
                editingOperation.ApplicationContext = (ISmartApplicationContext)Application.ApplicationContext;
                try
                {
                    editingOperation.StartEditing();

                    foreach (var missingFile in missingFiles)
                    {
                        // Each processed file is cleaned up in the finally block even when
                        // uploading it throws.
                        var preparedFileName = Definition.EventProcessor.ProcessCreated(missingFile);
                        try
                        {
                            ProcessRasterFileCreation(preparedFileName);
                        }
                        finally
                        {
                            Definition.EventProcessor.CleanUpCreated(preparedFileName);
                        }
                    }
                    editingOperation.StopEditing(Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                }
                catch (Exception)
                {
                    // Any failure in the loop aborts the whole edit, discarding every file added
                    // in this call, and the exception is not rethrown.
                    editingOperation.AbortEditing();
                }
            }
            catch (BeldazaFileChangeEventProcessorException)
            {
            }
        }

        protected override void OnRasterFileUploaded(IBeldazaFileName fileName)
        {
            // Only a realtime upload newer than the current value moves it, so uploads arriving
            // out of order cannot move the cut-off backwards.
            if (fileName.DynamicSource == DynamicDataSource.RealTime &&
                fileName.FileTimestamp > LastRealtimeDate)
            {
                LastRealtimeDate = fileName.FileTimestamp;
            }
        }

        protected override IBeldazaAnimationDataBatchUploader CreateAnimationDataUploader(ISmartProgressBar progressBar)
        {
            // The forecast uploader exposes the last realtime timestamp it saw, which
            // OnAnimatedItemsLoaded reads back after the initial load.
            return new BeldazaForecastAnimationRasterDataBatchUploader
                       {
                           Structure = Structure,
                           FileService = FileService,
                           Settings = Application.Settings.StoredSettings,
                           AnimatableDefinition = Definition,
                           ProgressBar = progressBar
                       };
        }

        protected override void OnAnimatedItemsLoaded(IBeldazaAnimationDataBatchUploader animationDataUploader)
        {
            base.OnAnimatedItemsLoaded(animationDataUploader);
            // The cast relies on CreateAnimationDataUploader above having produced a forecast
            // uploader; the value it reports replaces the MinValue start.
            LastRealtimeDate = ((IBeldazaForecastAnimationDataBatchUploader)animationDataUploader).LastRealtimeDate;
        }
        #endregion
    }
}
