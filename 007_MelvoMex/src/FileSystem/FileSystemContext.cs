/*
 * Puts System.IO calls behind IFileSystemContext and exposes them through a lazily created shared
 * instance that tests can swap with SetForTest and reset with RestoreAfterTest. Besides plain
 * existence checks, copying, reading and writing, it clears read-only attributes before deletions
 * and builds relative paths through Uri. It also creates directory chains parent first, copies
 * files into a fresh GUID-named temp folder, and checks write rights against the current Windows
 * identity's access rules. It also builds the watcher adapters that the trackers use.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using FenteLio.MelvoMex;
using MelvoMex.Properties;

namespace MelvoMex.FileSystem
{
	public class FileSystemContext : IFileSystemContext
	{
		/// <summary>
		/// The shared instance returned by Default; null means the next read of Default creates a
		/// real FileSystemContext.
		/// </summary>
		private static IFileSystemContext m_defaultContext;

		/// <summary>
		/// Hides the default construtor so that the object can be created only using
		/// <see cref="Default"/> property or with the help of <see cref="SetForTest"/> method.
		/// </summary>
		internal FileSystemContext()
		{}

		/// <summary>
		/// Returns a <see cref="IFileSystemContext"/> object which can be used to make normal file system operations.
		/// </summary>
		public static IFileSystemContext Default
		{
			get
			{
				// After RestoreAfterTest the field is null again, so this line builds a fresh real
				// context.
				if (m_defaultContext == null)
				{
					m_defaultContext = new FileSystemContext();
				}
				return m_defaultContext;
			}
		}

		/// <summary>
		/// Sets the default <see cref="IFileSystemContext"/> to a test modified object.
		/// </summary>
		/// <param name="context">The <see cref="IFileSystemContext"/> object which should replace <see cref="FileSystemContext"/>.</param>
		public static void SetForTest(IFileSystemContext context)
		{
			m_defaultContext = context;
		}

		public static void RestoreAfterTest()
		{
			m_defaultContext = null;
		}

		public void DeleteFile(String path)
		{
			// A missing file is not an error; the call simply does nothing.
			if (!File.Exists(path))
			{
				return;
			}

			var info = new FileInfo(path);
			if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				// The flag is subtracted only after it has been confirmed as set, because
				// subtracting an absent flag would alter other attribute bits.
				info.Attributes -= FileAttributes.ReadOnly;
			}

			// If the read-only bit is still set after the attempt to clear it, the file is kept
			// and no exception is thrown.
			if ((info.Attributes & FileAttributes.ReadOnly) == 0)
			{
				info.Delete();
			}
		}

		public Boolean DeleteDirectory(String path, Boolean recursive)
		{
			// Turns any exception from DeleteDirectoryUnsafe into a false result, so best-effort
			// cleanup needs no try block at the call site.
			try
			{
				DeleteDirectoryUnsafe(path, recursive);
				return true;
			}
			catch (Exception)
			{
				// It might be ok sometimes.
			}
			return false;
		}

		public void DeleteDirectoryUnsafe(String path, Boolean recursive)
		{
			if (!Directory.Exists(path))
			{
				return;
			}
			// Clears the read-only bit on the top directory only, or throws IOException if it
			// cannot; entries inside are left to DirectoryInfo.Delete.
			AllowDirectoryEditing(path);

			var directory = new DirectoryInfo(path);
			directory.Delete(recursive);
		}

		public void AllowDirectoryEditing(String path)
		{
			if (!Directory.Exists(path))
			{
				return;
			}

			var directory = new DirectoryInfo(path);
			if ((directory.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				directory.Attributes -= FileAttributes.ReadOnly;
			}

			if ((directory.Attributes & FileAttributes.ReadOnly) != 0)
			{
				throw new IOException(Resources.CAN_T_DELETE_READONLY_DIRECTORY);
			}
		}

		public Boolean IsFileNameValid(String fileName)
		{
			// Null or empty names are invalid, and so is any name containing a character from
			// Path.GetInvalidFileNameChars, which includes the path separators.
			return !String.IsNullOrEmpty(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		public Boolean IsPathValid(String path)
		{
			return !String.IsNullOrEmpty(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
		}

		public Boolean IsFirstFileLastModified(String filePath1, String filePath2)
		{
			var file1Info = new FileInfo(filePath1);
			var file2Info = new FileInfo(filePath2);

			// Equal timestamps count as the first file being the newest.
			return file1Info.LastWriteTime >= file2Info.LastWriteTime;
		}

		public String MakeRelativePath(String absolutePath, String relativePathBase)
		{
			if (String.IsNullOrEmpty(absolutePath))
			{
				throw new ArgumentNullException("absolutePath");
			}

			if (String.IsNullOrEmpty(relativePathBase))
			{
				throw new ArgumentNullException("relativePathBase");
			}

			// Without a trailing separator, Uri treats the base as a file and MakeRelativeUri
			// keeps its last segment: base C:\Temp\A with target C:\Temp\A\b.txt would give
			// A/b.txt instead of b.txt.
			if (!relativePathBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				relativePathBase = relativePathBase + Path.DirectorySeparatorChar;
			}

			var uri = new Uri(absolutePath);
			var folderUri = new Uri(relativePathBase);

			// Uri output uses forward slashes and percent escapes, so the slashes are turned back
			// into the platform separator and escapes such as %20 are decoded; base C:\Data\ and
			// target C:\Data\My Dir\x.txt gives My Dir\x.txt.
			return Uri.UnescapeDataString(folderUri.MakeRelativeUri(uri).ToString().Replace('/', Path.DirectorySeparatorChar));
		}

		public void CreateDirectoryIfNecessary(String path)
		{
			// A null or empty path ends the recursion; Path.GetDirectoryName returns null for a
			// root such as C:\.
			if (String.IsNullOrEmpty(path))
			{
				return;
			}

			if (!Directory.Exists(path))
			{
				// A best guess is an assumption, that the parent shared directory exists, if these aren't the root dirs:
				// This means, that calling the method for these probably won't be very time consuming:
				CreateDirectoryIfNecessary(Path.GetDirectoryName(path));

				// And the assumption is already checked, if all of the paths, which CreateDirectory tries to create,
				// consists of existing directories only.
				CreateDirectory(path);
			}
		}

		public void CreateDirectory(String path)
		{
			Directory.CreateDirectory(path);
		}

		public void CopyDirectory(String sourcePath, String targetPath)
		{
			if (!Directory.Exists(sourcePath))
			{
				return;
			}

			if (!Directory.Exists(targetPath))
			{
				Directory.CreateDirectory(targetPath);
			}

			foreach (String filePath in Directory.GetFiles(sourcePath))
			{
				String fileName = Path.GetFileName(filePath);
				String newFilePath = Path.Combine(targetPath, fileName);
				// File.Copy without overwrite throws if the target folder already holds a file of
				// the same name.
				File.Copy(filePath, newFilePath);
			}

			foreach (String directoryPath in Directory.GetDirectories(sourcePath))
			{
				String directoryName = Path.GetFileName(directoryPath);
				if (directoryName == null)
				{
					throw new Exception("Directory has no name");
				}

				String newDirPath = Path.Combine(targetPath, directoryName);
				// Each recursive call creates its own target subdirectory, so the source tree is
				// mirrored level by level.
				CopyDirectory(directoryPath, newDirPath);
			}
		}

		public String CopyFileToTemporaryLocationInReadOnlyMode(String sourceFilePath, String targetFileName)
		{
			// Each call puts the copy in its own new GUID-named folder under the temp path, so
			// equal target names do not collide.
			String newFilePath = Path.Combine(CreateNewTemporaryLocationDirectory(), targetFileName);

			const Int32 bufferSize = 1024;
			var buffer = new Byte[bufferSize];
			const Int32 fileOffset = 0;
			using (FileStream sourceStream = File.OpenRead(sourceFilePath))
			using (FileStream targetStream = File.Create(newFilePath))
			{
				while (true)
				{
					// Copies in chunks of up to 1024 bytes; a Read result of 0 marks the end of
					// the source.
					Int32 bytesRead = sourceStream.Read(buffer, fileOffset, buffer.Length);
					if (bytesRead == 0)
					{
						break;
					}
					targetStream.Write(buffer, fileOffset, bytesRead);
				}

				sourceStream.Close();
				targetStream.Close();
			}
			
			return newFilePath;
		}

		public String CreateNewTemporaryLocationDirectory()
		{
			String path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			CreateDirectory(path);
			return path;
		}

		public void DeleteFileInTemporaryLocation(String filePath)
		{
			// Both strings are lower-cased so that the prefix test below ignores letter case.
			String tempPath = Path.GetTempPath().ToLower();
			filePath = filePath.ToLower();
			try
			{
				// A failure to delete the file is only traced, and the directory cleanup below
				// still runs.
				DeleteFile(filePath);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}

			if (!filePath.StartsWith(tempPath))
			{
				return;
			}

			// Removes the file's folder and then each ancestor up to the temp root, innermost
			// first, each one recursively. For temp\a\b\f.txt the relative path is a\b: temp\a\b
			// is deleted, then temp\a, and the loop ends when GetDirectoryName("a") returns an
			// empty string.
			String relativePath = MakeRelativePath(Path.GetDirectoryName(filePath), tempPath);
			while (!String.IsNullOrEmpty(relativePath))
			{
				DeleteDirectory(Path.Combine(tempPath, relativePath), true);
				relativePath = Path.GetDirectoryName(relativePath);
			}
		}

		public Boolean DirectoryExists(String path)
		{
			return Directory.Exists(path);
		}

		public Boolean FileExists(String path)
		{
			return File.Exists(path);
		}

		public void CopyFile(string sourceFileName, string destFileName)
		{
			// Unlike CopyDirectory, this call overwrites an existing target.
			File.Copy(sourceFileName, destFileName, true);
		}

		public Boolean HasWriteAccessToDirectory(String directoryPath)
		{
			// Access requires at least one Allow rule carrying all Write bits for the user or one
			// of the user's groups, and no matching Deny rule carrying all Write bits. Both
			// explicit and inherited rules are read.
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			AuthorizationRuleCollection authorizationRuleCollections = Directory.GetAccessControl(directoryPath).GetAccessRules(true, true, typeof(SecurityIdentifier));

			Boolean accessAllowed = false;
			Boolean accessDenied = false;

			for (Int32 i = 0; i < authorizationRuleCollections.Count; i++)
			{
				FileSystemAccessRule fileSystemAccessRule = (FileSystemAccessRule)authorizationRuleCollections[i];

				// Rules for other accounts are skipped; the rules were requested as
				// SecurityIdentifier values so that they compare with the identity's SIDs.
				if (!identity.User.Equals(fileSystemAccessRule.IdentityReference) && !identity.Groups.Contains(fileSystemAccessRule.IdentityReference))
				{
					continue;
				}

				if (fileSystemAccessRule.AccessControlType.Equals(AccessControlType.Deny))
				{
					// A Deny rule covering only part of Write, such as AppendData alone, does not
					// set the flag, because all Write bits must match.
					if ((fileSystemAccessRule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
					{
						accessDenied = true;
					}
				}
				else if (fileSystemAccessRule.AccessControlType.Equals(AccessControlType.Allow))
				{
					if ((fileSystemAccessRule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
					{
						accessAllowed = true;
					}
				}
			}

			return accessAllowed && !accessDenied;
		}

		public String[] GetFilesInDirectory(String directoryPath, String searchPattern, Boolean isRecursive)
		{
			return Directory.GetFiles(directoryPath, searchPattern, isRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
		}

		public IFileSystemWatcher CreateDirectoryFilesWatcher(String directoryPath, String fileFilter)
		{
			// EnableRaisingEvents is left at its default of false, so the caller must switch it on
			// after attaching handlers. Including LastAccess can make plain reads raise Changed.
			return new FileSystemWatcherAdapter
			       {
				       Path = directoryPath,
				       NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.LastAccess,
				       IncludeSubdirectories = false,
				       Filter = fileFilter
			       };
		}

		public IFileSystemWatcher CreateDirectorySubtreeFilesWatcher(String directoryPath, String fileFilter)
		{
			// Same settings as above, except that IncludeSubdirectories also reports files
			// anywhere below the directory.
			return new FileSystemWatcherAdapter
			       {
				       Path = directoryPath,
				       NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.LastAccess,
				       IncludeSubdirectories = true,
				       Filter = fileFilter
			       };
		}

		public String ReadFileContent(String filePath)
		{
			using (FileStream fileStream = File.OpenRead(filePath))
			using (var reader = new StreamReader(fileStream))
			{
				String output = reader.ReadToEnd();
				reader.Close();
				fileStream.Close();
				return output;
			}
		}

		public void WriteFileContent(String filePath, String content)
		{
			// Replaces any existing content and creates the file if it is missing.
			File.WriteAllText(filePath, content);
		}
	}
}
