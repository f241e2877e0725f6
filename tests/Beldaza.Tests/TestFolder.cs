using System;
using System.IO;
using System.Reflection;
using Beldaza.Core.Framework;

namespace Beldaza.Tests
{
    /// <summary>
    /// The folder of one test under the temporary path.
    /// </summary>
    internal static class TestFolder
    {
        /// <summary>A new empty folder whose name begins with the prefix.</summary>
        public static string Create(string prefix)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), prefix + "-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>Deletes the folder with what it holds; a file still held open leaves it there.</summary>
        public static void Delete(string folder)
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// A folder of the test's own in place of the programs' application data folder (under
    /// CommonApplicationData) until disposed.
    /// </summary>
    internal sealed class ApplicationDataFolder : IDisposable
    {
        private static readonly FieldInfo Subpath = typeof(BeldazaApplicationDataRepository)
            .GetField("APPLICATION_DATA_SUBPATH", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly object m_original = Subpath.GetValue(null);

        public ApplicationDataFolder(string folder)
        {
            Subpath.SetValue(null, folder);
        }

        public void Dispose()
        {
            Subpath.SetValue(null, m_original);
        }
    }
}
