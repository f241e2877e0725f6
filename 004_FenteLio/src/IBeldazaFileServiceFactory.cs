/*
 * Declares a factory that builds file services from versioned settings: raster services,
 * optionally for a given AnimationMode, and a point measurements service.
 */
namespace FenteLio
{
    public interface IBeldazaFileServiceFactory
    {
        IBeldazaFileService CreateRasterService(IBeldazaSettingsVersion settings);
        IBeldazaFileService CreateRasterService(IBeldazaSettingsVersion settings, AnimationMode animationMode);
        IBeldazaFileService CreatePointMeasurementsService(IBeldazaSettingsVersion settings);
    }
}
