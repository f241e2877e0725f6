/*
 * Fills diagram data for an animation from both raster and point sources. DoCreateStartSnapshot
 * first builds a diagram buffer from an update definition chosen by the subclass and initialized
 * with the structure. Then, inside one edit operation on the dynamic workspace, it runs a raster
 * batch uploader followed by a point batch uploader, and both write into that buffer. Point data
 * comes from a SQL uploader when rain gauge data is configured as a database source, and from the
 * point file service otherwise. File-system errors collected by an uploader are handed to the
 * subclass. Any exception aborts the edit and propagates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Diagrams.Data;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Editing;
using MelvoMex.Utils;

namespace Beldaza.Core.Diagrams.Animation
{
    internal abstract class BeldazaDiagramAnimatable : BeldazaPointAndRasterAnimatable
    {
        /// <summary>
        /// Read from the application logic on each access. DoCustomValidation throws if it is null
        /// because the subclasses' update definitions are built from it.
        /// </summary>
        protected IBeldazaDiagrams Diagrams { get { return Application.Logics.Diagrams; } }
        /// <summary>
        /// Set by DoCreateStartSnapshot and shared by every uploader created afterwards, so
        /// uploaders must not be created before the snapshot step builds it.
        /// </summary>
        protected IBeldazaDiagramBuffer DiagramBuffer { get; set; }

        protected override void DoCustomValidation()
        {
            if (this.Diagrams == null)
            {
                throw new InvalidOperationException("Diagrams are not specified");
            }
        }

        protected override void DoCreateStartSnapshot(ISmartProgressBar progressBar)
        {
            this.DiagramBuffer = CreateDiagramValuesBuffer();
            LoadAnimatedItemsWithinEditOperation(progressBar);
        }

        private IBeldazaDiagramBuffer CreateDiagramValuesBuffer()
        {
            // The buffer is initialized before any uploader receives it.
            var result = InstantiateDiagramBuffer();
            result.Initialize();
            return result;
        }

        private BeldazaDiagramBuffer InstantiateDiagramBuffer()
        {
            IBeldazaDiagramUpdateDefinition diagramUpdateDefinition = InstantiateDiagramUpdateDefinition();
            // The update definition is initialized with the structure before the buffer is built
            // around it.
            diagramUpdateDefinition.Initialize(Structure);
            return new BeldazaDiagramBuffer
            {
                DiagramUpdateDefinition = diagramUpdateDefinition,
                Structure = Structure,
            };
        }

        protected abstract IBeldazaDiagramUpdateDefinition InstantiateDiagramUpdateDefinition();

        private void LoadAnimatedItemsWithinEditOperation(ISmartProgressBar progressBar)
        {
            // Both uploads commit together under one operation name. On any exception, including
            // one rethrown by the subclass's error handler, the edit is aborted and the exception
            // rethrown.
            var operation = SmartEditingOperation.CreateWithoutEditorIfPossible(this.Structure.DynamicWorkspace);
            operation.ApplicationContext = (ISmartApplicationContext)Application.ApplicationContext;
            try
            {
                operation.StartEditing();
                LoadAnimatedItems(progressBar);
                operation.StopEditing(Properties.Resources.UPLOAD_DYNAMIC_DATA_OPERATION);
            }
            catch (Exception)
            {
                operation.AbortEditing();
                throw;
            }
        }

        protected void LoadAnimatedItems(ISmartProgressBar progressBar)
        {
            // Raster data is uploaded before point data, and both uploaders share the same
            // progress bar.
            UploadAll(CreateRasterDataUploader(progressBar));
            UploadAll(CreatePointDataUploader(progressBar));
        }

        private void UploadAll(IBeldazaAnimationDataBatchUploader rasterDataUploader)
        {
            rasterDataUploader.UploadAll();
            // File-system exceptions collected by the uploader are passed to the subclass as one
            // list after UploadAll returns. An empty list skips the call.
            if (rasterDataUploader.FileSystemExceptionsThrownDuringUploading.Any())
            {
                OnFileSystemExceptionsThrownDuringUploading(rasterDataUploader.FileSystemExceptionsThrownDuringUploading);
            }
        }

        private IBeldazaAnimationDataBatchUploader CreateRasterDataUploader(ISmartProgressBar progressBar)
        {
            return new BeldazaDiagramRasterDataBatchUploader
                       {
                           Structure = Structure,
                           FileService = RasterFileService,
                           Settings = Application.Settings.StoredSettings,
                           AnimatableDefinition = Definition,
                           DiagramBuffer = DiagramBuffer,
                           ProgressBar = progressBar,
                       };
        }

        private IBeldazaAnimationDataBatchUploader CreatePointDataUploader(ISmartProgressBar progressBar)
        {
            // The database source type selects the SQL uploader, which is given no file service.
            // Every other source type reads point files through PointFileService.
            if (Settings.RaingaugeData.SourceType == RaingaugeDataSourceType.Database)
            {
                return new BeldazaSqlDiagramPointDataBatchUploader
                           {
                               Structure = Structure,
                               Settings = Settings,
                               AnimatableDefinition = Definition,
                               DiagramBuffer = DiagramBuffer,
                               ProgressBar = progressBar,
                           };
            }

            return new BeldazaDiagramPointDataBatchUploader
                       {
                           Structure = Structure,
                           FileService = PointFileService,
                           Settings = Settings,
                           AnimatableDefinition = Definition,
                           DiagramBuffer = DiagramBuffer,
                           ProgressBar = progressBar,
                       };
        }

        /// <summary>
        /// Subclasses decide whether collected file-system errors are ignored or rethrown, which in
        /// turn decides whether the snapshot edit commits.
        /// </summary>
        protected abstract void OnFileSystemExceptionsThrownDuringUploading(IList<Exception> exceptions);
    }
}
