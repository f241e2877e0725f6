/*
 * Base for splitting a progress range among subtasks. Each CreateNextShareCoverer call takes one
 * share and wraps the parent bar with it.
 */
using FenteLio.MelvoMex;

namespace MelvoMex.ProgressBar
{
	internal abstract class ProgressBarTaskSharing
	{
		public abstract double GetNextShare();

		public ISmartProgressBar CreateNextShareCoverer(ISmartProgressBar parentProgressBar)
		{
			return new DelegatableProgressBar(parentProgressBar, GetNextShare());
		}
	}
}
