using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geoprocessing;
using MelvoMex.ProgressBar;
using System;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Utils.Geoprocessing.Geoprocessor
{
    /// <summary>
    /// Asynchronous/DoNotWaitForCompletion execution in geoprocessor &ge; 9.3 seems to cause random errors.
    /// To prevent these errors use the MainThreadGeoprocessor (all calls from this geoprocessor will be synchronous)
    /// </summary>
    public class MainThreadGeoprocessor : QuickGeoprocessor
    {
        /// <summary>
        /// Waits for completion, then checks cancellation before validating the result.
        /// </summary>
        public override void Execute(ESRI.ArcGIS.Geoprocessor.IGPProcess process, ISmartProgressBar progressBar)
        {
            if (progressBar == null)
            {
                // A dummy progress bar supplies a cancel tracker, so the cancel checks below work
                // without a UI.
                progressBar = new DummyProgressBar();
            }

            // The progress bar range is 0 to 100.
            progressBar.Initialize(null, 100.0);
            ITrackCancel cancelTracker = progressBar.GetCancelTracker();

            try
            {
                // This call is synchronous: GPProcess.DoNotWaitForCompletion is not set to true!
                var result = (IGeoProcessorResult) m_geoprocessor.Execute(process, cancelTracker);

                // Check if canceled
                if(!cancelTracker.Continue())
                {
                    // A cancel reported during a run that still returned normally is turned into
                    // an abort.
                    throw new OperationAbortedException();
                }

                // Validate result
                ValidateToolExecution(result);
            }
            catch (OperationAbortedException)
            {
                throw;
            }
            catch (Exception)
            {
                // Occasionally: Exception from HRESULT: 0x80040204 (need to check cancelTracker first)
                if(!cancelTracker.Continue())
                {
                    throw new OperationAbortedException();
                }

                throw;
            }
        }
    }
}
