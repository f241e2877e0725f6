using System.IO;
using FenteLio;

namespace Beldaza.Core.FileSystem.FileEnumeration
{
    /// <summary>
    /// An abstract implementation of <see cref="IBeldazaFileEnumerator" /> that collects filenames from a
    /// single directory full-stop with no recursion.
    /// </summary>
    public abstract class BeldazaSingleDirectoryFileEnumerator : BeldazaFileEnumerator, IBeldazaSingleDirectoryFileEnumerator
    {
        /// <summary>
        /// The path to the directory that this instance of this enumerator iterates
        /// through.
        /// </summary>
        public string DirectoryPath { get; set; }

        /// <summary>
        /// Validates given parameters and throws an exceptions if parameters are invalid.
        /// </summary>
        /// <exception cref="DirectoryNotFoundException">If <see cref="DirectoryPath" /> is
        /// <c>null</c>, empty or does not exist.</exception>
        protected override void Validate()
        {
            // Base checks run first, then the directory checks.
            base.Validate();
            // A missing path and a nonexistent directory both throw DirectoryNotFoundException,
            // with different messages.
            if (string.IsNullOrEmpty(DirectoryPath))
            {
                throw new DirectoryNotFoundException(Properties.Resources.NULL_OR_EMPTY_PATH);
            }
            if (!MelvoMex.FileSystem.FileSystemContext.Default.DirectoryExists(DirectoryPath))
            {
                throw new DirectoryNotFoundException(
                    string.Format(Properties.Resources.DIRECTORY_NOT_FOUND_TEMPLATE, DirectoryPath));
            }
        }
    }
}
