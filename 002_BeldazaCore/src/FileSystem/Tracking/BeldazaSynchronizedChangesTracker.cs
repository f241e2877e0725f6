/*
 * Wraps an inner tracker and re-raises its Created and Changed events. When an event arrives on a
 * thread without a synchronization context, it is marshaled to the context captured at
 * construction. One lock serialises all handlers, and a flag per event lets StopChangesTracking
 * wait for a handler that is still running. InnerTracker must be set before start or stop.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using FenteLio;

namespace Beldaza.Core.FileSystem.Tracking
{
    public class BeldazaSynchronizedChangesTracker : BeldazaFileSystemChangesTracker, IBeldazaChangesTrackerDecorator
    {
        /// <summary>
        /// Captured in the constructor from the constructing thread; when that thread had none,
        /// events are raised directly.
        /// </summary>
        private readonly SynchronizationContext m_synchronizationContext;
        private readonly object m_lock = new object();
        /// <summary>
        /// Its handle is created in the constructor, so InvokeRequired later tells whether the
        /// caller is on the constructing thread.
        /// </summary>
        private readonly Control m_synchronizationControl = new Control();
        /// <summary>
        /// Both flags start signaled, so a wait with no handler running returns at once; each
        /// handler resets its flag while it runs.
        /// </summary>
        private readonly ManualResetEvent m_changedInProcessFlag = new ManualResetEvent(true);
        private readonly ManualResetEvent m_createdInProcessFlag = new ManualResetEvent(true);

        public BeldazaSynchronizedChangesTracker()
        {
            m_synchronizationControl.CreateControl();
            m_synchronizationContext = SynchronizationContext.Current;
        }

        public IBeldazaFileSystemChangesTracker InnerTracker
        {
            get; set;
        }

        public override void StartChangesTracking()
        {
            Validate();
            InnerTracker.Changed += OnInnerTrackerReportsChanged;
            InnerTracker.Created += OnInnerTrackerReportsCreated;
            InnerTracker.StartChangesTracking();
        }

        private void OnInnerTrackerReportsCreated(object sender, BeldazaFileSystemEventArgs e)
        {
            lock (m_lock)
            {
                // The finally block sets the flag again even when the early return after Send is
                // taken.
                m_createdInProcessFlag.Reset();
                try
                {
                    // A thread that already has a context raises the event directly. Send blocks
                    // until subscribers finish on the captured thread, and the lock is held
                    // meanwhile.
                    if (SynchronizationContext.Current == null && m_synchronizationContext != null)
                    {
                        m_synchronizationContext.Send((state => OnCreated((BeldazaFileSystemEventArgs)state)), e);
                        return;
                    }
                    OnCreated(e);
                }
                catch (Exception exception)
                {
                    // Subscriber exceptions reaching here are traced and not passed back to the
                    // inner tracker.
                    System.Diagnostics.Trace.WriteLine(exception.ToString());
                }
                finally
                {
                    m_createdInProcessFlag.Set();
                }
            }
        }

        private void OnInnerTrackerReportsChanged(object sender, BeldazaFileSystemEventArgs e)
        {
            lock (m_lock)
            {
                m_changedInProcessFlag.Reset();
                try
                {
                    if (SynchronizationContext.Current == null && m_synchronizationContext != null)
                    {
                        m_synchronizationContext.Send((state => OnChanged((BeldazaFileSystemEventArgs)state)), e);
                        return;
                    }
                    OnChanged(e);
                }
                catch (Exception exception)
                {
                    System.Diagnostics.Trace.WriteLine(exception.ToString());
                }
                finally
                {
                    m_changedInProcessFlag.Set();
                }
            }
        }

        public override void StopChangesTracking()
        {
            Validate();
            InnerTracker.StopChangesTracking();
            // Handlers are detached first, and the waits below then cover one that is already
            // running.
            InnerTracker.Changed -= OnInnerTrackerReportsChanged;
            InnerTracker.Created -= OnInnerTrackerReportsCreated;
            // Blocks until any in-flight handler completes. On the UI thread a handler being
            // marshaled to that thread cannot complete until this returns, so no wait is made there.
            if (!m_synchronizationControl.InvokeRequired)
            {
                return;
            }
            m_changedInProcessFlag.WaitOne();
            m_createdInProcessFlag.WaitOne();
        }

        private void Validate()
        {
            if (InnerTracker == null)
            {
                throw new InvalidOperationException("InnerTracker is missing");
            }  
        }
    }
}
