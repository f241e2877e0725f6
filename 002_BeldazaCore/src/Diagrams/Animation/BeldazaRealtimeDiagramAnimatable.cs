/*
 * Realtime diagram animatable that uploads new point and raster files as they arrive. Once a
 * minute it removes diagram data older than the definition's start. Its buffer uses the simple
 * update definition, and file-system exceptions collected during the start snapshot are ignored.
 */
using System;
using System.Collections.Generic;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Diagrams.Data;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Editing;

namespace Beldaza.Core.Diagrams.Animation
{
    internal class BeldazaRealtimeDiagramAnimatable : BeldazaDynamicDiagramAnimatable
    {
        private const int VALIDITY_CHECK_PERIOD_IN_SECONDS = 60;

        protected override void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions)
        {}

        protected override int ValidityCheckPeriod
        {
            get { return VALIDITY_CHECK_PERIOD_IN_SECONDS; }
        }

        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaRealtimeDiagramAnimatableDefinition
            {
                SettingsEngine = Application.Settings,
            };
        }

        protected override IBeldazaDiagramUpdateDefinition InstantiateDiagramUpdateDefinition()
        {
            return new BeldazaSimpleDiagramUpdateDefinition(Diagrams);
        }

        protected override void ValidateContents()
        {
            // The window start is the oldest time kept, and cleanup runs only when the earliest
            // date stored in either diagram table lies before it. Example: a window start of 08:00
            // with 07:45 stored triggers removal. If the earliest date is 08:00, nothing is
            // removed, and empty tables skip the check.
            DateTime lastTimeAcceptable = Definition.GetAnimatableStart();
            IBeldazaInterval diagramInterval = GetDiagramInterval();
            if ((diagramInterval != null) && (diagramInterval.Start < lastTimeAcceptable))
            {
                RemoveOldDataWithinOperation(lastTimeAcceptable);
            }
        }

        private void RemoveOldDataWithinOperation(DateTime lastTimeAcceptable)
        {
            try
            {
                var operation = SmartEditingOperation.CreateWithoutEditorIfPossible(this.Structure.DynamicWorkspace);
                operation.ApplicationContext = (ISmartApplicationContext)Application.ApplicationContext;
                try
                {
                    operation.StartEditing();
                    this.DiagramBuffer.RemoveExpired(lastTimeAcceptable);
                    operation.StopEditing(Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
                }
                catch
                {
                    // Failures abort the edit and are swallowed, along with any error creating the
                    // operation, so old data stays until a later check succeeds.
                    operation.AbortEditing();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
