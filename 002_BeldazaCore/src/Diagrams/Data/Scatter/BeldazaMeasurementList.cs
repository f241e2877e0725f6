/*
 * Keeps one value per timestamp in ascending time order. It supports the trimming the matchers
 * need: dropping a leading count of entries, or dropping every entry older than a threshold.
 */
using System;
using System.Collections.Generic;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Utils;
using ESRI.ArcGIS.Geodatabase;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
	internal class BeldazaMeasurementList
	{
		public virtual void Add(DateTime timestamp, double value)
		{
			// A second value at the same timestamp replaces the first.
			m_values[timestamp] = value;
		}

		public int IndexOfTimestamp(DateTime timestamp)
		{
			return m_values.IndexOfKey(timestamp);
		}

		public double this[DateTime timestamp]
		{
			get
			{
				// Throws KeyNotFoundException when the timestamp is absent, so the matchers check
				// IndexOfTimestamp, which is -1 then, before reading.
				return m_values[timestamp];
			}
		}

		public void DeleteFirstNItems(int n)
		{
			// n must not exceed Count, or RemoveAt(0) throws ArgumentOutOfRangeException.
			for (int i = 0; i < n; i++)
			{
				m_values.RemoveAt(0);
			}
		}

		public void RemoveExpired(DateTime threshold)
		{
			// Keys are sorted, so the loop can stop at the first entry at or after the threshold.
			while (m_values.Count > 0 && m_values.Keys[0] < threshold)
			{
				m_values.RemoveAt(0);
			}
		}

		public virtual void Clear()
		{
			m_values.Clear();
		}

		private readonly SortedList<DateTime, double> m_values = new SortedList<DateTime, double>();
	}
}
