/*
 * Fills a settings version with fixed test values. These cover a spatial reference built from code
 * 25832, the animation and presentation modes, workspace folders for forecast, realtime and
 * historic rasters and point data, and several period durations. All historic periods start and
 * end at the animation timer's current time. EditSettings works on a copy, while
 * EditSettingsWithoutCopying changes the object it is given.
 */
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Animation;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Settings
{
    public class BeldazaSettingsEditorForTest
    {
        /// <summary>
        /// Clones first so the caller's settings stay unchanged; only the returned clone carries
        /// the test values.
        /// </summary>
        public IBeldazaSettingsVersion EditSettings(IBeldazaSettingsVersion settings)
        {
            IBeldazaSettingsVersion clone = settings.Clone();
            EditSettingsWithoutCopying(clone);

            return clone;
        }

        /// <summary>
        /// Overwrites the given object in place, so any listener on its groups sees each
        /// assignment.
        /// </summary>
        public void EditSettingsWithoutCopying(IBeldazaSettingsVersion settings)
        {
            settings.General.SpatialReference = GeometryUtils.CreateSpatialReference(25832);
            settings.General.AnimationMode = AnimationMode.BeldazaTime;
            settings.General.Presentation = DataPresentation.Cumulative;

            settings.Forecast.ForecastRasterPath = "D:\\Work\\BELDAZA\\test\\workspace\\forecast";
            settings.Forecast.RealtimeRasterPath = "D:\\Work\\BELDAZA\\test\\workspace\\realt";

            settings.Historic.RasterPath = "D:\\Work\\BELDAZA\\test\\workspace\\archive";
            settings.Realtime.RasterPath = "D:\\Work\\BELDAZA\\test\\workspace\\real";

            settings.Historic.PointMeasurementsPath = "D:\\Work\\BELDAZA\\test\\workspace\\point\\archive";
            settings.Realtime.PointMeasurementsPath = "D:\\Work\\BELDAZA\\test\\workspace\\point\\real";

            // A TimeSpan of (6, 0, 0) is six hours; the forecast raster duration below is one
            // hour.
            settings.Realtime.RasterPeriodDuration = new TimeSpan(6, 0, 0);
            settings.Forecast.RealTimeRasterPeriodDuration = new TimeSpan(6, 0, 0);
            settings.Forecast.ForecastRasterPeriodDuration = new TimeSpan(1, 0, 0);

            // Start and end both read the timer's Now, giving a period of no or almost no length.
            settings.Historic.RasterPeriodStart = BeldazaAnimationTimer.Default.Now;
            settings.Historic.RasterPeriodEnd = BeldazaAnimationTimer.Default.Now;
            settings.Historic.PointMeasurementsPeriodStart = BeldazaAnimationTimer.Default.Now;
            settings.Historic.PointMeasurementsPeriodEnd = BeldazaAnimationTimer.Default.Now;
            settings.Realtime.PointMeasurementsPeriodDuration = new TimeSpan(4, 0, 0);

            settings.Historic.DiagramPeriodStart = BeldazaAnimationTimer.Default.Now;
            settings.Historic.DiagramPeriodEnd = BeldazaAnimationTimer.Default.Now;
            settings.Realtime.DiagramPeriodDuration = new TimeSpan(4, 0, 0);
            settings.Forecast.DiagramPeriodDuration = new TimeSpan(2, 0, 0);
        }
    }
}
