/*
 * Forecast diagram animatable that ignores individual file events and instead rebuilds all diagram
 * data on a five-minute timer. Each check resets the diagram buffer, recreates its helper series
 * and reruns both batch uploads inside one edit operation. It passes a dummy progress bar to the
 * uploads. Only the time diagram is updated, and file-system exceptions collected during uploading
 * are ignored.
 */
using System;
using System.Collections.Generic;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Diagrams.Data;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Editing;
using MelvoMex.ProgressBar;

namespace Beldaza.Core.Diagrams.Animation
{
    internal class BeldazaForecastDiagramAnimatable : BeldazaDynamicDiagramAnimatable
    {
        /// <summary>
        /// 5 * 60 = 300 seconds, so the base timer fires every 300000 ms.
        /// </summary>
        private const int VALIDITY_CHECK_PERIOD_IN_SECONDS = 5 * 60;

        protected override void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions)
        { }

        protected override int ValidityCheckPeriod
        {
            get { return VALIDITY_CHECK_PERIOD_IN_SECONDS; }
        }

        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaForecastDiagramAnimatableDefinition
                       {
                           SettingsEngine = Application.Settings,
                       };
        }

        protected override IBeldazaDiagramUpdateDefinition InstantiateDiagramUpdateDefinition()
        {
            return new BeldazaTimeDiagramOnlyUpdateDefinition(Diagrams);
        }

        protected override void ValidateContents()
        {
            ReloadDataWithinOperation();
        }

        private void ReloadDataWithinOperation()
        {
            try
            {
                var operation = SmartEditingOperation.CreateWithoutEditorIfPossible(this.Structure.DynamicWorkspace);
                operation.ApplicationContext = (ISmartApplicationContext)Application.ApplicationContext;
                try
                {
                    operation.StartEditing();
                    // The buffer is reset and its helper series recreated before reloading, within
                    // the same operation as the uploads.
                    this.DiagramBuffer.Reset();
                    DiagramBuffer.CreateHelperSeries();
                    LoadAnimatedItems(new DummyProgressBar());
                    operation.StopEditing(Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                }
                catch
                {
                    // Any failure aborts the edit and is swallowed, as is an error creating the
                    // operation, so the next timer tick simply tries again.
                    operation.AbortEditing();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Both checks return false, so file events never trigger single-file uploads and the
        /// periodic reload is the only update path.
        /// </summary>
        protected override bool IsPointCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            return false;
        }

        protected override bool IsRasterCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            return false;
        }
    }
}
