/*
 * Base classes for uploading animation data in one batch. UploadAll clears the exception list,
 * runs Validate, and then hands control to DoUploadAllInInterval in a subclass. The derived
 * uploader asks its file service for the files between the animatable's start and end. It sizes
 * the progress bar by how many files there are and passes the list to the abstract UploadFiles.
 * Every property must be set before UploadAll is called, except ProgressBar, which falls back to a
 * dummy.
 */
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.ProgressBar;

namespace Beldaza.Core.Animation
{
    public abstract class BeldazaAnimationDataBatchUplaoderBase : IBeldazaAnimationDataBatchUploader
    {
        public IBeldazaAnimatableDefinition AnimatableDefinition { get; set; }

        public IBeldazaStructure Structure { get; set; }
        public IBeldazaSettingsVersion Settings { get; set; }

        public ISmartProgressBar ProgressBar { get; set; }

        public void UploadAll()
        {
            // A new list is made on each run so exceptions from an earlier run do not carry over.
            // The list is null until the first UploadAll, and it is already replaced when Validate
            // throws.
            FileSystemExceptionsThrownDuringUploading = new List<System.Exception>();

            // Validation comes before any upload work, so a missing property throws before any
            // file is requested.
            Validate();
            DoUploadAllInInterval();
        }

        public IList<System.Exception> FileSystemExceptionsThrownDuringUploading { get; private set; }

        protected abstract void DoUploadAllInInterval();

        protected virtual void Validate()
        {
            if (Structure == null)
                throw new System.Exception("Structure is missing");
            if (Settings == null)
                throw new System.Exception("Settings is missing");
            if (AnimatableDefinition == null)
                throw new System.

                    Exception("AnimatableDefinition is missing");
            if (ProgressBar == null)
            {
                // A missing progress bar is not an error. A dummy is put in its place so later
                // code can call ProgressBar without null checks.
                ProgressBar = new DummyProgressBar();
            }
            AnimatableDefinition.ValidateAnimatable();
        }
    }

    public abstract class BeldazaAnimationDataBatchUploader : BeldazaAnimationDataBatchUplaoderBase
    {
        public IBeldazaFileService FileService { get; set; }

        private IEnumerable<IBeldazaFileName> GetAllFilesOfScopeInChronologicalOrder()
        {
            System.DateTime start = AnimatableDefinition.GetAnimatableStart();
            System.DateTime end = AnimatableDefinition.GetAnimatableEnd();
            return FileService.GetChronologicallyOrderedFiles(start, end);
        }

        protected override void DoUploadAllInInterval()
        {
            // ToList queries the file service once, so the count given to the progress bar matches
            // the list passed to UploadFiles.
            IList<IBeldazaFileName> filesToUploadInAscendingOrder = GetAllFilesOfScopeInChronologicalOrder().ToList();

            ProgressBar.Initialize(Beldaza.Core.Properties.Resources.UPLOADING_RASTERS, filesToUploadInAscendingOrder.Count);

            UploadFiles(filesToUploadInAscendingOrder);
        }

        protected virtual void OnUploadingBatchSequenceFile(IBeldazaFileName fileName)
        {
        }

        protected abstract void UploadFiles(IList<IBeldazaFileName> filesToUploadInAscendingOrder);

        protected override void Validate()
        {
            // FileService is checked before the base checks, so its error is the one reported when
            // several properties are missing.
            if (FileService == null)
                throw new System.Exception("FileService is missing");
            base.Validate();
        }
    }
}
