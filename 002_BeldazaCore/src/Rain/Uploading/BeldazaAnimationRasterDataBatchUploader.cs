using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Beldaza.Core.Animation;
using FenteLio;
using Beldaza.Core.Structure.Description;
using FenteLio.MelvoMex;


namespace Beldaza.Core.Rain.Uploading
{
    /// <summary>
    /// Uploads RASTER animation data batches to the BELDAZA database structure.
    /// </summary>
    public class BeldazaAnimationRasterDataBatchUploader : BeldazaAnimationDataBatchUploader
    {
        /// <summary>
        /// Span between sequence steps - represented as 
        /// <see cref="TimeSpan"/>
        /// </summary>
        public static readonly TimeSpan RASTERS_MINIMAL_DISTANCE = new TimeSpan(0, 0, 1);

        /// <summary>
        /// Default time step for those rasters for which it is
        /// impossible to calculate the correct time step to the 
        /// next sequence element.
        /// </summary>
        private TimeSpan DefaultRasterSpan
        {
            get 
            {
                return DefaultRasterTimeSpanProvider.GetDefaultRasterSpan(Settings);
            }
        }

        /// <summary>
        /// Uploads a list of filename sorted by time in ascending order to the selected
        /// </summary>
        protected override void UploadFiles(IList<IBeldazaFileName> filesToUploadInAscendingOrder)
        {
            // All files in the batch go into the dynamic raster catalog element.
            var fileUploader = new EsriGisRasterAppender
                                   {
                                        TargetCatalogElement = (IRasterCatalogElement)Structure[StructureConstants.DynamicRasterCatalog.ELEMENT_NAME]
                                   };

            // adding raster files
            // (also retrieving information like start and end time)
            for (int i = 0; i < filesToUploadInAscendingOrder.Count; i++)
            {
                // Each raster's end time is derived from the following file, so the list must be
                // sorted ascending.
                IBeldazaFileName nextFileName = i < filesToUploadInAscendingOrder.Count - 1
                                                 ? filesToUploadInAscendingOrder[i + 1]
                                                 : null;
                IBeldazaFileName currentFileName = filesToUploadInAscendingOrder[i];

                // When consecutive files share a timestamp, only the last of them is uploaded;
                // earlier duplicates are skipped but still advance the progress bar.
                if (nextFileName == null ||
                    currentFileName.FileTimestamp != nextFileName.FileTimestamp)
                {
                    UploadBatchSequenceFile(fileUploader, currentFileName, nextFileName);
                }

                ProgressBar.Step();
            }
        }

        private void UploadBatchSequenceFile(EsriGisRasterAppender fileUploader, IBeldazaFileName currentName, IBeldazaFileName nextName)
        {
            OnUploadingBatchSequenceFile(currentName);
            
            DateTime startTime = currentName.FileTimestamp;
            // Example: files at 10:00 and 10:05 give the first raster the span 10:00:00 to
            // 10:04:59. The last file gets the configured default span.
            DateTime endTime = nextName != null
                                   ? nextName.FileTimestamp.Subtract(RASTERS_MINIMAL_DISTANCE)
                                   : startTime.Add(DefaultRasterSpan);

            // IO and invalid-raster errors are collected rather than thrown, so one bad file does
            // not stop the batch.
            try
            {
                using (var rasterLocationProvider = new BeldazaTemporaryRasterLocationProvider(currentName.FilePath))
                {
                    fileUploader.Upload(rasterLocationProvider.SafeFilePath, startTime, endTime);
                }
            }
            catch (IOException e)
            {
                Trace.WriteLine(e.ToString());
                FileSystemExceptionsThrownDuringUploading.Add(e);
            }
            catch (BeldazaInvalidRasterUploadingException eNv)
            {
                Trace.WriteLine(eNv.ToString());
                FileSystemExceptionsThrownDuringUploading.Add(eNv);
            }
        }
    }
}
