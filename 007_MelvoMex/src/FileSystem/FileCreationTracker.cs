/*
 * Base for trackers that report new or changed files in one existing directory through the Created
 * and Changed events. The constructor checks the path through the shared file system context.
 * StartTrack validates the settings and then hands off to the subclass's DoStartTrack, and
 * subclasses raise the events through OnCreated and OnChanged. Dispose and the finalizer both go
 * through Dispose(bool), which stops tracking only on explicit disposal.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web;
using FenteLio.MelvoMex;
using MelvoMex.Properties;

namespace MelvoMex.FileSystem
{
	public abstract class FileCreationTracker : IFileCreationTracker, IDisposable
	{
		protected abstract void DoStartTrack();

		public abstract void StopTrack();

		protected FileCreationTracker(String directoryPath)
		{
			if (String.IsNullOrEmpty(directoryPath))
			{
				throw new ArgumentException(Resources.EMPTY_PATH, "directoryPath");
			}

			// Uses FileSystemContext.Default, so a context installed with SetForTest decides
			// whether the directory exists.
			if (!FileSystemContext.Default.DirectoryExists(directoryPath))
			{
				throw new DirectoryNotFoundException(directoryPath);
			}

			DirectoryPath = directoryPath;
			Filter = "*.*";
			// The default delay is five seconds; MultithreadFileCreationTracker sleeps this long
			// before raising each event.
			DelayInMilliseconds = 5000;
		}

		~FileCreationTracker()
		{
			Dispose(false);
		}

		public Int32 DelayInMilliseconds { get; set; }
		public String DirectoryPath { get; private set; }
		public String Filter { get; set; }

		public void StartTrack()
		{
			Validate();
			DoStartTrack();
		}

		private void Validate()
		{
			// Zero is accepted; only a negative delay stops StartTrack before DoStartTrack runs.
			if (DelayInMilliseconds < 0)
			{
				throw new Exception("DelayInSeconds");
			}
		}

		public event FileSystemEventHandler Created;

		protected void OnCreated(FileSystemEventArgs e)
		{
			// Copying the delegate to a local first means a handler removed on another thread
			// between the null check and the call cannot make the invocation hit null.
			FileSystemEventHandler handler = Created;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public event FileSystemEventHandler Changed;

		protected void OnChanged(FileSystemEventArgs e)
		{
			FileSystemEventHandler handler = Changed;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(Boolean disposing)
		{
			// StopTrack runs only on explicit disposal, because during finalization other objects
			// may already have been finalized.
			if (disposing)
			{
				StopTrack();
				GC.SuppressFinalize(this);
			}
		}
	}
}
