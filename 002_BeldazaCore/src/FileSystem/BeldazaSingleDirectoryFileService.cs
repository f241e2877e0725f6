using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;

namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// This file service retrieves all FileNames from the single given directory.
    /// </summary>
    public abstract class BeldazaSingleDirectoryFileService : BeldazaFileService, IBeldazaSingleDirectoryFileService
    {
        /// <summary>
        /// An abstract method which gives the possibility to react on directory changes.
        /// </summary>
        /// <param name="directoryPath">The new directory path.</param>
        protected abstract void OnDirectoryPathChanged(string directoryPath);

        /// <summary>
        /// The <see cref="BeldazaSingleDirectoryFileEnumerator" /> instance that does the actual work.
        /// </summary>
        /// <remarks>It is recommended (but not required), that concrete services instantiate a
        /// 'FileEnumerator'</remarks>
        protected IBeldazaSingleDirectoryFileEnumerator FileEnumerator { get; set; }

        /// <summary>
        /// Retrieves all <see cref="IBeldazaFileName" /> objects that lay within
        /// the given time stamps [uploadStart, uploadEnd].
        /// </summary>
        /// <param name="uploadStart">The renewal lower bound (inclusive).</param>
        /// <param name="uploadEnd">The renewal upper bound (inclusive).</param>
        /// <returns>An Enumarable of <see cref="IBeldazaFileName" /> objects ordered by 
        /// time stamp.</returns>
        public override IEnumerable<IBeldazaFileName> GetChronologicallyOrderedFiles(DateTime uploadStart, DateTime uploadEnd)
        {
            // The shared enumerator is reconfigured on every call, so the bounds and parser of the
            // last call win.
            FileEnumerator.UploadStart = uploadStart;
            FileEnumerator.UploadEnd = uploadEnd;
            FileEnumerator.FileNameParser = FileNameParser;
            // Sorted ascending by FileTimestamp; OrderBy is stable, so equal timestamps keep the
            // enumerator's order.
            return FileEnumerator.GetFiles().OrderBy(name => name.FileTimestamp);
        }

        /// <summary>
        /// The path to the directory that this instance of this enumerator iterates
        /// through.
        /// </summary>
        public string DirectoryPath
        {
            // The enumerator holds the path; the service keeps no copy of its own.
            get { return FileEnumerator.DirectoryPath; }
            set
            {
                // The enumerator is updated before the hook runs, so OnDirectoryPathChanged sees
                // the new path.
                FileEnumerator.DirectoryPath = value;
                OnDirectoryPathChanged(value);
            }
        }
    }
}
