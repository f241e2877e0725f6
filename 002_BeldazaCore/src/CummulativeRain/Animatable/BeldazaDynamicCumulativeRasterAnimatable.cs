/*
 * Base class for cumulative rain raster animations that keep growing while they play. Each
 * accepted newly created file is accumulated into the raster, and the raster dataset and map layer
 * are refreshed afterwards. A timer started with the animation drops data older than the
 * animatable start once a minute. File events and timer ticks reach the raster only through
 * SynchronizationContext.CallSync. Processing errors are shown to the user, while timer and batch
 * failures are swallowed.
 */
using System;
using System.Linq;
using System.Threading;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Editing;
using Beldaza.Core.Properties;
using Beldaza.Core.Rain.Uploading;
using Beldaza.Core.Raster.Cumulative;
using Timer = System.Threading.Timer;
using WatcherChangeTypes = System.IO.WatcherChangeTypes;

namespace Beldaza.Core.CummulativeRain.Animatable
{
    internal abstract class BeldazaDynamicCumulativeRasterAnimatable : BeldazaCumulativeRasterAnimatable
    {
        /// <summary>
        /// Used in milliseconds, as 60,000, for both the first delay and the repeat period, so the
        /// first check runs one minute after start.
        /// </summary>
        private const int VALIDITY_CHECK_PERIOD_IN_SECONDS = 60;

        private Timer ValidityCheckTimer { get; set; }

        public override void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
            // Files are filtered on the event thread before anything is marshalled through
            // CallSync.
            if (!IsCreatedFileAcceptable(e)) return;

            SynchronizationContext.CallSync(s => ProcessRasterFileCreation((IBeldazaFileName) s), e.FileName);
        }

        protected virtual bool IsCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            // Only creations count. A file stamped earlier than the animatable start is ignored,
            // while one stamped exactly at the start is accepted.
            if (e.ChangeType != WatcherChangeTypes.Created) return false;
            DateTime animatableStart = Definition.GetAnimatableStart();
            return e.FileName.FileTimestamp >= animatableStart;
        }

        protected void ProcessRasterFileCreation(IBeldazaFileName fileName)
        {
            try
            {
                // Accumulation must come first, because the refresh writes and renders the
                // raster's current accumulated state.
                AccumulateRasterInternally(fileName);
                RefreshEsriRaster();
            }
            catch (NoWriteAccessToDataException)
            {
                ((ISmartApplicationContext) Application.ApplicationContext).ShowWarningMessage(Resources.DATA_ACCESSING_MIGHT_BE_LOCKED);
            }
            catch (BeldazaInvalidRasterUploadingException ex)
            {
                ((ISmartApplicationContext) Application.ApplicationContext).ShowErrorMessage(ex.Message);
            }
            catch (Exception ex)
            {
                ((ISmartApplicationContext) Application.ApplicationContext).ShowErrorMessage(ex.ToString());
            }
        }

        public override void OnAnimationStart()
        {
            base.OnAnimationStart();
            // The callback runs on a thread-pool thread, which is why it marshals the check
            // through CallSync.
            ValidityCheckTimer = new Timer(OnValidityCheckTimerElapsed, null, 1000*VALIDITY_CHECK_PERIOD_IN_SECONDS,
                                           1000*VALIDITY_CHECK_PERIOD_IN_SECONDS);
        }

        private void OnValidityCheckTimerElapsed(object state)
        {
            try
            {
                // Swallowing exceptions here keeps a failed check from escaping a thread-pool
                // callback, which would otherwise end the process.
                SynchronizationContext.CallSync(s => ValidateContents(), null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lets tests run the check without waiting for the timer.
        /// </summary>
        internal void ValidateContentsForTest()
        {
            ValidateContents();
        }

        /// <summary>
        /// Removes data older than the animatable start. Overrides may change the check, and any
        /// exception is silently dropped.
        /// </summary>
        protected virtual void ValidateContents()
        {
            try
            {
                DateTime threshold = Definition.GetAnimatableStart();
                RemoveOldFiles(threshold);
            }
            catch (Exception)
            {
            }
        }

        public override void OnAnimationEnd()
        {
            // The null check allows the animation to end without having started, and setting the
            // field to null stops a later end from disposing the timer twice.
            if (ValidityCheckTimer != null)
            {
                ValidityCheckTimer.Dispose();
            }
            ValidityCheckTimer = null;

            base.OnAnimationEnd();
        }

        protected void AddNewFilesInInterval(DateTime startTime, DateTime endTime)
        {
            // Moving the start one minute later puts a file stamped at startTime itself outside
            // the requested range.
            startTime = startTime.AddMinutes(1);
            var files = FileService.GetChronologicallyOrderedFiles(startTime, endTime).ToList();
            if (files.Count == 0) return;

            try
            {
                // All files share one editing operation on the dynamic workspace, committed under
                // a single operation name. If starting, preprocessing or stopping throws, the
                // whole edit is aborted and the outer catch drops the error.
                SmartEditingOperation operation =
                    SmartEditingOperation.CreateWithoutEditorIfPossible(((IDatabaseStructure) Structure).DynamicWorkspace);
                operation.ApplicationContext = (ISmartApplicationContext) Application.ApplicationContext;
                try
                {
                    operation.StartEditing();

                    foreach (IBeldazaFileName fileName in files)
                    {
                        IBeldazaFileName preprocessedName = Definition.EventProcessor.ProcessCreated(fileName);
                        try
                        {
                            ProcessRasterFileCreation(preprocessedName);
                        }
                        finally
                        {
                            // Cleanup runs for each preprocessed name even when processing fails.
                            Definition.EventProcessor.CleanUpCreated(preprocessedName);
                        }
                    }
                    operation.StopEditing(Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                }
                catch
                {
                    operation.AbortEditing();
                }
            }
            catch (Exception)
            {
            }
        }

        protected void RemoveOldFiles(DateTime threshold)
        {
            IBeldazaInterval totalInterval = ((IBeldazaAccumulatedRasterDuration) AccumulatedRaster).TotalInterval;
            // Nothing is done when no data has been accumulated yet, or when the oldest
            // accumulated data already starts at or after the threshold.
            if (totalInterval == null || totalInterval.Start >= threshold) return;

            try
            {
                ((IBeldazaTimeCutAccumulatedRaster) AccumulatedRaster).InvalidateOldData(threshold);
                RefreshEsriRaster();
            }
            catch (Exception ex)
            {
                ((ISmartApplicationContext) Application.ApplicationContext).ShowErrorMessage(ex.ToString());
            }
        }

        private void RefreshEsriRaster()
        {
            // A new writer is created on each refresh. The accumulated raster is stored under the
            // cumulated raster name, and its histogram is then used to update the map layer of
            // that name.
            IBeldazaCumulativeDatasetWriter writer =
                BeldazaCumulatedRasterFactory.Default.CreateCummulativeDatasetWriter(Application);

            IBeldazaAccumulatedRaster raster = AccumulatedRaster;
            writer.UpdateAccumulatedRaster(Structure.CummulatedRasterName, raster);
            IDynamicResultHistogram histogram = raster.CreateHistogram();
            MapRepresentation.UpdateRasterInMap(Structure.CummulatedRasterName, histogram);
        }
    }
}
