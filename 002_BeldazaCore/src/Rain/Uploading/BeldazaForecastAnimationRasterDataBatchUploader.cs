/*
 * Extends the raster batch uploader so that, for each file passed to the upload hook, the newest
 * timestamp from a real-time source is kept in LastRealtimeDate.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Rain.Uploading
{
    public class BeldazaForecastAnimationRasterDataBatchUploader : BeldazaAnimationRasterDataBatchUploader, IBeldazaForecastAnimationDataBatchUploader
    {
        public BeldazaForecastAnimationRasterDataBatchUploader()
        {
            LastRealtimeDate = DateTime.MinValue;
        }

        /// <summary>
        /// Gets the last uploaded real time data time stamp value.
        /// </summary>
        /// <value>The last real time date.</value>
        public DateTime LastRealtimeDate { get; set; }

        protected override void OnUploadingBatchSequenceFile(IBeldazaFileName fileName)
        {
            base.OnUploadingBatchSequenceFile(fileName);

            if (fileName.DynamicSource == DynamicDataSource.RealTime)
            {
                // Keeps the maximum, and the hook runs before the upload attempt, so a failed
                // upload still advances the date.
                if (fileName.FileTimestamp > LastRealtimeDate)
                    LastRealtimeDate = fileName.FileTimestamp;
            }
        }
    }
}
