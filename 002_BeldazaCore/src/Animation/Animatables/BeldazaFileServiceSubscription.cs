/*
 * Connects a file service's change events to a list of animatables, with a start-up phase in which
 * events are held back. After StartSubscribing, incoming events are queued; CompleteSubscribing
 * delivers the queue in arrival order and from then on delivers new events directly. Each
 * delivered event's file name is first replaced by the result of EventProcessor.ProcessCreated,
 * then passed to every subscribed animatable, and CleanUpCreated runs afterwards. The required
 * order is: set FileService, Settings and EventProcessor, declare at least one animatable, call
 * StartSubscribing, then CompleteSubscribing. Unsubscribe or Dispose detaches from the service and
 * drops queued events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    abstract class BeldazaFileServiceSubscription : IBeldazaFileServiceSubscription
    {
        /// <summary>
        /// Events received while IsNoEventReactionPossible is true, kept first-in first-out until
        /// ProcessPostponedEvents drains them.
        /// </summary>
        private readonly Queue<BeldazaFileSystemEventArgs> m_registeredEvents = new Queue<BeldazaFileSystemEventArgs>();
        /// <summary>
        /// Serializes the postpone-or-deliver decision, the draining of the queue and the detaching
        /// in Unsubscribe, so none of them overlap.
        /// </summary>
        private readonly object m_eventProcessingLock = new object();

        protected BeldazaFileServiceSubscription()
        {
            SubscribedAnimatables = new List<IBeldazaAnimatable>();
        }

        /// <summary>
        /// The finalizer path passes false, so Unsubscribe is skipped and only the animatable list
        /// and EventProcessor are released.
        /// </summary>
        ~BeldazaFileServiceSubscription()
        {
            Dispose(false);
        }

        #region Properties

        public IBeldazaFileService FileService { get; set; }
        public List<IBeldazaAnimatable> SubscribedAnimatables { get; private set; }
        public IBeldazaSettingsVersion Settings { get; set; }
        protected IBeldazaFileChangeEventProcessor EventProcessor { get; set; }
        /// <summary>
        /// Set to true by StartSubscribing and reset to false only by ProcessPostponedEvents; it
        /// starts out false, so events before StartSubscribing are delivered directly.
        /// </summary>
        protected bool IsNoEventReactionPossible { get; private set; }

        #endregion

        #region Public Members

        /// <summary>
        /// The animatable receives FileService as it is at this moment, so a later FileService
        /// assignment does not reach it. Adding the same animatable twice makes it receive every
        /// event twice.
        /// </summary>
        public void DeclareSubscriptionInterest(IBeldazaSingleFileSourceAnimatable animatable)
        {
            if (animatable == null)
            {
                throw new ArgumentNullException("animatable");
            }

            SubscribedAnimatables.Add(animatable);
            animatable.FileService = FileService;
        }

        /// <summary>
        /// For animatables without a FileService property: the delegate is called at once with the
        /// current FileService and decides how to store it.
        /// </summary>
        public void DeclareSubscriptionInterest(IBeldazaAnimatable animatable, Action<IBeldazaAnimatable, IBeldazaFileService> fileServiceAssigner)
        {
            if (animatable == null)
            {
                throw new ArgumentNullException("animatable");
            }

            if (fileServiceAssigner == null)
            {
                throw new ArgumentNullException("fileServiceAssigner");
            }

            SubscribedAnimatables.Add(animatable);
            fileServiceAssigner(animatable, FileService);
        }

        /// <summary>
        /// Validate runs before the flag is set, so a failed check leaves the subscription
        /// unchanged. The flag is set before attaching so that events raised during attachment are
        /// queued.
        /// </summary>
        public void StartSubscribing()
        {
            Validate();

            IsNoEventReactionPossible = true;
            SubscribeToFileServiceEvents();
        }

        abstract protected void SubscribeToFileServiceEvents();

        /// <summary>
        /// Any missing dependency or an empty animatable list fails with InvalidOperationException
        /// before anything is attached.
        /// </summary>
        private void Validate()
        {
            if (FileService == null)
            {
                throw new InvalidOperationException("FileService are not specified");
            }
            if (EventProcessor == null)
            {
                throw new InvalidOperationException("EventProcessor is not specified");
            }
            if (Settings == null)
            {
                throw new InvalidOperationException("Settings is not specified");
            }
            if (SubscribedAnimatables == null)
            {
                throw new InvalidOperationException("SubscribedAnimatables is not specified");
            }
            if (SubscribedAnimatables.Count == 0)
            {
                throw new InvalidOperationException("SubscribedAnimatables is empty");
            }
        }

        /// <summary>
        /// Must follow StartSubscribing; called alone it drains an empty queue and leaves the flag
        /// false.
        /// </summary>
        public void CompleteSubscribing()
        {
            ProcessPostponedEvents();
        }


        /// <summary>
        /// Handler that subclasses attach to the file service's change events.
        /// </summary>
        protected void OnFileSystemChanged(object sender, BeldazaFileSystemEventArgs beldazaFileSystemEventArgs)
        {
            ProcessOrPostpone(beldazaFileSystemEventArgs);
        }

        /// <summary>
        /// The lock makes the check of the flag and the choice to queue or deliver one step, and
        /// waits while ProcessPostponedEvents drains the queue.
        /// </summary>
        private void ProcessOrPostpone(BeldazaFileSystemEventArgs beldazaFileSystemEventArgs)
        {

            lock (m_eventProcessingLock)
            {
                if (IsNoEventReactionPossible)
                {
                    PostponeEvent(beldazaFileSystemEventArgs);
                }
                else
                {
                    ProcessChangesEvent(beldazaFileSystemEventArgs);
                }
            }

        }

        /// <summary>
        /// Test entry point that takes the same postpone-or-deliver path as a real event.
        /// </summary>
        internal void HavingFileSystemChangeForTest(BeldazaFileSystemEventArgs beldazaFileSystemEventArgs)
        {
            ProcessOrPostpone(beldazaFileSystemEventArgs);
        }

        /// <summary>
        /// The event's file name is overwritten, so subscribers see the processed name. The finally
        /// block runs cleanup even if a subscriber throws; that exception still propagates and
        /// skips the remaining subscribers for this event.
        /// </summary>
        private void ProcessChangesEvent(BeldazaFileSystemEventArgs e)
        {
            IBeldazaFileName processedFilename = EventProcessor.ProcessCreated(e.FileName);
            e.FileName = processedFilename;
            try
            {
                foreach (IBeldazaAnimatable subscription in SubscribedAnimatables)
                {
                    subscription.OnFileServiceEvent(this, e);
                }
            }
            finally
            {
                EventProcessor.CleanUpCreated(processedFilename);
            }

        }

        private void PostponeEvent(BeldazaFileSystemEventArgs e)
        {
            lock (m_registeredEvents)
            {
                // The queued event carries a derived name built from the original path instead of
                // the name it arrived with.
                e.FileName = Beldaza.Core.FileSystem.BeldazaFileName.CreateDerivedFileName(e.FileName.OriginalFilePath, e.FileName);
                m_registeredEvents.Enqueue(e);
            }
        }

        /// <summary>
        /// The flag is cleared only after the queue has drained, under the same lock, so new events
        /// wait and come after the older queued ones.
        /// </summary>
        private void ProcessPostponedEvents()
        {
            lock (m_eventProcessingLock)
            {
                lock (m_registeredEvents)
                {
                    while (m_registeredEvents.Count > 0)
                    {
                        BeldazaFileSystemEventArgs args = m_registeredEvents.Dequeue();
                        // Each queued event goes through the same delivery as a live event, oldest
                        // first.
                        ProcessChangesEvent(args);
                    }
                }

                IsNoEventReactionPossible = false;
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Taking the processing lock makes detaching wait for any delivery in progress; events
        /// still queued are then discarded undelivered.
        /// </summary>
        public void Unsubscribe()
        {
            lock (m_eventProcessingLock)
            {
                UnsubscribeFromFileServiceEvents();
            }
            lock (m_registeredEvents)
            {
                m_registeredEvents.Clear();
            }
        }

        abstract protected void UnsubscribeFromFileServiceEvents();

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// With disposing true, finalization is suppressed and Unsubscribe runs, with failures only
        /// traced and not rethrown. Both paths then empty the animatable list and drop the
        /// processor.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
                try
                {
                    Unsubscribe();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
            }

            if (SubscribedAnimatables != null)
            {
                SubscribedAnimatables.Clear();
            }
            EventProcessor = null;
        }

        #endregion
    }

    
}
