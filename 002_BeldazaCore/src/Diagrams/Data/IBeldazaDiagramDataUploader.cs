/*
 * Contract for uploading one file into a diagram buffer, using the settings, structure and
 * animatable definition it holds.
 */
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    public interface IBeldazaDiagramDataUploader
    {
        IBeldazaSettingsVersion Settings { get; set; }
        IBeldazaStructure Structure { get; set; }
        IBeldazaDiagramBuffer DiagramBuffer { get; set; }
        IBeldazaAnimatableDefinition AnimatableDefinition { get; set; }

        /// <summary>
        /// Expects the four properties to be assigned before it is called.
        /// </summary>
        void UploadFile(IBeldazaFileName fileName);
    }
}
