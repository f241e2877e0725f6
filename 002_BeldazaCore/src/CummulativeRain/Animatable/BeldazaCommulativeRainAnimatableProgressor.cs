/*
 * Exposes the time span covered by a shared accumulated raster to the animation progress UI. The
 * start and last registered timestamps are read from the raster's TotalInterval on every access,
 * and Duration is derived from them. The owning animatable assigns AccumulatedRaster when
 * animation starts. Until then, or while the raster has no interval, both timestamps are null and
 * Duration is zero. Dispose only clears the raster reference before the base disposal runs.
 */
using System;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Animation.GUI;
using FenteLio;
using MelvoMex;


namespace Beldaza.Core.CummulativeRain.Animatable
{
    public class BeldazaCommulativeRainAnimatableProgressor : BeldazaAnimatableProgressor, IBeldazaCommulativeRainAnimatableProgressor
    {
        public IBeldazaAccumulatedRaster AccumulatedRaster { get; set; }

        public override IBeldazaAnimationProgressControl CreateControl()
        {
            return new BeldazaCummulatedRainInfoControl();
        }

        public DateTime? StartTimestamp
        {
            get 
            {
                if (AccumulatedRaster == null || AccumulatedRaster.TotalInterval == null)
                {
                    return null;
                }
                return AccumulatedRaster.TotalInterval.Start; 
            }
        }

        public DateTime? LastRegisteredTimeStamp
        {
            get
            {
                if (AccumulatedRaster == null || AccumulatedRaster.TotalInterval == null)
                {
                    return null;
                }
                return AccumulatedRaster.TotalInterval.End;
            }
        }

        /// <summary>
        /// Example: an interval from 06:00 to 09:30 gives 3 h 30 min. If either end is missing, the
        /// result is a zero span, not null.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (!this.StartTimestamp.HasValue || !this.LastRegisteredTimeStamp.HasValue)
                {
                    return TimeSpan.FromHours(0);
                }
                return (this.LastRegisteredTimeStamp.Value - this.StartTimestamp.Value);
            }
        }

        public event EventHandler ParametersChanged;

        /// <summary>
        /// The handler is copied to a local so an unsubscribe between the null check and the call
        /// cannot lead to a null invocation. An exception from any subscriber is shown as an error
        /// message instead of reaching the caller.
        /// </summary>
        public void OnParametersChanged(EventArgs e)
        {
            try
            {
                var handler = ParametersChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception exception)
            {
                Application.ApplicationContext.ShowErrorMessage(exception.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            AccumulatedRaster = null;
            base.Dispose(disposing);
        }
    }
}
