/*
 * Opens a raster dataset from a file path and exposes a full raster created from it. The
 * constructor does all the work, so a created instance always has both objects. Dispose releases
 * both COM objects and suppresses finalization. The finalizer calls Dispose as well, so the
 * objects are released even when Dispose is never called.
 */
using System.IO;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using Itwh.Basestructures;
using Beldaza.Core.Animation;
using Beldaza.Core.FileSystem;
using Beldaza.Core.Rain.Uploading;
using FenteLio;
using MelvoMex.Gui;
using MelvoMex.Utils;
using System;
using Beldaza.Core.FileSystem.Raster;

namespace Beldaza.Core.Diagrams.Data
{
    internal class BeldazaDiagramRasterDataCreator : IDisposable
    {
        private IRasterDataset2 rasterDataset;

        public IRaster Raster { get; private set; }

        /// <summary>
        /// Each object is released only if it was created, so an instance whose construction failed
        /// partway can still be cleaned up here.
        /// </summary>
        private void ReleaseUnmangedResources()
        {
            if (this.Raster != null)
            {
                CommonUtils.ReleaseComObject(Raster);
            }
            if (rasterDataset != null)
            {
                CommonUtils.ReleaseComObject(rasterDataset);
            }
        }

        public BeldazaDiagramRasterDataCreator(IBeldazaFileName fileName)
        {
            // The cast assumes the opened dataset also implements IRasterDataset2.
            // CreateFullRaster is called only after the open has succeeded.
            rasterDataset = (IRasterDataset2)OpenEsriGisRasterDataset(fileName.FilePath);
            Raster = rasterDataset.CreateFullRaster();
        }

        ~BeldazaDiagramRasterDataCreator()
        {
            this.Dispose();
        }

        /// <summary>
        /// Splits the path into its directory and its file name, because the open call takes the
        /// two separately.
        /// </summary>
        private IRasterDataset OpenEsriGisRasterDataset(string filePath)
        {
            // The spatial reference is provided before the dataset is opened. A dataset that
            // cannot be opened throws BeldazaInvalidRasterUploadingException.
            BeldazaRasterSpatialReferenceProvider.ProvideSpatialReference(filePath);
            IRasterDataset raster = GdbUtils.OpenRasterDataset(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
            if (raster == null)
            {
                throw new BeldazaInvalidRasterUploadingException("Failed to load raster dataset");
            }
            return raster;
        }

        public void Dispose()
        {
            this.ReleaseUnmangedResources();
            // Once resources are released, the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }
    }
}
