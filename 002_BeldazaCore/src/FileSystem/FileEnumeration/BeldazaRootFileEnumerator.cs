using System.Collections.Generic;
using FenteLio;

namespace Beldaza.Core.FileSystem.FileEnumeration
{
    /// <summary>
    /// An specialization of <see cref="BeldazaSingleDirectoryFileEnumerator" />.
    /// This implementation will calculate application filenames from a list of 
    /// filesystem root based filenames.
    /// </summary>
    public class BeldazaRootFileEnumerator : BeldazaSingleDirectoryFileEnumerator
    {
        /// <summary>
        /// Delegates to the base helper using the configured directory; nothing is searched beyond
        /// it.
        /// </summary>
        protected override IEnumerable<IBeldazaFileName> DoGetFiles()
        {
            return GetAllFilesWithinPeriodFromDirectory(DirectoryPath);
        }   
    }
}
