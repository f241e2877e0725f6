/*
 * Four raster animatable definitions, each picking one validator method and deriving its time
 * window from BeldazaAnimationTimer.Default.Now and durations in Settings. Start and end each read
 * Now separately, so the two bounds come from slightly different instants.
 */
using System;

namespace Beldaza.Core.Animation.Animatables
{
    public class BeldazaHistoricRainRasterAnimatableDefinition : BeldazaRainRasterAnimatableDefinition
    {
        /// <summary>
        /// A null start falls back to the current timer time instead of failing.
        /// </summary>
        public override DateTime GetAnimatableStart()
        {
            DateTime? start = Settings.Historic.RasterPeriodStart;
            return start == null ? BeldazaAnimationTimer.Default.Now : start.GetValueOrDefault();
        }

        /// <summary>
        /// A null end falls back to the current timer time, so with both values null the window is
        /// roughly empty.
        /// </summary>
        public override DateTime GetAnimatableEnd()
        {
            DateTime? end = Settings.Historic.RasterPeriodEnd;
            return end == null ? BeldazaAnimationTimer.Default.Now : end.GetValueOrDefault();
        }

        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForHistoricAnimation(Settings);
        }
    }

    /// <summary>
    /// Window reaches back by the realtime duration and ends one day ahead. For example, with a
    /// 6-hour duration at 12:00, start is 06:00 and end is 12:00 the next day.
    /// </summary>
    public class BeldazaRealtimeRainRasterAnimatableDefinition : BeldazaRainRasterAnimatableDefinition
    {
        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForRealtimeAnimation(Settings);
        }

        public override DateTime GetAnimatableStart()
        {
            // A missing duration fails with a plain Exception, not an InvalidOperationException.
            if (!Settings.Realtime.RasterPeriodDuration.HasValue)
            {
                throw new Exception("real time duration period is not specified");
            }

            return BeldazaAnimationTimer.Default.Now.Subtract(Settings.Realtime.RasterPeriodDuration.Value);
        }

        public override DateTime GetAnimatableEnd()
        {
            return BeldazaAnimationTimer.Default.Now.AddDays(1);
        }
    }

    /// <summary>
    /// Window spans the realtime duration back and the forecast duration ahead. For example, with 3
    /// hours back and 2 hours ahead at 12:00, it runs from 09:00 to 14:00.
    /// </summary>
    public class BeldazaForecastRainRasterAnimatableDefinition : BeldazaRainRasterAnimatableDefinition
    {
        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForForecastAnimation(Settings);
        }

        public override DateTime GetAnimatableStart()
        {
            if (!Settings.Forecast.RealTimeRasterPeriodDuration.HasValue)
            {
                throw new Exception("real time duration period is not specified");
            }

            return BeldazaAnimationTimer.Default.Now.Subtract(Settings.Forecast.RealTimeRasterPeriodDuration.Value);
        }

        public override DateTime GetAnimatableEnd()
        {
            if (!Settings.Forecast.ForecastRasterPeriodDuration.HasValue)
            {
                throw new Exception("Forecast duration period is not specified");
            }

            return BeldazaAnimationTimer.Default.Now.Add(Settings.Forecast.ForecastRasterPeriodDuration.Value);
        }
    }

    /// <summary>
    /// Window starts at the current time and extends only forward by the forecast duration.
    /// </summary>
    public class BeldazaForecastCumulativeRainRasterAnimatableDefinition : BeldazaRainRasterAnimatableDefinition
    {
        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForPureForecastAnimation(Settings);
        }

        public override DateTime GetAnimatableStart()
        {
            return BeldazaAnimationTimer.Default.Now;
        }

        public override DateTime GetAnimatableEnd()
        {
            // A missing forecast duration fails with a plain Exception at the time the end is
            // requested.
            if (!Settings.Forecast.ForecastRasterPeriodDuration.HasValue)
            {
                throw new Exception("Forecast duration period is not specified");
            }

            return BeldazaAnimationTimer.Default.Now.Add(Settings.Forecast.ForecastRasterPeriodDuration.Value);
        }
    }
}
