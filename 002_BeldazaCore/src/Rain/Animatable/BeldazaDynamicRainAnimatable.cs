/*
 * Keeps a raster catalog in step with raster files that appear in a watched folder while a rain
 * animation runs, and refreshes the animation's time frame after each change. A file service event
 * that passes IsCreatedFileAcceptable is routed through SynchronizationContext.CallSync into
 * ProcessRasterFileCreation. That method uploads the file with DynamicRasterUpdater inside an
 * editing operation, then calls the subclass hook and UpdateAnimation. OnAnimationStart starts a
 * timer that runs the subclass's ValidateContents followed by UpdateAnimation once a minute, and
 * OnAnimationEnd disposes that timer. Upload failures are shown to the user; failures during the
 * periodic check are caught and dropped.
 */
using System;
using System.IO;
using System.Threading;

using Beldaza.Core.Animation;
using Beldaza.Core.FileSystem;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;

using MelvoMex.Dataset;
using MelvoMex.Editing;
using MelvoMex.Utils;

namespace Beldaza.Core.Rain.Animatable
{
    internal abstract class BeldazaDynamicRainAnimatable : BeldazaRainAnimatable, IDefaultRasterTimeSpanProvider
    {
        /// <summary>
        /// Used for both the timer's first delay and its repeat interval after conversion to
        /// milliseconds: 60 * 1000 = 60000, so the first check runs one minute after the animation
        /// starts.
        /// </summary>
        const int VALIDITY_CHECK_PERIOD_IN_SECONDS = 60;

        private Timer ValidityCheckTimer { get; set; }
        protected IBeldazaDynamicRasterUpdater DynamicRasterUpdater { get; set; }
        /// <summary>
        /// Recomputed from Settings on every read, so a settings change affects the next upload;
        /// the updater reads it through IDefaultRasterTimeSpanProvider.
        /// </summary>
        public TimeSpan DefaultRasterTimeSpan => DefaultRasterTimeSpanProvider.GetDefaultRasterSpan(Settings);

        internal void SetDynamicRasterUpdaterForTest(IBeldazaDynamicRasterUpdater updaterForTest)
        {
            DynamicRasterUpdater = updaterForTest;
        }

        protected override void DoCustomValidation()
        {
            // ProcessRasterFileCreation uses the updater without a null check, so an animatable
            // without one is rejected here.
            if (DynamicRasterUpdater == null)
            {
                throw new InvalidOperationException("DynamicRasterUpdater is not specified");
            }
        }

        public override void OnAnimationStart()
        {
            base.OnAnimationStart();

            // A new timer is created on each start; OnAnimationEnd disposes it, so start and end
            // calls are expected to come in pairs.
            ValidityCheckTimer = new Timer(OnValidityCheckTimerElapsed, null, VALIDITY_CHECK_PERIOD_IN_SECONDS * 1000, VALIDITY_CHECK_PERIOD_IN_SECONDS * 1000);
        }

        public override void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
            if (!IsCreatedFileAcceptable(e))
            {
                return;
            }

            // The file name is passed as the callback state and cast back to IBeldazaFileName
            // inside the lambda.
            SynchronizationContext.CallSync(
                s => ProcessRasterFileCreation((IBeldazaFileName)s),
                e.FileName);
        }

        /// <summary>
        /// Only Created events are accepted by default; subclasses can override this to accept
        /// other change types.
        /// </summary>
        protected virtual bool IsCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            return e.ChangeType == WatcherChangeTypes.Created;
        }

        private void OnValidityCheckTimerElapsed(object state)
        {
            // System.Threading.Timer runs this callback on a thread-pool thread, where an
            // unhandled exception would end the process, so every exception is caught here.
            try
            {
                SynchronizationContext.CallSync(
                    s => ValidateContentsAndUpdateAnimation(),
                    null);
            }
            catch (Exception)
            {
            }
        }

        protected void ProcessRasterFileCreation(IBeldazaFileName fileName)
        {
            try
            {
                // The upload runs inside an editing operation on the dynamic workspace:
                // StopEditing commits the updater's catalog changes and AbortEditing discards
                // them.
                var operation = SmartEditingOperation.CreateWithoutEditorIfPossible(Structure.DynamicWorkspace);
                operation.ApplicationContext = Application.ApplicationContext;

                try
                {
                    operation.StartEditing();

                    // The target is read from Structure["Raster"] again on every upload. The
                    // as-cast yields null if that element is not a raster catalog element.
                    DynamicRasterUpdater.TargetCatalogElement = Structure["Raster"] as IRasterCatalogElement;
                    DynamicRasterUpdater.Upload(fileName.FilePath);

                    operation.StopEditing(Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                    // The subclass hook and the time-frame refresh run only after the edit has
                    // been committed.
                    OnRasterFileUploaded(fileName);
                    UpdateAnimation();
                }
                catch
                {
                    // The edit is aborted and the exception is rethrown, so the outer handlers
                    // below can report it.
                    operation.AbortEditing();
                    throw;
                }
            }
            catch (NoWriteAccessToDataException)
            {
                // A missing write access produces a warning; any other failure shows the full
                // exception text as an error.
                Application.ApplicationContext.ShowWarningMessage(Resources.DATA_ACCESSING_MIGHT_BE_LOCKED);
            }
            catch (Exception ex)
            {
                Application.ApplicationContext.ShowErrorMessage(ex.ToString());
            }
        }
        protected abstract void OnRasterFileUploaded(IBeldazaFileName fileName);

        internal void ValidateContentsForTest()
        {
            ValidateContentsAndUpdateAnimation();
        }

        /// <summary>
        /// An exception thrown by ValidateContents skips the refresh, and the exception is then
        /// discarded.
        /// </summary>
        private void ValidateContentsAndUpdateAnimation()
        {
            try
            {
                ValidateContents();
                UpdateAnimation();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same editing pattern as ProcessRasterFileCreation. A failure inside the
        /// operation aborts the edit, and any exception from creating the operation is discarded,
        /// so callers get no error.
        /// </summary>
        protected void RemoveOldRastersWithinOperation(DateTime lastTimeAcceptable)
        {
            try
            {
                var operation = SmartEditingOperation.CreateWithoutEditorIfPossible(Structure.DynamicWorkspace);
                operation.ApplicationContext = Application.ApplicationContext;
                try
                {
                    operation.StartEditing();

                    RemoveOldRastersIfAny(lastTimeAcceptable);

                    operation.StopEditing(Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                }
                catch
                {
                    operation.AbortEditing();
                }
            }
            catch (Exception)
            {
                // Suppress the caught exception
            }
        }

        /// <summary>
        /// Subclass hook called once a minute by the timer and directly through
        /// ValidateContentsForTest.
        /// </summary>
        protected abstract void ValidateContents();

        protected void UpdateAnimation()
        {
            // Before Start or after Stop there is no progressor or visual animation, and the
            // method then does nothing.
            if (Progressor == null)
            {
                return;
            }

            // The cast requires the progressor to implement IBeldazaRainAnimatableProgressor;
            // otherwise it throws InvalidCastException.
            var visualAnimation = ((IBeldazaRainAnimatableProgressor)Progressor).VisualAnimation;
            if (visualAnimation == null)
            {
                return;
            }

            ((IBeldazaVisualAnimationInternals)visualAnimation).UpdateTimeFrame();
        }

        /// <summary>
        /// Changes the catalog directly, so callers are expected to hold an edit session, as
        /// RemoveOldRastersWithinOperation does.
        /// </summary>
        protected void RemoveOldRastersIfAny(DateTime lastTimeAcceptable)
        {
            var rasterCatalogElement = Structure["Raster"] as IRasterCatalogElement;
            // Selects catalog rows by the ToTime condition built from lastTimeAcceptable; the
            // count check below avoids a clear call when no row matches.
            var queryFilter = GdbUtils.CreateQueryFilter(QueryConstructor.MakeFieldsList(rasterCatalogElement, true, false, "ToTime"), QueryConstructor.DateFieldIsOlderThanDate(rasterCatalogElement, "ToTime", lastTimeAcceptable));
            // If there are no rasters with older ToTime we don't do anything
            if (GdbUtils.GetFeatureCount(rasterCatalogElement.EsriFeatureClass, queryFilter) == 0)
            {
                return;
            }

            GdbUtils.ClearFeatureClass(rasterCatalogElement.EsriFeatureClass, queryFilter);
        }

        public override void OnAnimationEnd()
        {
            // The timer is disposed and the field is cleared, so a second end call does no harm;
            // the base class is notified last.
            if (ValidityCheckTimer != null)
            {
                ValidityCheckTimer.Dispose();
            }

            ValidityCheckTimer = null;

            base.OnAnimationEnd();
        }
    }
}
