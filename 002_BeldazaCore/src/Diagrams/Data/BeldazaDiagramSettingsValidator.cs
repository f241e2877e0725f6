/*
 * Checks animation settings before diagrams are built, throwing a ValidationException with a
 * resource message at the first rule that fails. Historic and realtime checks first run the
 * point-measurement and rain-raster validators, while forecast runs only the rain-raster one.
 * Historic needs both period bounds, an end strictly after the start and at least one minute
 * between them; realtime and forecast need a duration of at least one minute.
 */
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using Beldaza.Core.Properties;
using Beldaza.Core.Rain.Animatable;
using Beldaza.Core.Validation;
using FenteLio;
using MelvoMex.Gui;

namespace Beldaza.Core.Diagrams.Data
{
    public class BeldazaDiagramSettingsValidator
    {
        private readonly BeldazaPointMeasurementSettingsValidator m_pointMeasurementValidator = new BeldazaPointMeasurementSettingsValidator();
        private readonly BeldazaRainRasterSettingsValidator m_rainRasterValidator = new BeldazaRainRasterSettingsValidator();

        public void ValidateForHistoricAnimation(IBeldazaSettingsVersion settings)
        {
            m_pointMeasurementValidator.ValidateForHistoricAnimation(settings);
            m_rainRasterValidator.ValidateForHistoricAnimation(settings);

            var historic = settings.Historic;
            if (!historic.DiagramPeriodStart.HasValue || !historic.DiagramPeriodEnd.HasValue)
            {
                throw new ValidationException(Resources.INVALID_DIAGRAM_HISTORIC_PERIOD);
            }
            // Equal bounds are rejected here too, so the next check only sees positive spans.
            if (historic.DiagramPeriodEnd.Value <= historic.DiagramPeriodStart.Value)
            {
                throw new ValidationException(Resources.DIAGRAM_HISTORIC_PERIOD_STARTS_AFTER_END);
            }
            // Example: start 12:00:00 and end 12:00:30 give 0.5 minutes and fail; exactly one
            // minute passes.
            if (historic.DiagramPeriodEnd.Value.Subtract(historic.DiagramPeriodStart.Value).TotalMinutes < 1)
            {
                throw new ValidationException(Resources.DIAGRAM_HISTORIC_PERIOD_IS_TOO_SMALL);
            }
        }

        public void ValidateForRealtimeAnimation(IBeldazaSettingsVersion settings)
        {
            m_pointMeasurementValidator.ValidateForRealtimeAnimation(settings);
            m_rainRasterValidator.ValidateForRealtimeAnimation(settings);

            var realtime = settings.Realtime;
            if (!realtime.DiagramPeriodDuration.HasValue)
            {
                throw new ValidationException(Resources.INVALID_DIAGRAM_REALTIME_PERIOD);
            }
            // A duration of 59 seconds gives about 0.98 minutes and fails; negative durations also
            // fail here.
            if (realtime.DiagramPeriodDuration.Value.TotalMinutes < 1)
            {
                throw new ValidationException(Resources.DIAGRAM_REALTIME_PERIOD_IS_TOO_SMALL);
            }
        }

        public void ValidateForForecastAnimation(IBeldazaSettingsVersion settings)
        {
            m_rainRasterValidator.ValidateForForecastAnimation(settings);

            var forecast = settings.Forecast;
            if (!forecast.DiagramPeriodDuration.HasValue)
            {
                throw new ValidationException(Resources.INVALID_DIAGRAM_FORECAST_PERIOD);
            }
            // Same one-minute minimum as realtime: 30 seconds fails, 60 seconds passes.
            if (forecast.DiagramPeriodDuration.Value.TotalMinutes < 1)
            {
                throw new ValidationException(Resources.DIAGRAM_FORECAST_PERIOD_IS_TOO_SMALL);
            }
        }
    }
}
