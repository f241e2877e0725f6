/*
 * Keeps independent rasters in a list sorted by timestamp and combines them into one aggregated
 * raster only when a value is requested. Adding a raster or dropping old ones sets the aggregate
 * to null. The next GetRasterValue then rebuilds it by feeding every stored raster, in time order,
 * into a fresh accumulated raster that uses the same RasterReader and takes the earliest raster's
 * properties. TotalInterval follows the span of the stored timestamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Raster.Cumulative
{
    /// <summary>
    /// Implements raster which is equivalent of any other raster aggregation,
    /// but it's additionally limited by realtime date.
    /// When user tries to add raster data with timestamp not later than realtime date,
    /// these data are rejected silently.
    /// </summary>
    public class BeldazaTimeCutAccumulatedRaster : IBeldazaTimeCutAccumulatedRaster
    {
        /// <summary>
        /// The aggregate created here is discarded by the first AddRaster, which invalidates it.
        /// </summary>
        public BeldazaTimeCutAccumulatedRaster()
        {
            AggregatedRaster = BeldazaCumulatedRasterFactory.Default.CreateAnimationModeInvariantAccumulatedRaster();
            Rasters = new SortedList<DateTime, IBeldazaIndependentRaster>();
            RasterReader = new BeldazaRasterReader();

            // Starting at MinValue means only a timestamp equal to DateTime.MinValue is rejected
            // until this value changes.
            LastRealtimeDate = DateTime.MinValue;
        }

        private IBeldazaAccumulatedRaster AggregatedRaster { get; set; }
        private SortedList<DateTime, IBeldazaIndependentRaster> Rasters { get; set; }
        public IBeldazaRasterReader RasterReader { get; set; }
        public DateTime LastRealtimeDate { get; private set; }
        public bool IsNotInitialized { get { return Rasters.Count == 0; } }

        public IBeldazaRasterProperties RasterProperties
        {
            get
            {
                if (Rasters.Count <= 0)
                {
                    return null;
                }

                // A SortedList enumerates keys in ascending order, so these are the earliest
                // raster's properties.
                return Rasters.Values.First().RasterProperties;
            }
        }

        public void AddRaster(IRasterDataset2 dataset, IBeldazaFileName fileName)
        {
            // A timestamp equal to LastRealtimeDate is rejected too, not just earlier ones.
            if (fileName.FileTimestamp <= LastRealtimeDate)
            {
                return;
            }

            // This resets TotalInterval to the span of the rasters already stored. The new
            // timestamp is then added below.
            InvalidateCurrentAggregation();

            var raster = BeldazaCumulatedRasterFactory.Default.CreateIndependentRaster();
            ((IBeldazaRasterEdit)raster).RasterReader = RasterReader;
            raster.SetRaster(dataset);

            // The indexer replaces any raster already stored under the same timestamp instead of
            // throwing.
            Rasters[fileName.FileTimestamp] = raster;

            if (TotalInterval == null) 
            {
                TotalInterval = new BeldazaInterval(fileName.FileTimestamp, fileName.FileTimestamp);
            }
            else
            {
                TotalInterval.Add(fileName.FileTimestamp);
            }
        }

        public double GetRasterValue(int x, int y)
        {
            // The first read after a change pays for the whole rebuild. Later reads use the cached
            // aggregate.
            if (IsAggregationInvalidated)
            {
                ReaggregateAll();
            }

            return AggregatedRaster.GetRasterValue(x, y);
        }

        private bool IsAggregationInvalidated { get { return AggregatedRaster == null; } }

        private void ReaggregateAll()
        {
            if (IsNotInitialized)
            {
                return;
            }

            AggregatedRaster = BeldazaCumulatedRasterFactory.Default.CreateAnimationModeInvariantAccumulatedRaster();
            ((IBeldazaRasterEdit)AggregatedRaster).RasterReader = RasterReader;
            // Properties come from the earliest stored raster, so all rasters are combined on its
            // grid.
            AggregatedRaster.RasterProperties.AssignFrom(RasterProperties);

            // Keys come out in ascending order, so rasters are added oldest first.
            foreach (var time in Rasters.Keys)
            {
                var dataset = Rasters[time];
                ((IBeldazaAccumulatedRaster2)AggregatedRaster).AddRaster(dataset, time);
            }
        }

        #region IBeldazaAccumulatedRaster Members
        public IDynamicResultHistogram CreateHistogram()
        {
            return BeldazaRasterHistogramConstructor.Default.FromAccumulatedRaster(this);
        }

        #endregion

        #region IBeldazaAccumulatedRasterDuration Members
        public IBeldazaInterval TotalInterval { get; private set; }

        public void InvalidateOldData(DateTime threshold)
        {
            // The early return matters because RemoveOldRasters reads Keys[0] without checking the
            // count.
            if (Rasters.Count == 0) return;

            var haveOldRasters = RemoveOldRasters(threshold);

            if (haveOldRasters)
            {
                InvalidateCurrentAggregation();
            }
        }

        private void InvalidateCurrentAggregation()
        {
            AggregatedRaster = null;
            TotalInterval = null;

            if (Rasters.Count > 0)
            {
                // Keys[0] is the earliest and the last key the latest timestamp, because the list
                // is sorted.
                TotalInterval = new BeldazaInterval(Rasters.Keys[0], Rasters.Keys[Rasters.Count - 1]);
            }
        }

        private bool RemoveOldRasters(DateTime threshold)
        {
            var result = false;

            // The loop never empties the list. With keys 09:00 and 10:00 and threshold 10:30,
            // 09:00 is dropped. The 10:00 raster is then nullified and re-keyed at 10:30, and the
            // loop ends because 10:30 is not less than 10:30.
            while (Rasters.Keys[0] < threshold)
            {
                if (Rasters.Count == 1)
                {
                    var raster = Rasters[Rasters.Keys[0]];
                    Rasters.RemoveAt(0);
                    raster.NullifyValues();
                    Rasters[threshold] = raster;
                }
                else
                {
                    Rasters.RemoveAt(0);
                }

                result = true;
            }
            
            return result;
        }
        #endregion
    }
}
