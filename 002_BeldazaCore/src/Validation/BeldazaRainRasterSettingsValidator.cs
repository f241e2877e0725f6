/*
 * Checks the stored settings before an animation mode runs, throwing a ValidationException with a
 * resource message at the first rule that fails. Each mode checks that its raster folder exists,
 * that the general mode matches, and that its period is present and at least one minute long.
 * Forecast validation always applies the pure forecast checks and adds the realtime-in-forecast
 * checks unless the data source is Cosmo. Folder existence is tested through
 * FileSystemContext.Default.
 */
using System;
using Beldaza.Core.Properties;
using FenteLio;
using MelvoMex.FileSystem;
using MelvoMex.Gui;

namespace Beldaza.Core.Validation
{
    public class BeldazaRainRasterSettingsValidator
    {
        public void ValidateForHistoricAnimation(IBeldazaSettingsVersion settings)
        {
            // The historic folder follows RasterDataSource: the Radolan path for Radolan, the
            // Cosmo path for Cosmo, and the historic path for any other source.
            string rasterPath = settings.General.RasterDataSource == RasterDataSource.Radolan
                                    ? settings.Radolan.RasterPath
                                    : settings.General.RasterDataSource == RasterDataSource.Cosmo
                                          ? settings.Cosmo.RasterPath
                                          : settings.Historic.RasterPath;
            // The folder is checked before the mode, so settings with both a missing folder and
            // the wrong mode report the path error.
            if (string.IsNullOrEmpty(rasterPath) || !FileSystemContext.Default.DirectoryExists(rasterPath))
            {
                throw new ValidationException(Resources.INVALID_HISTORIC_PATH);
            }

            var historicSettings = settings.Historic;

            if (settings.General.AnimationMode != AnimationMode.Historic)
            {
                throw new ValidationException(Resources.ANIMATION_MODE_IS_NOT_HISTORIC);
            }

            // Both bounds are required; a missing one fails before any comparison.
            if (!historicSettings.RasterPeriodStart.HasValue || !historicSettings.RasterPeriodEnd.HasValue)
            {
                throw new ValidationException(Resources.INVALID_HISTORIC_PERIOD);
            }
            // An end equal to the start is rejected too.
            if (historicSettings.RasterPeriodEnd.HasValue && historicSettings.RasterPeriodStart.HasValue &&
                historicSettings.RasterPeriodEnd.Value <= historicSettings.RasterPeriodStart.Value)
            {
                throw new ValidationException(Resources.HISTORIC_PERIOD_STARTS_AFTER_END);
            }
            // Only spans under a minute reach this check; a start of 10:00:00 with an end of
            // 10:00:30 gives 0.5 minutes and fails.
            if (historicSettings.RasterPeriodEnd.Value.Subtract(historicSettings.RasterPeriodStart.Value).TotalMinutes < 1)
            {
                throw new ValidationException(Resources.HISTORIC_PERIOD_IS_TOO_SMALL);
            }

        }

        public void ValidateForRealtimeAnimation(IBeldazaSettingsVersion settings)
        {
            var realtimeSettings = settings.Realtime;
            // The folder is checked first, so a missing folder is reported even when the mode is
            // also wrong.
            if (string.IsNullOrEmpty(realtimeSettings.RasterPath) ||
                !FileSystemContext.Default.DirectoryExists(realtimeSettings.RasterPath))
            {
                throw new ValidationException(Resources.INVALID_REALTIME_PATH);
            }

            if (settings.General.AnimationMode != AnimationMode.Realtime)
            {
                throw new ValidationException(Resources.ANIMATION_MODE_IS_NOT_REALTIME);
            }

            if (!realtimeSettings.RasterPeriodDuration.HasValue)
            {
                throw new ValidationException(Resources.INVALID_REALTIME_PERIOD);
            }
            // A duration of 30 seconds fails, while exactly one minute passes.
            if (realtimeSettings.RasterPeriodDuration.Value.TotalMinutes < 1)
            {
                throw new ValidationException(Resources.REALTIME_PERIOD_IS_TOO_SMALL);
            }
        }

        public void ValidateForForecastAnimation(IBeldazaSettingsVersion settings)
        {
            ValidateForPureForecastAnimation(settings);
            // With Cosmo as the source the realtime checks are skipped; any other source also
            // needs a valid realtime folder and duration in the forecast settings.
            if (!settings.General.RasterDataSource.Equals(RasterDataSource.Cosmo))
                ValidateForRealtimeInForecastAnimation(settings);
        }

        /// <summary>
        /// Reads the realtime fields of the Forecast section, not the Realtime section, while
        /// reusing the realtime error messages.
        /// </summary>
        private static void ValidateForRealtimeInForecastAnimation(IBeldazaSettingsVersion settings)
        {
            var forecastSettings = settings.Forecast;
            if (string.IsNullOrEmpty(forecastSettings.RealtimeRasterPath) ||
                !FileSystemContext.Default.DirectoryExists(forecastSettings.RealtimeRasterPath))
            {
                throw new ValidationException(Resources.INVALID_REALTIME_PATH);
            }

            if (!forecastSettings.RealTimeRasterPeriodDuration.HasValue)
            {
                throw new ValidationException(Resources.INVALID_REALTIME_PERIOD);
            }
            if (forecastSettings.RealTimeRasterPeriodDuration.Value.TotalMinutes < 1)
            {
                throw new ValidationException(Resources.REALTIME_PERIOD_IS_TOO_SMALL);
            }
        }

        /// <summary>
        /// Public, so forecast-only validation can run on its own; it also requires the mode to be
        /// Forecast.
        /// </summary>
        public void ValidateForPureForecastAnimation(IBeldazaSettingsVersion settings)
        {
            var forecastSettings = settings.Forecast;
            if (string.IsNullOrEmpty(forecastSettings.ForecastRasterPath) ||
                !FileSystemContext.Default.DirectoryExists(forecastSettings.ForecastRasterPath))
            {
                throw new ValidationException(Resources.INVALID_FORECAST_PATH);
            }

            // Checked after the folder, so a missing forecast folder is reported first.
            if (settings.General.AnimationMode != AnimationMode.Forecast)
            {
                throw new ValidationException(Resources.ANIMATION_MODE_IS_NOT_FORECAST);
            }

            if (!forecastSettings.ForecastRasterPeriodDuration.HasValue)
            {
                throw new ValidationException(Resources.INVALID_FORECAST_PERIOD);
            }
            // A forecast duration must be at least one minute, the same limit as the other modes.
            if (forecastSettings.ForecastRasterPeriodDuration.Value.TotalMinutes < 1)
            {
                throw new ValidationException(Resources.FORECAST_PERIOD_IS_TOO_SMALL);
            }
        }
    }
}
