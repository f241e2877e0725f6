/*
 * Uploads a batch of files into a diagram buffer one file at a time, in the order given.
 * Subclasses supply the event processor and the single-file uploader, and the batch copies its
 * definition, structure, settings and buffer into that uploader before the loop. Each file passes
 * through the event processor, is uploaded, and is then cleaned up in a finally block. I/O and
 * invalid-raster failures are logged and collected so the remaining files still upload. The first
 * file is offered to InitializeRainCalculators, which does nothing unless overridden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Animation;
using Beldaza.Core.FileSystem.PointMeasurement;
using Beldaza.Core.FileSystem.Raster;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Diagrams.Data
{
    abstract class BeldazaDiagramDataBatchUploader : BeldazaAnimationDataBatchUploader
    {
        protected IBeldazaDiagramDataUploader SingleFileUploader { get; set; }
        public IBeldazaDiagramBuffer DiagramBuffer { get; set; }
        public IBeldazaFileChangeEventProcessor EventProcessor { get; protected set; }

        protected override void Validate()
        {
            base.Validate();
            if (DiagramBuffer == null)
            {
                throw new Exception("DiagramBuffer is missing");
            }
            if (EventProcessor == null)
            {
                throw new Exception("EventProcessor is missing");
            }
            if (SingleFileUploader == null)
            {
                throw new Exception("SingleFileUploader is missing");
            }
        }

        protected virtual void InitializeRainCalculators(IBeldazaFileName filename)
        {
        }

        protected override void UploadFiles(IList<IBeldazaFileName> filesToUploadInAscendingOrder)
        {
            if (filesToUploadInAscendingOrder.Count > 0)
            {
                // Rain calculators are set up once, from the earliest file; an empty list skips
                // this step.
                InitializeRainCalculators(filesToUploadInAscendingOrder.First());
            }

            SingleFileUploader.AnimatableDefinition = AnimatableDefinition;
            SingleFileUploader.Structure = Structure;
            SingleFileUploader.Settings = Settings;
            SingleFileUploader.DiagramBuffer = DiagramBuffer;

            foreach (IBeldazaFileName file in filesToUploadInAscendingOrder)
            {
                // The uploader works on the name returned by the event processor, and that same
                // name is cleaned up afterwards.
                IBeldazaFileName eventProcessedFileName = EventProcessor.ProcessCreated(file);
                try
                {
                    SingleFileUploader.UploadFile(eventProcessedFileName);
                }
                #region Catching Exceptions

                catch (System.IO.IOException e)
                {
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                    FileSystemExceptionsThrownDuringUploading.Add(e);
                }
                catch (Rain.Uploading.BeldazaInvalidRasterUploadingException e)
                {
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                    FileSystemExceptionsThrownDuringUploading.Add(e);
                }
                #endregion
                finally
                {
                    EventProcessor.CleanUpCreated(eventProcessedFileName);
                }

                // The progress bar steps once per file, including files whose upload failed.
                ProgressBar.Step();
            }
        }
    }
}
