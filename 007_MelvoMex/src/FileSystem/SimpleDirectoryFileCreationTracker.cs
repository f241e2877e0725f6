/*
 * Tracker variant that watches only files directly inside DirectoryPath. Its watcher is built from
 * Filter when tracking starts, so a later change to Filter applies only after a restart.
 */
using System;
using FenteLio.MelvoMex;

namespace MelvoMex.FileSystem
{
	public class SimpleDirectoryFileCreationTracker : MultithreadFileCreationTracker
	{
		public SimpleDirectoryFileCreationTracker(String directoryPath)
			: base(directoryPath)
		{}

		protected override IFileSystemWatcher CreateDirectoryFilesWatcher()
		{
			return FileSystemContext.Default.CreateDirectoryFilesWatcher(DirectoryPath, Filter);
		}
	}
}
