/*
 * Opens a raster file as an ArcGIS dataset, creates its full raster and passes it with the file's
 * timestamp to the diagram buffer. The raster and dataset are COM objects released in nested
 * finally blocks, raster first, so both are released even if processing throws.
 */
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.FileSystem.Raster;
using Beldaza.Core.Rain.Uploading;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Diagrams.Data
{
    class BeldazaDiagramRasterDataUploader : BeldazaDiagramDataUploader
    {
        protected override void DoUploadFile(IBeldazaFileName fileName)
        {
            IRasterDataset2 rasterDataSet = (IRasterDataset2)OpenEsriGisRasterDataset(fileName.FilePath);
            try
            {
                IRaster raster = rasterDataSet.CreateFullRaster();
                try
                {
                    DiagramBuffer.ProcessRaster(raster, fileName.FileTimestamp);
                }
                finally
                {
                    if (raster != null)
                    {
                        CommonUtils.ReleaseComObject(raster);
                    }
                }
            }
            finally
            {
                if (rasterDataSet != null)
                {
                    CommonUtils.ReleaseComObject(rasterDataSet);
                }
            }
        }

        private IRasterDataset OpenEsriGisRasterDataset(string filePath)
        {
            // The spatial reference is provided for the file before the dataset is opened.
            BeldazaRasterSpatialReferenceProvider.ProvideSpatialReference(filePath);
            // The dataset is opened by the directory and file name split from the full path.
            var rasterDataset = GdbUtils.OpenRasterDataset(System.IO.Path.GetDirectoryName(filePath), System.IO.Path.GetFileName(filePath)); ;
            if (rasterDataset == null)
            {
                // A null dataset becomes BeldazaInvalidRasterUploadingException, which the batch
                // uploader logs and collects instead of aborting.
                throw new BeldazaInvalidRasterUploadingException(System.IO.Path.GetFileNameWithoutExtension(filePath));
            }
            return rasterDataset;
        }
    }
}
