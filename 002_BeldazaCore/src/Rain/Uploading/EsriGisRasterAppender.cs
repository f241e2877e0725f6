/*
 * Inserts a raster as given, with no neighbour adjustment; Validate requires its time range to
 * span at least one minute, so an end before or equal to the start is rejected.
 */
using System;

using ESRI.ArcGIS.Geodatabase;

namespace Beldaza.Core.Rain.Uploading
{
    public class EsriGisRasterAppender : EsriGisRasterUploader
    {
        protected override void Validate()
        {
            base.Validate();

            if (ValidityEnd.Subtract(ValidityStart).TotalMinutes < 1.0)
            {
                throw new InvalidOperationException("Too small time serie duration");
            }
        }

        protected override void UploadRasterDatasetToCatalog(IRasterDataset rasterDataset)
        {
            InsertRasterDatasetToCatalog(rasterDataset);
        }
    }
}
