/*
 * Gathers values into fixed-minute blocks: a value exactly on a block boundary is stored directly,
 * while other values are buffered and later stored as one sum under the boundary that ends their
 * block. Add flushes the pending block as soon as a value at or after that boundary arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
	internal class BeldazaAggregatableMeasurementList : BeldazaMeasurementList
	{
		private readonly List<double> m_aggregatingValues = new List<double>();
		private DateTime m_aggregationTimestamp = DateTime.MinValue;

		public int AggregationIntervalInMinutes { get; set; }

		public override void Add(DateTime timestamp, double value)
		{
			// With a 15-minute interval, values at 10:05 and 10:10 are buffered under 10:15. A
			// later 10:15 value joins their sum, which is stored at 10:15 before returning. A
			// 10:20 value instead flushes the sum at 10:15 and starts a block under 10:30.
			if (MustAggregatePreviouslyAccumulated(timestamp))
			{
				double previousValue = m_aggregatingValues.Sum();
				if (timestamp == m_aggregationTimestamp) { previousValue += value; }
				base.Add(m_aggregationTimestamp, previousValue);
				m_aggregatingValues.Clear();
				if (timestamp == m_aggregationTimestamp) { return; }
			}
			DateTime proposedAggregationTimestamp = GetAggregationTimestamp(timestamp);
			if (timestamp == proposedAggregationTimestamp)
			{
				base.Add(timestamp, value);
			}
			else
			{
				m_aggregationTimestamp = proposedAggregationTimestamp;
				m_aggregatingValues.Add(value);
			}
		}

		private bool MustAggregatePreviouslyAccumulated(DateTime timestamp)
		{
			// The boundary stays set after a flush, so the count check keeps an already written
			// block from being overwritten by an empty sum.
			return m_aggregationTimestamp > DateTime.MinValue && timestamp >= m_aggregationTimestamp && m_aggregatingValues.Count > 0;
		}

		private DateTime GetAggregationTimestamp(DateTime timestamp)
		{
			if (AggregationIntervalInMinutes == 0)
			{
				throw new InvalidOperationException("AggregationIntervalInMinutes is 0");
			}
			// Rounds up within the hour: with interval 15, minute 20 gives 20 % 15 = 5, so 10
			// minutes are added, while minute 30 is returned unchanged.
			int timeBlockIndex = timestamp.Minute % AggregationIntervalInMinutes;
			if (timeBlockIndex == 0) { return timestamp; }
			return timestamp.AddMinutes(AggregationIntervalInMinutes - timeBlockIndex);
		}

		public override void Clear()
		{
			base.Clear();
			m_aggregatingValues.Clear();
			m_aggregationTimestamp = DateTime.MinValue;
		}
	}
}
