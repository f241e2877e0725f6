/*
 * Splits a maximum in proportion to integer weights and hands the shares out in order, one per
 * call. It throws once all shares are used.
 */
using System;
using System.Linq;

namespace MelvoMex.ProgressBar
{
	internal class ProgressBarWeightedTaskSharing : ProgressBarTaskSharing
	{
		public override double GetNextShare()
		{
			if (m_shareIndex >= m_shares.Length)
			{
				throw new InvalidOperationException("Requested amount of shares exceeded");
			}
			return m_shares[m_shareIndex++];
		}

		public ProgressBarWeightedTaskSharing(double maximum, int[] weights)
		{
			int sumWeight = weights.Sum();
			// Maximum is a double, so no integer division happens. Weights {1, 3} with maximum 100
			// give shares 25 and 75.
			m_shares = weights.Cast<int>().Select(weight => weight*maximum/sumWeight).ToArray();
			m_shareIndex = 0;
		}

		private readonly double[] m_shares;
		private int m_shareIndex;
	}
}
