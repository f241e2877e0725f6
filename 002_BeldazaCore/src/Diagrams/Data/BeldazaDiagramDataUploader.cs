/*
 * Uploads one file into a diagram buffer: UploadFile checks that the buffer, structure and
 * animatable definition are set, then delegates to DoUploadFile.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    abstract class BeldazaDiagramDataUploader : IBeldazaDiagramDataUploader
    {
        public IBeldazaSettingsVersion Settings { get; set; }
        public IBeldazaStructure Structure { get; set; }
        public IBeldazaDiagramBuffer DiagramBuffer { get; set; }
        public IBeldazaAnimatableDefinition AnimatableDefinition { get; set; }

        public void UploadFile(IBeldazaFileName fileName)
        {
            // Validation runs on every call, so a missing property fails the upload at the moment
            // the file is processed.
            Validate();
            DoUploadFile(fileName);
        }

        private void Validate()
        {
            if (DiagramBuffer == null)
            {
                throw new Exception("DiagramBuffer is missing");
            }
            if (Structure == null)
            {
                throw new Exception("Structure is missing");
            }
            if (AnimatableDefinition == null)
            {
                throw new Exception("AnimatableDefinition is missing");
            }
        }

        protected abstract void DoUploadFile(IBeldazaFileName fileName);
    }
}
