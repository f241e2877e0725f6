/*
 * Base class for putting one raster file into a raster catalog with a FromTime and a ToTime.
 * Upload stores the time range, runs Validate and then DoUpload. DoUpload opens the file as a
 * raster dataset, passes it to the subclass's UploadRasterDatasetToCatalog, and releases the COM
 * objects afterwards. InsertRasterDatasetToCatalog is the shared step that writes the catalog row.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using ESRI.ArcGIS.Geodatabase;

using Beldaza.Core.FileSystem.Raster;
using Beldaza.Core.Properties;
using FenteLio.MelvoMex;

using MelvoMex.Dataset;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Rain.Uploading
{
    public abstract class EsriGisRasterUploader
    {
        public IRasterCatalogElement TargetCatalogElement { get; set; }

        protected DateTime ValidityStart { get; private set; }

        protected DateTime ValidityEnd { get; set; }

        public void Upload(string archiveFilePath, DateTime validityStart, DateTime validityEnd)
        {
            // The times are stored before Validate runs, so subclass validation can check them.
            // Subclasses may change ValidityEnd later, but not ValidityStart.
            ValidityStart = validityStart;
            ValidityEnd = validityEnd;

            Validate();
            DoUpload(archiveFilePath);
        }

        private void DoUpload(string temporaryRasterFilePath)
        {
            IRasterDataset rasterDataset = null;

            try
            {
                rasterDataset = OpenEsriGisRasterDataset(temporaryRasterFilePath);
                UploadRasterDatasetToCatalog(rasterDataset);
            }
            finally
            {
                // Runs whether or not the subclass upload succeeds. The dataset's workspace is
                // released before the dataset itself, because the workspace is reached through the
                // dataset.
                if (rasterDataset != null)
                {
                    CommonUtils.ReleaseComObject((rasterDataset as IDataset).Workspace);
                    CommonUtils.ReleaseComObject(rasterDataset);
                }
            }
        }

        protected virtual void Validate()
        {
            if (TargetCatalogElement == null || TargetCatalogElement.RasterCatalog == null)
            {
                throw new InvalidOperationException("TargetCatalogElement is invalid");
            }
        }

        private IRasterDataset OpenEsriGisRasterDataset(string filePath)
        {
            // The spatial reference is provided for the file before it is opened.
            BeldazaRasterSpatialReferenceProvider.ProvideSpatialReference(filePath);
            // The dataset is opened by its folder and file name. A null result becomes
            // BeldazaInvalidRasterUploadingException, which names the file without its extension.
            var rasterDataset = GdbUtils.OpenRasterDataset(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
            if (rasterDataset == null)
            {
                throw new BeldazaInvalidRasterUploadingException(Path.GetFileNameWithoutExtension(filePath));
            }

            return rasterDataset;
        }

        protected abstract void UploadRasterDatasetToCatalog(IRasterDataset rasterDataset);

        protected void InsertRasterDatasetToCatalog(IRasterDataset rasterDataset)
        {
            var targetSpatialReference = GdbUtils.GetSpatialReference(TargetCatalogElement.EsriFeatureClass);
            // The raster's extent must be compatible with the catalog's spatial reference;
            // otherwise nothing is inserted and a ValidationException is thrown.
            if (!GeometryUtils.IsShapeCompatibleWithSpatialReference((rasterDataset as IGeoDataset).Extent, targetSpatialReference))
            {
                throw new ValidationException(Resources.INCOMPATIBLE_RASTER_IS_USED);
            }

            using (var insertCursor = SmartRowCursor.MakeInsertCursor(TargetCatalogElement.RasterCatalog as IFeatureClass))
            {
                var rasterBuffer = GdbUtils.CreateFeatureBuffer(TargetCatalogElement.RasterCatalog as IFeatureClass);

                // The row name is the dataset name without its extension. FromTime and ToTime are
                // taken from the current validity range, which the subclass may have adjusted.
                TargetCatalogElement.SetRowValue(rasterBuffer, "Name", Path.GetFileNameWithoutExtension((rasterDataset as IDataset).Name));
                TargetCatalogElement.SetRowValue(rasterBuffer, "FromTime", ValidityStart);
                TargetCatalogElement.SetRowValue(rasterBuffer, "ToTime", ValidityEnd);
                (rasterBuffer as IRasterCatalogItem).RasterDataset = rasterDataset;

                insertCursor.InsertRow(rasterBuffer);

                // The feature buffer is released after the insert and before the cursor is
                // disposed at the end of the using block.
                CommonUtils.ReleaseComObject(rasterBuffer);
            }
        }
    }
}
