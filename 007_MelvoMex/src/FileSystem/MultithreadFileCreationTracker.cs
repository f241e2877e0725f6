/*
 * Turns watcher notifications into delayed Created and Changed events. Each notification is queued
 * to the thread pool, where the work item sleeps DelayInMilliseconds and then raises the base
 * event unless tracking was stopped in the meantime. DoStartTrack gets a watcher from the
 * subclass, wires the handlers and enables it; StopTrack sets the stop flag, then disables,
 * unhooks and disposes the watcher. Events therefore arrive on pool threads, one per notification,
 * and repeated notifications for the same file are not merged.
 */
using System;
using System.IO;
using System.Threading;
using FenteLio.MelvoMex;

namespace MelvoMex.FileSystem
{
	public abstract class MultithreadFileCreationTracker : FileCreationTracker
	{
		private IFileSystemWatcher m_fileSystemWatcher;
		/// <summary>
		/// Set when the tracker is stopped so delayed events are dropped; cleared again when
		/// tracking starts.
		/// </summary>
		private Boolean m_resetThreads;

		protected MultithreadFileCreationTracker(String directoryPath)
			: base(directoryPath)
		{}

		~MultithreadFileCreationTracker()
		{
			Dispose(false);
		}

		protected override void DoStartTrack()
		{
			// Cleared on each start so that a restarted tracker raises events again.
			m_resetThreads = false;
			m_fileSystemWatcher = CreateDirectoryFilesWatcher();
			m_fileSystemWatcher.Created += OnWatcherReportsCreated;
			m_fileSystemWatcher.Changed += OnWatcherReportsChanged;
			m_fileSystemWatcher.EnableRaisingEvents = true;
		}

		private void OnWatcherReportsCreated(object sender, FileSystemEventArgs e)
		{
			ThreadPool.QueueUserWorkItem(RaiseCreatedAfterWritingIsDone, e);
		}

		private void OnWatcherReportsChanged(object sender, FileSystemEventArgs e)
		{
			ThreadPool.QueueUserWorkItem(RaiseChangedAfterWritingIsDone, e);
		}

		private void RaiseCreatedAfterWritingIsDone(object state)
		{
			var eventArgs = (FileSystemEventArgs)state;

			// The file gets DelayInMilliseconds to finish being written before subscribers hear of
			// it; with the default of 5000 each event comes at least five seconds after the
			// notification.
			Thread.Sleep(DelayInMilliseconds);
			// Checked after the sleep, so events still pending when StopTrack ran are dropped; a
			// restart within the delay clears the flag and lets them through.
			if (m_resetThreads)
			{
				return;
			}

			OnCreated(eventArgs);
		}

		private void RaiseChangedAfterWritingIsDone(object state)
		{
			var eventArgs = (FileSystemEventArgs)state;

			Thread.Sleep(DelayInMilliseconds);
			if (m_resetThreads)
			{
				return;
			}

			OnChanged(eventArgs);
		}

		public override void StopTrack()
		{
			m_resetThreads = true;
			if (m_fileSystemWatcher != null)
			{
				// Events are disabled before the handlers are removed and the watcher is disposed.
				m_fileSystemWatcher.EnableRaisingEvents = false;
				m_fileSystemWatcher.Created -= OnWatcherReportsCreated;
				m_fileSystemWatcher.Changed -= OnWatcherReportsChanged;
				((IDisposable)m_fileSystemWatcher).Dispose();
			}
			m_fileSystemWatcher = null;
		}

		protected abstract IFileSystemWatcher CreateDirectoryFilesWatcher();
	}
}
