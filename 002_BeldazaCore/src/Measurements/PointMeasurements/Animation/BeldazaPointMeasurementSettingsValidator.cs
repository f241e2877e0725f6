/*
 * Checks point measurement settings before a historic or realtime animation and throws a
 * ValidationException carrying a resource message at the first rule that fails. Each method checks
 * in a fixed order: the source directory first, then the animation mode, then the period. So
 * settings with both a bad path and the wrong mode report only the path error.
 */
using MelvoMex.Gui;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    /// <summary>
    /// This class is responsible for validating point measurement settings.
    /// </summary>
    public class BeldazaPointMeasurementSettingsValidator
    {
        /// <summary>
        /// Validates settings for historic animation.
        /// </summary>
        /// <param name="settings">An instance of <see cref="IBeldazaSettingsVersion" />.</param>
        /// <exception cref="ValidationException">If the given settings are not valid for historic animation.</exception>
        public void ValidateForHistoricAnimation(IBeldazaSettingsVersion settings)
        {
            // The directory is checked only when a raingauge source is configured. With source
            // type None, an empty or missing historic path passes.
            if (settings.RaingaugeData.SourceType != RaingaugeDataSourceType.None)
            {
                if (string.IsNullOrEmpty(settings.Historic.PointMeasurementsPath)
                    || !MelvoMex.FileSystem.FileSystemContext.Default.DirectoryExists(settings.Historic.PointMeasurementsPath)
                    )
                {
                    throw new ValidationException(Properties.Resources.INVALID_POINT_MEASUREMENT_HISTORIC_PATH);
                }
            }

            IBeldazaHistoricSettings historic = settings.Historic;
            if (settings.General.AnimationMode != AnimationMode.Historic)
            {
                throw new ValidationException(Properties.Resources.ANIMATION_MODE_IS_NOT_HISTORIC);
            }

            // Both bounds must be set. From here on the .Value reads below cannot hit an empty
            // nullable.
            if (!historic.PointMeasurementsPeriodStart.HasValue || !historic.PointMeasurementsPeriodEnd.HasValue)
            {
                throw new ValidationException(Properties.Resources.INVALID_POINT_MEASUREMENT_HISTORIC_PERIOD);
            }

            // An end equal to the start is rejected too. For example, start 10:00 and end 10:00
            // fails here rather than at the minimum-length check.
            if ((historic.PointMeasurementsPeriodEnd.HasValue && historic.PointMeasurementsPeriodStart.HasValue) &&
                historic.PointMeasurementsPeriodEnd <= historic.PointMeasurementsPeriodStart)
            {
                throw new ValidationException(Properties.Resources.POINT_MEASUREMENT_HISTORIC_PERIOD_STARTS_AFTER_END);
            }

            // The span must be at least one whole minute. For example, 10:00:00 to 10:00:30 gives
            // 0.5 minutes and throws.
            if (historic.PointMeasurementsPeriodEnd.Value.Subtract(historic.PointMeasurementsPeriodStart.Value)
                .TotalMinutes < 1)
            {
                throw new ValidationException(Properties.Resources.POINT_MEASUREMENT_HISTORIC_PERIOD_IS_TOO_SMALL);
            }
        }

        /// <summary>
        /// Validates settings for realtime animation.
        /// </summary>
        /// <param name="settings">An instance of <see cref="IBeldazaSettingsVersion" />.</param>
        /// <exception cref="ValidationException">If the given settings are not valid for realtime animation.</exception>
        public void ValidateForRealtimeAnimation(IBeldazaSettingsVersion settings)
        {
            // As in the historic check, the realtime path is ignored when the source type is None.
            if (settings.RaingaugeData.SourceType != RaingaugeDataSourceType.None)
            {
                if (string.IsNullOrEmpty(settings.Realtime.PointMeasurementsPath)
                    || !MelvoMex.FileSystem.FileSystemContext.Default.DirectoryExists(settings.Realtime.PointMeasurementsPath)
                    )
                {
                    throw new ValidationException(Properties.Resources.INVALID_POINT_MEASUREMENT_REALTIME_PATH);
                }
            }

            if (settings.General.AnimationMode != AnimationMode.Realtime)
            {
                throw new ValidationException(Properties.Resources.ANIMATION_MODE_IS_NOT_REALTIME);
            }

            IBeldazaRealtimeSettings realtime = settings.Realtime;
            // Without a duration there is no realtime window to animate, so a missing value is
            // rejected before its length is read.
            if (!realtime.PointMeasurementsPeriodDuration.HasValue)
            {
                throw new ValidationException(Properties.Resources.INVALID_POINT_MEASUREMENT_REALTIME_PERIOD);
            }

            // For example, a duration of 30 seconds gives TotalMinutes 0.5 and throws; exactly 60
            // seconds passes.
            if (realtime.PointMeasurementsPeriodDuration.Value.TotalMinutes < 1)
            {
                throw new ValidationException(Properties.Resources.POINT_MEASUREMENT_REALTIME_PERIOD_IS_TOO_SMALL);
            }
        }
    }
}
