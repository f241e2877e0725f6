/*
 * Tracker variant whose watcher also reports files in every subdirectory below DirectoryPath,
 * built by the shared context from the Filter value current when tracking starts.
 */
using System;
using FenteLio.MelvoMex;

namespace MelvoMex.FileSystem
{
	public class SimpleDirectorySubtreeFileCreationTracker : MultithreadFileCreationTracker
	{
		public SimpleDirectorySubtreeFileCreationTracker(String directoryPath)
			: base(directoryPath)
		{}

		protected override IFileSystemWatcher CreateDirectoryFilesWatcher()
		{
			return FileSystemContext.Default.CreateDirectorySubtreeFilesWatcher(DirectoryPath, Filter);
		}
	}
}
