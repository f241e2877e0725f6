using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geoprocessing;
using FenteLio.MelvoMex;
using System;
using MelvoMex.ProgressBar;

namespace Beldaza.Core.Utils.Geoprocessing.Geoprocessor
{
    /// <summary>
    /// Abstract class providing execution without  intermediate results
    /// </summary>
    public abstract class QuickGeoprocessor : IDisposable
    {
        protected ESRI.ArcGIS.Geoprocessor.Geoprocessor m_geoprocessor;
        protected ISmartProgressBar m_progressBar;

        /// <summary>
        /// Provides geoprocess execution
        /// </summary>
        public abstract void Execute(ESRI.ArcGIS.Geoprocessor.IGPProcess process, ISmartProgressBar progressBar);

        /// <summary>
        /// Default constructor always adding no output and overwrite output
        /// </summary>
        protected QuickGeoprocessor()
        {
            // Overwriting outputs lets the fixed scratch names be reused on every run; outputs are
            // kept off the map.
            m_geoprocessor = new ESRI.ArcGIS.Geoprocessor.Geoprocessor { AddOutputsToMap = false, OverwriteOutput = true};
        }

        /// <summary>
        /// Validate result, throw exception in case of canceled by user or error
        /// </summary>
        /// <param name="geoprocessorResult">Result of execution</param>
        protected void ValidateToolExecution(IGeoProcessorResult geoprocessorResult)
        {
            // No return value, no validation
            if (geoprocessorResult == null)
            {
                // A null result is treated as success.
                return;
            }

            // Error or canceled
            if(geoprocessorResult.Status == esriJobStatus.esriJobCancelled)
            {
                throw new OperationAbortedException();
            }

            // Was there an error during processing
            // Severity levels: 0 informative, 1 warning, 2 error
            if(geoprocessorResult.MaxSeverity > 1)
            {
                // Gather error message
                string message = geoprocessorResult.GetMessages(2);
                // A failure with no error text passes silently.
                if (!String.IsNullOrEmpty(message))
                {
                    throw new BeldazaGeoprocessingException(message);
                }
            }
        }

        /// <summary>
        /// Dispose all the stuff
        /// </summary>
        public virtual void Dispose()
        {
            // Only the reference is dropped; the geoprocessor object itself is not released.
            m_geoprocessor = null;
        }
    }
}
