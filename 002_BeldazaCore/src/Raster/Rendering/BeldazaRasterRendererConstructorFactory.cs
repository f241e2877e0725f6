/*
 * Chooses the renderer constructor from the animation mode, the data presentation and an optional
 * symbology mapping file. A None presentation yields null, so callers must handle that result. A
 * two-color ramp is used only for two-way cumulative mode and a spectral ramp for every other
 * mode. Rain intensity always uses the ramp. Any other presentation is treated as cumulative and
 * uses the ramp unless a mapping file path is given; in that case the file defines the symbology
 * and the ramp is not passed on.
 */
using FenteLio;

namespace Beldaza.Core.Raster.Rendering
{
    /// <summary>
    /// Factory responsible for creating a <see cref="IBeldazaRasterRendererConstructor"/> instance.
    /// </summary>
    internal class BeldazaRasterRendererConstructorFactory
    {
        /// <summary>
        /// Creates new instance of <see cref="IBeldazaRasterRendererConstructor"/>.
        /// </summary>
        /// <param name="animationMode">The animation mode.</param>
        /// <param name="dataPresentation">The data presentation mode.</param>
        /// <param name="cummulativeRasterSymbologyMappingFilePath">The cummulative raster symbology mapping file path.</param>
        /// <returns>New instance of <see cref="IBeldazaRasterRendererConstructor"/>.</returns>
        public IBeldazaRasterRendererConstructor CreateConstructor(AnimationMode animationMode, DataPresentation dataPresentation, string cummulativeRasterSymbologyMappingFilePath)
        {
            if (dataPresentation == DataPresentation.None)
            {
                return null;
            }

            BeldazaColorRampConstructor colorRampConstructor;

            // TwoWayThenCummulative is not matched here, so it gets the spectral ramp.
            if (animationMode == AnimationMode.TwoWayCummulative)
            {
                colorRampConstructor = new BeldazaBiColorRampConstructor();
            }
            else
            {
                colorRampConstructor = new BeldazaColorspectraRampConstructor();
            }

            if (dataPresentation == DataPresentation.RainIntensity)
            {
                return new BeldazaRainfallIntensityRasterRendererConstructor
                {
                    ColorRampConstructor = colorRampConstructor
                };
            }
            
            // Both null and "" count as no file and select the ramp-based cumulative constructor.
            if (string.IsNullOrEmpty(cummulativeRasterSymbologyMappingFilePath))
            {
                return new BeldazaCummulativeRasterRendererConstructor
                {
                    ColorRampConstructor = colorRampConstructor
                };
            }
            
            // Only the path is set on this constructor; the color ramp built above is not passed
            // to it.
            return new BeldazaCummulativeConfigurationFileDefinedRasterRendererConstructor
            {
                ConfigurationFilePath = cummulativeRasterSymbologyMappingFilePath
            };
        }
    }
}
