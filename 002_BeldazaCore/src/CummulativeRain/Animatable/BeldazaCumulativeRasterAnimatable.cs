/*
 * Builds a cumulative rain raster for an animation scope by adding every raster file in the
 * definition's start-to-end window into one accumulator. Initialize creates the accumulator from
 * the settings through the default factory. DoCreateStartSnapshot then reads the chronologically
 * ordered files, adds each one, overwrites the stored cumulated dataset and adds it to the map
 * with a histogram. Each file passes through the definition's event processor before it is opened,
 * and its COM objects are released afterwards. OnAnimationStart creates a progressor that shares
 * the same accumulator, and OnAnimationEnd disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.FileSystem.Raster;
using Beldaza.Core.Raster.Cumulative;
using Beldaza.Core.Rain.Uploading;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.ProgressBar;
using MelvoMex.Utils;

namespace Beldaza.Core.CummulativeRain.Animatable
{
    internal abstract class BeldazaCumulativeRasterAnimatable : BeldazaSingleFileSourceAnimatable, IBeldazaCumulativeRasterAnimatable
    {
        /// <summary>
        /// Set in Initialize. ValidateInitialized throws if it is still null. OnAnimationStart
        /// hands this same instance to the progressor, so the progress UI sees the interval it
        /// currently covers.
        /// </summary>
        protected IBeldazaAccumulatedRaster AccumulatedRaster { get; set; }

        /// <summary>
        /// Returns the live accumulator so tests can inspect what the snapshot added.
        /// </summary>
        internal IBeldazaAccumulatedRaster GetAccumulatedRasterForTest()
        {
            return AccumulatedRaster;
        }

        protected override void Initialize()
        {
            AccumulatedRaster = CreateAccumulatedRaster();
        }

        protected override void DoCreateStartSnapshot(ISmartProgressBar progressBar)
        {
            ConstructInitialRaster(progressBar);
        }

        private IBeldazaAccumulatedRaster CreateAccumulatedRaster()
        {
            return BeldazaCumulatedRasterFactory.Default.CreateAccumulatedRaster(Settings);
        }

        protected override void ValidateInitialized()
        {
            base.ValidateInitialized();
            if (AccumulatedRaster == null)
            {
                throw new InvalidOperationException("AccumulatedRaster is not specified");
            }
        }

        protected override void DoCustomValidation()
        {}

        private void ConstructInitialRaster(ISmartProgressBar progressBar)
        {
            IList<IBeldazaFileName> fileNames = GetAllFilesOfScope().ToList();
            // With no files in scope, nothing is written to the dataset or the map, and the
            // progress bar is left uninitialized.
            if (!fileNames.Any())
            {
                return;
            }

            // The maximum is one step per file plus one for writing the dataset. For example, 12
            // files give a maximum of 13. After the map layer is added, the bar is set straight to
            // its maximum.
            progressBar.Initialize(null, fileNames.Count + 1);
            foreach (IBeldazaFileName fn in fileNames)
            {
                AccumulateRasterInternallyFromSafeLocation(fn);
                progressBar.Step();
            }
            // The stored cumulated raster is overwritten only after all files are added, so it is
            // written once per snapshot with the full total.
            BeldazaCumulatedRasterFactory.Default.CreateCummulativeDatasetWriter(Application).OverwriteAccumulatedRaster(Structure.CummulatedRasterName, AccumulatedRaster);
            progressBar.Step();
             
            IDynamicResultHistogram hist = AccumulatedRaster.CreateHistogram();
            MapRepresentation.AddRasterToMap(Structure.CummulatedRasterName, hist);
            progressBar.Update(progressBar.Message, progressBar.Maximum);

            // The map and table of contents are refreshed last, so they show the newly added
            // layer.
            Application.ApplicationContext.DefaultMapContext.Refresh();
            Application.ApplicationContext.RefreshToc();
        }

        private IEnumerable<IBeldazaFileName> GetAllFilesOfScope()
        {

            // The window edges come from the definition, and the files are returned in time order
            // from low edge to high edge.
            DateTime highEdge = Definition.GetAnimatableEnd();
            DateTime lowEdge = Definition.GetAnimatableStart();
            return FileService.GetChronologicallyOrderedFiles(lowEdge, highEdge);
        }

        protected void AccumulateRasterInternally(IBeldazaFileName fileName)
        {
            IRasterDataset raster = null;
            try
            {
                // The finally block releases the workspace and then the dataset, so COM handles
                // are freed even when the cast or AddRaster throws.
                raster = OpenEsriGisRasterDataset(fileName.FilePath);

                AccumulatedRaster.AddRaster((IRasterDataset2)raster, fileName);
            }
            finally
            {
                if (raster != null)
                {
                    CommonUtils.ReleaseComObject(((IDataset)raster).Workspace);
                    CommonUtils.ReleaseComObject(raster);
                }
            }
        }

        protected void AccumulateRasterInternallyFromSafeLocation(IBeldazaFileName fileName)
        {
            // ProcessCreated returns the name that is actually accumulated. That same returned
            // name goes to CleanUpCreated in the finally block, so cleanup runs even when
            // accumulation fails.
            fileName = Definition.EventProcessor.ProcessCreated(fileName);
            try
            {
                AccumulateRasterInternally(fileName);
            }
            finally
            {
                Definition.EventProcessor.CleanUpCreated(fileName);
            }
        }

        private IRasterDataset OpenEsriGisRasterDataset(string filePath)
        {
            // The spatial reference is provided for the file before it is opened. A null result
            // from opening becomes an invalid-upload exception naming the file without its
            // extension.
            BeldazaRasterSpatialReferenceProvider.ProvideSpatialReference(filePath);
            IRasterDataset raster = GdbUtils.OpenRasterDataset(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
            if (raster == null)
            {
                throw new BeldazaInvalidRasterUploadingException(Path.GetFileNameWithoutExtension(filePath));
            }
            return raster;
        }

        public override void OnAnimationStart()
        {
            // The progressor gets the same application and accumulator, so its timestamps follow
            // whatever this animatable adds later.
            Progressor = new BeldazaCommulativeRainAnimatableProgressor
                             {
                                 Application = Application,
                                 AccumulatedRaster = AccumulatedRaster
                             };
        }

        /// <summary>
        /// Disposal clears the progressor's raster reference. Nulling the property means the next
        /// start builds a fresh progressor.
        /// </summary>
        public override void OnAnimationEnd()
        {
            if (Progressor != null)
            {
                Progressor.Dispose();
            }
            Progressor = null;
        }

        public IBeldazaAnimatableProgressor Progressor { get; private set; }
    }
}
