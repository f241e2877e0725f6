/*
 * Captures a Windows Forms synchronization context on the constructing thread, creating a hidden
 * control if needed. Later it marshals callbacks through that context when they are called from a
 * thread that has no context, and otherwise runs them directly.
 */
using System.Linq; 
using System.Threading; 
using System.Windows.Forms; 

using FenteLio.MelvoMex;

namespace MelvoMex.Utils
{
	/// <summary>
	/// Provides synchronization context from provider or fake one.
	/// </summary>
	public class SmartSynchronizationContext : ISmartSynchronizationContext
	{
		private readonly SynchronizationContext m_synchronizationContext;
		private readonly Control m_synchronizationControl;

		public SmartSynchronizationContext()
		{
			m_synchronizationContext = SynchronizationContext.Current;
			// Creating a control installs a WindowsFormsSynchronizationContext as Current on this
			// thread, so the second read below picks it up.
			if (m_synchronizationContext == null || !(m_synchronizationContext is WindowsFormsSynchronizationContext))
			{
				m_synchronizationControl = new Control();
				m_synchronizationControl.CreateControl();
			}
			m_synchronizationContext = SynchronizationContext.Current;
		}

		public bool IsSynchronizationRequired
		{
			get
			{
				// True only on a thread with no current context, such as a thread-pool thread,
				// once a context was captured.
				return SynchronizationContext.Current == null && m_synchronizationContext != null;
			}
		}

		public void CallSync(SendOrPostCallback callback, object state)
		{
			if (SynchronizationContext.Current == null && m_synchronizationContext != null)
				m_synchronizationContext.Send(callback, state);
			else
				callback(state);
		}

		/// <summary>
		/// Does not wait for the callback. When no marshalling is needed, BeginInvoke runs it on
		/// the thread pool, and the completion callback calls EndInvoke on the delegate passed as
		/// state.
		/// </summary>
		public void CallAsync(SendOrPostCallback callback, object state)
		{
			if (SynchronizationContext.Current == null && m_synchronizationContext != null)
				m_synchronizationContext.Post(callback, state);
			else
				callback.BeginInvoke(state, (ar) => ((SendOrPostCallback)ar.AsyncState).EndInvoke(ar), callback);
		}
	}
}
