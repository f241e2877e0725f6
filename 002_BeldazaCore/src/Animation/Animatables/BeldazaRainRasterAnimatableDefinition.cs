/*
 * Base for rain raster animatable definitions that supplies a raster file-change event processor
 * and a rain raster settings validator to its subclasses.
 */
using Beldaza.Core.FileSystem.Raster;
using Beldaza.Core.Rain.Animatable;
using Beldaza.Core.Validation;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    public abstract class BeldazaRainRasterAnimatableDefinition : BeldazaAnimatableDefinition
    {
        protected BeldazaRainRasterAnimatableDefinition()
        {
            EventProcessor = new BeldazaRasterFileChangeEventProcessor();
            SettingsValidator = new BeldazaRainRasterSettingsValidator();
        }

        /// <summary>
        /// Used by subclasses to validate Settings for their specific animation mode.
        /// </summary>
        protected BeldazaRainRasterSettingsValidator SettingsValidator { get; private set; }
    }
}
