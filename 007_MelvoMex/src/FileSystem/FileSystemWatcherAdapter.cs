/*
 * Thin pass-through that exposes a FileSystemWatcher behind IFileSystemWatcher. Each property
 * reads and writes the wrapped watcher directly. The event accessors attach handlers straight to
 * the inner watcher's events, so handlers receive the inner FileSystemWatcher as sender, not this
 * adapter. The adapter creates the inner watcher itself and releases it in Dispose.
 */
using System;
using System.IO;
using FenteLio.MelvoMex;

namespace MelvoMex.FileSystem
{
	internal class FileSystemWatcherAdapter : IFileSystemWatcher, IDisposable
	{
		private readonly FileSystemWatcher m_fileSystemWatcher = new FileSystemWatcher();

		public String Path
		{
			get { return m_fileSystemWatcher.Path; }
			set { m_fileSystemWatcher.Path = value; }
		}

		public NotifyFilters NotifyFilter
		{
			get { return m_fileSystemWatcher.NotifyFilter; }
			set { m_fileSystemWatcher.NotifyFilter = value; }
		}

		public Boolean IncludeSubdirectories
		{
			get { return m_fileSystemWatcher.IncludeSubdirectories; }
			set { m_fileSystemWatcher.IncludeSubdirectories = value; }
		}

		public String Filter
		{
			get { return m_fileSystemWatcher.Filter; }
			set { m_fileSystemWatcher.Filter = value; }
		}

		public event FileSystemEventHandler Created
		{
			add { m_fileSystemWatcher.Created += value; }
			remove { m_fileSystemWatcher.Created -= value; }
		}

		public event FileSystemEventHandler Changed
		{
			add { m_fileSystemWatcher.Changed += value; }
			remove { m_fileSystemWatcher.Changed -= value; }
		}

		public Boolean EnableRaisingEvents
		{
			get { return m_fileSystemWatcher.EnableRaisingEvents; }
			set { m_fileSystemWatcher.EnableRaisingEvents = value; }
		}

		public void Dispose()
		{
			m_fileSystemWatcher.Dispose();
		}
	}
}
