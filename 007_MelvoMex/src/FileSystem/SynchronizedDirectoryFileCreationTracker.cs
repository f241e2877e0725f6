/*
 * Wraps a SimpleDirectoryFileCreationTracker and re-raises its pool-thread events on the
 * synchronization context captured when this tracker was constructed. Starting subscribes to the
 * inner tracker and starts it, and stopping unsubscribes and stops it. Dispose also disposes the
 * helper control. Forwarding is serialized by one lock, and exceptions during forwarding are
 * traced rather than passed on. Filter and DelayInMilliseconds set on this object are not copied
 * to the inner tracker, which keeps its own defaults.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FenteLio.MelvoMex;

namespace MelvoMex.FileSystem
{
	public class SynchronizedDirectoryFileCreationTracker : FileCreationTracker
	{
		private readonly Control m_synchronizationControl = new Control();
		private SynchronizationContext m_synchronizationContext;
		private IFileCreationTracker m_simpleTracker;
		private readonly Object m_lock = new Object();

		public SynchronizedDirectoryFileCreationTracker(String directoryPath)
			: base(directoryPath)
		{
			m_simpleTracker = new SimpleDirectoryFileCreationTracker(directoryPath);

			m_synchronizationControl.CreateControl();

			// Captured once on the constructing thread. When it is null, events are raised
			// directly on the pool thread that reported them.
			m_synchronizationContext = SynchronizationContext.Current;
		}

		private void OnSimpleTrackerReportsCreated(object sender, FileSystemEventArgs e)
		{
			lock (m_lock)
			{
				try
				{
					// Posts only when the calling thread has no context and one was captured;
					// otherwise raises synchronously. Post returns at once, so the lock covers
					// only the queueing, not the handlers.
					if (SynchronizationContext.Current == null && m_synchronizationContext != null)
					{
						m_synchronizationContext.Post(state => OnCreated((FileSystemEventArgs)state), e);
					}
					else
					{
						OnCreated(e);
					}
				}
				catch (Exception ex)
				{
					// Catches only failures during a synchronous raise or during posting; a
					// handler that throws later inside a posted callback is outside this try.
					Trace.WriteLine(ex.ToString());
				}
			}
		}

		private void OnSimpleTrackerReportsChanged(object sender, FileSystemEventArgs e)
		{
			lock (m_lock)
			{
				try
				{
					if (SynchronizationContext.Current == null && m_synchronizationContext != null)
					{
						m_synchronizationContext.Post(state => OnChanged((FileSystemEventArgs)state), e);
					}
					else
					{
						OnChanged(e);
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
				}
			}
		}

		protected override void DoStartTrack()
		{
			m_simpleTracker.Created += OnSimpleTrackerReportsCreated;
			// The inner tracker's Changed event is forwarded separately from Created.
			m_simpleTracker.Changed += OnSimpleTrackerReportsChanged;
			m_simpleTracker.StartTrack();
		}

		public override void StopTrack()
		{
			// The field is null after Dispose, so a later StopTrack leaves the inner tracker
			// alone.
			if (m_simpleTracker != null)
			{
				m_simpleTracker.Created -= OnSimpleTrackerReportsCreated;
				m_simpleTracker.Changed -= OnSimpleTrackerReportsChanged;
				m_simpleTracker.StopTrack();
			}
		}

		/// <summary>
		/// This override stops the inner tracker, releases the control and calls the base.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				StopTrack();
				m_synchronizationControl.Dispose();
			}

			// These references are cleared on both the explicit path and the finalizer path.
			m_simpleTracker = null;

			// Clear references:
			m_synchronizationContext = null;

			base.Dispose(disposing);
		}
	}
}
