/*
 * Exports the raster mapping for the raster extent stored in the application settings to the
 * repository's raster mapping path, behind a dialog progress bar. If no raster extent is
 * configured, it throws RadolanConversionException before doing any work. Application must be set
 * first, because RasterExtent reads through it.
 */
using Beldaza.Core.Framework;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Conversion.FromRadolan
{
    public class RadolanMappingExporter
    {
        public IBeldazaApplication Application { get; set; }

        public void Export()
        {
            if (RasterExtent == null)
            {
                throw new RadolanConversionException(Properties.Resources.NO_ACTIVE_RASTER_EXTENT);
            }

            var repository = new BeldazaApplicationDataRepository();
            repository.Initialize();
            string path = repository.GetRasterMappingPath();

            var converter = new RadolanConverter(Application.Settings.StoredSettings);
            using (var progressBar = ((ISmartApplicationContext) Application.ApplicationContext).CreateDialogProgressBar())
            {
                converter.CreateRasterMappingAndStoreToXml(RasterExtent, path, progressBar);
            }
        }

        /// <summary>
        /// Read from the stored settings on every access rather than cached.
        /// </summary>
        private IBeldazaRasterExtent RasterExtent
        {
            get { return Application.Settings.StoredSettings.Raster; }
        }
    }
}
