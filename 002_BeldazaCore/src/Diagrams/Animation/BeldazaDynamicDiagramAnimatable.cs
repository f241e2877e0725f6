/*
 * Keeps diagram data current while an animation runs. After the base snapshot, it creates
 * single-file raster and point uploaders that share the diagram buffer. File-service events that
 * pass the acceptance checks are marshalled to the synchronization context, and each file is
 * uploaded inside its own edit operation. A timer started in OnAnimationStart calls the subclass's
 * ValidateContents on the same context every ValidityCheckPeriod seconds, and OnAnimationEnd
 * disposes it. Helper methods read the Timestamp columns of the scatter and time diagram tables to
 * find the span of dates currently stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Beldaza.Core.Diagrams.Data;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Editing;
using MelvoMex.ProgressBar;
using MelvoMex.Utils;

namespace Beldaza.Core.Diagrams.Animation
{
    internal abstract class BeldazaDynamicDiagramAnimatable : BeldazaDiagramAnimatable
    {
        /// <summary>
        /// Given in seconds and multiplied by 1000 for both the first delay and the repeat
        /// interval. For example, 60 gives a first check after 60000 ms and one every 60000 ms
        /// after that.
        /// </summary>
        protected abstract int ValidityCheckPeriod { get; }
        protected abstract void ValidateContents();

        /// <summary>
        /// Created at each animation start and disposed at the end; it is null outside an
        /// animation.
        /// </summary>
        private Timer ValidityCheckTimer { get; set; }
        IBeldazaDiagramDataUploader RasterUploader { get; set; }
        IBeldazaDiagramDataUploader PointUploader { get; set; }

        protected override void DoCreateStartSnapshot(ISmartProgressBar progressBar)
        {
            base.DoCreateStartSnapshot(progressBar);

            // The base snapshot runs first, so DiagramBuffer already exists when these uploaders
            // capture it.
            this.RasterUploader = new BeldazaDiagramRasterDataUploader
            {
                AnimatableDefinition = Definition,
                DiagramBuffer = DiagramBuffer,
                Structure = Structure,
                Settings = Application.Settings.StoredSettings,
            };
            this.PointUploader = CreatePointUploader();
        }

        public override void OnAnimationStart()
        {
            this.ValidityCheckTimer = new Timer(OnValidityCheckTimerElapsed, null, ValidityCheckPeriod * 1000, ValidityCheckPeriod * 1000);
        }

        private BeldazaDiagramPointDataUploader CreatePointUploader()
        {
            return new BeldazaDiagramPointDataUploader
            {
                AnimatableDefinition = Definition,
                DiagramBuffer = DiagramBuffer,
                Structure = Structure,
                Settings = Application.Settings.StoredSettings,
            };
        }

        public override void OnPointFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
            if (!IsPointCreatedFileAcceptable(e))
            {
                return;
            }

            // The upload is marshalled to the synchronization context with the file name as state,
            // so it runs there rather than on the thread that raised the event.
            SynchronizationContext.CallSync(s=> ProcessFileChanges((IBeldazaFileName)s, PointUploader), e.FileName);
        }

        protected virtual bool IsPointCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            // Point files are processed when created or changed, raster files only when created.
            // Subclasses can override either check.
            return (e.ChangeType == WatcherChangeTypes.Created) || (e.ChangeType == WatcherChangeTypes.Changed);
        }

        public override void OnRasterFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
            if (!IsRasterCreatedFileAcceptable(e))
            {
                return;
            }

            SynchronizationContext.CallSync(s => ProcessFileChanges((IBeldazaFileName)s, RasterUploader), e.FileName);
        }

        protected virtual bool IsRasterCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            return (e.ChangeType == WatcherChangeTypes.Created);
        }

        protected void ProcessFileChanges(IBeldazaFileName fileName, IBeldazaDiagramDataUploader uploader)
        {
            // A write-access failure becomes a warning that the data might be locked, and any
            // other error becomes an error message. In both cases the edit is aborted first and
            // nothing propagates to the caller.
            try
            {
                var operation = SmartEditingOperation.CreateWithoutEditorIfPossible(this.Structure.DynamicWorkspace);
                operation.ApplicationContext = (ISmartApplicationContext) Application.ApplicationContext;
                try
                {
                    operation.StartEditing();
                    uploader.UploadFile(fileName);
                    operation.StopEditing(Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                }
                catch
                {
                    operation.AbortEditing();
                    throw;
                }
            }
            catch (NoWriteAccessToDataException)
            {
                Application.ApplicationContext.ShowWarningMessage(Properties.Resources.DATA_ACCESSING_MIGHT_BE_LOCKED);
            }
            catch (Exception e)
            {
                Application.ApplicationContext.ShowErrorMessage(e.ToString());
            }
        }


        /// <summary>
        /// Runs on a timer thread. Any failure of the marshalled call is swallowed, so the callback
        /// never lets an exception escape.
        /// </summary>
        void OnValidityCheckTimerElapsed(object state)
        {
            try
            {
                SynchronizationContext.CallSync(s=>ValidateContentsAndUpdateAnimation(), null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Exceptions from the subclass check are swallowed as well, so a failed check shows
        /// nothing and simply runs again on the next tick.
        /// </summary>
        private void ValidateContentsAndUpdateAnimation()
        {
            try
            {
                ValidateContents();
            }
            catch (Exception)
            { }
        }


        public override void OnAnimationEnd()
        {
            if (this.ValidityCheckTimer != null)
            {
                this.ValidityCheckTimer.Dispose();
            }
            this.ValidityCheckTimer = null;
        }

        protected IBeldazaInterval GetDiagramInterval()
        {
            var s = this.GetScatterDiagramInterval();
            var t = this.GetTimeDiagramInterval();
            // Null when both tables are empty, and the non-null interval when only one is empty.
            // Otherwise Add is called on the scatter interval with the time interval's start and
            // end, and that same scatter object is returned.
            if ((s == null) && (t == null)) return null;
            if (s == null) return t;
            if (t == null) return s;

            s.Add(t.Start);
            s.Add(t.End);
            return s;
        }

        protected IBeldazaInterval GetScatterDiagramInterval()
        {
            // All Timestamp values are read with an empty where clause and sorted ascending. The
            // first and last values become the interval, and an empty table yields null.
            var scatterDiagramValuesTable = Structure["ScatterDiagramValues"];
            IList<DateTime> dates = scatterDiagramValuesTable.EsriTable.GetValuesFromTable<DateTime>(
                GdbUtils.CreateQueryFilter(scatterDiagramValuesTable.MakeFieldsList(true, false, new[] { "Timestamp" }), string.Empty),
                scatterDiagramValuesTable.Fields.FindEsriIndex("Timestamp"), true)
                .OrderBy(d => d).ToList();

            if (dates.Count == 0) return null;

            return new Beldaza.Core.Animation.BeldazaInterval(dates.First(), dates.Last());
        }

        protected IBeldazaInterval GetTimeDiagramInterval()
        {
            // Same query as the scatter helper, run on the time diagram table.
            var timeDiagramValuesTable = Structure["TimeDiagramValues"];
            IList<DateTime> dates = timeDiagramValuesTable.EsriTable.GetValuesFromTable<DateTime>(
                GdbUtils.CreateQueryFilter(timeDiagramValuesTable.MakeFieldsList(true, false, new[] { "Timestamp" }), string.Empty),
                timeDiagramValuesTable.Fields.FindEsriIndex("Timestamp"), true)
                .OrderBy(d => d).ToList();

            if (dates.Count == 0) return null;

            return new Beldaza.Core.Animation.BeldazaInterval(dates.First(), dates.Last());
        }
    }
}
