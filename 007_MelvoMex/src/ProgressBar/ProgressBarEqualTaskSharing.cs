/*
 * Splits a maximum into equal shares. For example, 100 over 4 tasks gives 25 on every call.
 */
namespace MelvoMex.ProgressBar
{
	internal class ProgressBarEqualTaskSharing : ProgressBarTaskSharing
	{
		public override double GetNextShare()
		{
			return m_taskShare;
		}

		public ProgressBarEqualTaskSharing(double maximum, int taskCount)
		{
			m_taskShare = maximum / taskCount;
		}

		private readonly double m_taskShare;
	}
}
