/*
 * Forecast variant of the dynamic cumulative raster animatable. It accepts only created files that
 * come from the forecast source and are timestamped no later than the definition's end. On each
 * content check it fills any gap between the end of the accumulated interval and that end.
 */
using System;
using Beldaza.Core.Animation.Animatables;
using FenteLio;

namespace Beldaza.Core.CummulativeRain.Animatable
{
    internal class BeldazaForecastCumulativeRasterAnimatable : BeldazaDynamicCumulativeRasterAnimatable
    {
        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaForecastCumulativeRainRasterAnimatableDefinition
                       {
                           SettingsEngine = this.Application.Settings,
                       };
        }

        protected override bool IsCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            DateTime highEdge = Definition.GetAnimatableEnd();
            return (base.IsCreatedFileAcceptable(e)) &&
                   (e.FileName.DynamicSource == DynamicDataSource.Forecast) &&
                   (e.FileName.FileTimestamp <= highEdge);
        }

        protected override void ValidateContents()
        {
            base.ValidateContents();


            DateTime highEdge = Definition.GetAnimatableEnd();
            DateTime lowEdge = Definition.GetAnimatableStart();
            IBeldazaInterval interval = AccumulatedRaster.TotalInterval;
            // Example: if the accumulated raster ends at 12:00 and the window ends at 18:00, files
            // from 12:00 to 18:00 are added. With no interval yet, the whole window is loaded from
            // its start.
            if ((interval == null) || (interval.End < highEdge))
            {
                AddNewFilesInInterval(interval != null ? interval.End : lowEdge, highEdge);
            }
        }
    }
}
