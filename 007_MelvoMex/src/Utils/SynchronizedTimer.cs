/*
 * Runs a callback periodically on a thread-pool timer. Each tick is posted to the context captured
 * at construction when it arrives on a thread without a context. Exceptions raised while
 * dispatching a tick are written to Trace.
 */
using System; 
using System.Diagnostics; 
using System.Threading; 

namespace MelvoMex.Utils
{
	/// <summary>
	/// Provides timer synchronized with GUI thread.
	/// </summary>
	public class SynchronizedTimer : IDisposable
	{
		#region Fields
		private Timer m_timer;
		private TimerCallback m_callback;
		private SmartSynchronizationContext m_synchronizationContext;
		#endregion

		#region Ctor

		public SynchronizedTimer()
		{
			m_synchronizationContext = new SmartSynchronizationContext();
		}

		~SynchronizedTimer()
		{
			Dispose(false);
		}
		#endregion

		public void Start(TimerCallback callback, int period)
		{
			m_callback = callback;
			// Due time and period are the same, so a period of 500 gives the first tick after 500
			// ms and then one every 500 ms.
			m_timer = new Timer(new TimerCallback(OnTimerElapsed), null, period, period);
		}

		private void OnTimerElapsed(object state)
		{
			try
			{
				if (m_synchronizationContext.IsSynchronizationRequired)
					m_synchronizationContext.CallAsync(CallCallback, state);
				else
					m_callback(state);
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}

		private void CallCallback(object state)
		{
			m_callback(state);
		}


		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only the explicit path disposes the timer. The finalizer path just drops the
				// references.
				if (m_timer != null)
					m_timer.Dispose();
				GC.SuppressFinalize(this);
			}

			m_timer = null;
			m_callback = null;
			m_synchronizationContext = null;
		}
		#endregion
	}
}
