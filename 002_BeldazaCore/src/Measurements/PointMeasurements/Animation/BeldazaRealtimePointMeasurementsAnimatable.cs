/*
 * Keeps point-sensor time series current while a realtime animation runs. Initialize builds an
 * updater aimed at the PointSensorTimeSeries table, and each created or changed file reported by
 * the file service is uploaded through it. Between OnAnimationStart and OnAnimationEnd, a timer
 * runs ValidateContents every minute to delete rows older than the definition's animatable start.
 * Both the upload and the deletion run inside an editing operation on the dynamic workspace. The
 * operation is stopped on success and aborted on failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation.Animatables;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Editing;
using MelvoMex.Utils;


namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    public class BeldazaRealtimePointMeasurementsAnimatable : BeldazaPointMeasurementsAnimatable
    {
        /// <summary>
        /// Serves as both the first delay and the period of the timer: 60 seconds gives 60000 ms.
        /// </summary>
        private const int VALIDITY_CHECK_PERIOD_IN_SECONDS = 60;

        private Timer ValidityCheckTimer { get; set; }
        private BeldazaDynamicPointTimeSerieUpdater DynamicUpdater { get; set; }

        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaRealtimePointMeasurementAnimatableDefinition 
                       { 
                           SettingsEngine = Application.Settings,
                       };
        }

        protected override void Initialize()
        {
            base.Initialize();
            DynamicUpdater = new BeldazaDynamicPointTimeSerieUpdater
                                 {
                                     TargetElement = Structure["PointSensorTimeSeries"],
                                     Settings = Application.Settings.StoredSettings
                                 };
        }

        public override void OnAnimationStart()
        {
            // System.Threading.Timer callbacks run on thread-pool threads, and the first check
            // comes one period after start, not at once.
            ValidityCheckTimer = new Timer(OnValidityCheckTimerElapsed, null,
                    VALIDITY_CHECK_PERIOD_IN_SECONDS * 1000, VALIDITY_CHECK_PERIOD_IN_SECONDS * 1000);
        }

        private void OnValidityCheckTimerElapsed(object state)
        {
            // Any exception from the check is swallowed, so it does not escape on the timer thread
            // and later ticks still run.
            try
            {
                SynchronizationContext.CallSync(s => ValidateContents(), null);
            }
            catch (Exception)
            {
            }
        }

        public override void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
            // Only Created and Changed events are handled; deletions and renames are ignored.
            if (!IsCreatedFileAcceptable(e))
            {
                return;
            }
            
            // The file name travels as the state argument and is cast back inside the callback.
            SynchronizationContext.CallSync(s =>
                                                {
                                                    ProcessPointMeasurementFileModification((IBeldazaFileName)s);
                                                },
                                            e.FileName);
        }

        private bool IsCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            return e.ChangeType == WatcherChangeTypes.Created || e.ChangeType == WatcherChangeTypes.Changed;
        }

        protected void ProcessPointMeasurementFileModification(IBeldazaFileName fileName)
        {
            // A missing write access is shown as a warning, and any other error as a message with
            // the full exception text; nothing reaches the caller.
            try
            {
                var operation = 
                    SmartEditingOperation
                    .CreateWithoutEditorIfPossible
                    (
                        Structure.DynamicWorkspace);
                operation.ApplicationContext = Application.ApplicationContext as ISmartApplicationContext;
                try
                {
                    operation.StartEditing();
                    // The sensor list is copied at each upload, so sensors added since the
                    // previous file are included.
                    DynamicUpdater.Sensors = PointSensors.ToList();
                    DynamicUpdater.Upload(fileName.FilePath);
                    operation.StopEditing(Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                }
                catch
                {
                    // Any failure in start, upload or stop aborts the edit, and the exception is
                    // rethrown to the outer handlers.
                    operation.AbortEditing();
                    throw;
                }
            }
            catch (NoWriteAccessToDataException)
            {
                (Application.ApplicationContext as ISmartApplicationContext)
                    .ShowWarningMessage(Properties.Resources.DATA_ACCESSING_MIGHT_BE_LOCKED);
            }
            catch (Exception e)
            {
                (Application.ApplicationContext as ISmartApplicationContext).ShowErrorMessage(e.ToString());
            }
        }

        /// <summary>
        /// Runs the same check directly on the calling thread, without the timer or CallSync.
        /// </summary>
        internal void ValidateContentsForTest()
        {
            ValidateContents();
        }

        protected virtual void ValidateContents()
        {
            DateTime outdatedBorder = Definition.GetAnimatableStart();
            RemoveOldMeasurementValuesWithinOperation(outdatedBorder);
        }

        protected void RemoveOldMeasurementValuesWithinOperation(DateTime lastTimeAcceptable)
        {
            try
            {
                var operation =
                    SmartEditingOperation
                    .CreateWithoutEditorIfPossible
                    (
                        Structure.DynamicWorkspace);
                operation.ApplicationContext = Application.ApplicationContext as ISmartApplicationContext;
                // Here failures are aborted and then dropped without any message; the next timer
                // tick simply tries again.
                try
                {
                    operation.StartEditing();
                    RemoveOldTimeSerieEntriesIfAny(lastTimeAcceptable);
                    operation.StopEditing(Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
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

        private void RemoveOldTimeSerieEntriesIfAny(DateTime lastTimeAcceptable)
        {
            IDatabaseElement targetElement = Structure["PointSensorTimeSeries"];

            IQueryFilter filter = GdbUtils.CreateQueryFilter(
                QueryConstructor.MakeFieldsList(targetElement, true, false, "Timestamp"),
                QueryConstructor.DateFieldIsOlderThanDate(targetElement, "Timestamp", lastTimeAcceptable));
            // ClearTable is called only when the count query finds matching rows.
            if (GdbUtils.GetRowCount(targetElement.EsriTable, filter) == 0)
            {
                return;
            }

            GdbUtils.ClearTable(targetElement.EsriTable, filter);
        }

        public override void OnAnimationEnd()
        {
            // The reference is cleared after disposal, so a second call finds null and does
            // nothing further.
            if (ValidityCheckTimer != null)
            {
                ValidityCheckTimer.Dispose();
            }

            ValidityCheckTimer = null;
        }
    }
}
