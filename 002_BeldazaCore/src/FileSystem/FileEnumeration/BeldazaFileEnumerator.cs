using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using MelvoMex.FileSystem;

namespace Beldaza.Core.FileSystem.FileEnumeration
{
    /// <summary>
    /// This class handles the enumeration of files that include timestamp in the names.
    /// </summary>
    public abstract class BeldazaFileEnumerator : IBeldazaFileEnumerator
    {
        #region IBeldazaFileEnumerator Members

        /// <summary>
        /// Get all properly enumerated files within the directory, according to the 
        /// file naming policy.
        /// </summary>
        /// <returns>List of file system attributes.</returns>
        public IEnumerable<IBeldazaFileName> GetFiles()
        {
            // Validation runs eagerly here, before the lazy DoGetFiles iterator starts, so a
            // missing parser fails at the call rather than on the first MoveNext.
            Validate();

            return DoGetFiles();
        }

        /// <summary>
        /// Gets or sets the file name parser to be used for this enumeration 
        /// procedure.
        /// </summary>
        /// <value>The file name parser.</value>
        public IBeldazaFileNameParser FileNameParser
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the file search patterns that will be used to get all the files 
        /// in the given directory. It is a copy of the FileNameParser.FileSearchPatterns.
        /// </summary>
        /// <value>The file search patterns.</value>
        public IEnumerable<string> FileSearchPatterns
        {
            get
            {
                // Returns an empty set when no parser is set, so the property can be read before
                // Validate has run.
                if (FileNameParser == null) return Enumerable.Empty<string>();
                return FileNameParser.FileSearchPatterns;
            }
        }

        /// <summary>
        /// Gets or sets the upload period start.
        /// </summary>
        /// <value>The upload start.</value>
        public DateTime UploadStart
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the upload period end.
        /// </summary>
        /// <value>The upload end.</value>
        public DateTime UploadEnd
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Get all properly enumerated files within the directory, according to the 
        /// file naming policy.
        /// </summary>
        /// <returns>List of file system attributes.</returns>
        protected abstract IEnumerable<IBeldazaFileName> DoGetFiles();

        /// <summary>
        /// Validates this instance.
        /// </summary>
        protected virtual void Validate()
        {
            if (FileNameParser == null)
            {
                throw new InvalidOperationException("FileNameParser is not initialized");
            }

            // A null or empty pattern is rejected because it would be passed straight to the
            // directory search.
            if (FileSearchPatterns.Any(string.IsNullOrEmpty))
            {
                throw new InvalidOperationException("FileSearchPattern is not initialized");
            }
        }

        /// <summary>
        /// Get all properly enumerated files within the directory, according to the 
        /// file naming policy.
        /// </summary>
        /// <param name="directoryPath">The directory path.</param>
        /// <returns></returns>
        protected IEnumerable<IBeldazaFileName> GetAllFilesWithinPeriodFromDirectory(string directoryPath)
        {
            foreach (var searchPattern in FileSearchPatterns)
            {
                // The non-recursive search keeps each call to one folder; the year and day
                // enumerators walk the subfolders themselves.
                var files = FileSystemContext.Default.GetFilesInDirectory(directoryPath, searchPattern, false);
                // A null result is treated as no matches for this pattern rather than an error.
                if (files == null)
                {
                    continue;
                }

                for (var i = 0; i < files.Length; i++)
                {
                    var filePath = files[i];

                    var currentFile = FileNameParser.GetFileName(filePath);
                    // A file is kept when its validity span overlaps the upload period: it must
                    // not end before UploadStart nor begin after UploadEnd. Names the parser
                    // cannot read come back null and are skipped.
                    if (currentFile == null ||
                        currentFile.FileValidityEnd < UploadStart ||
                        currentFile.FileTimestamp > UploadEnd)
                    {
                        continue;
                    }

                    yield return currentFile;
                }
            }
        }
    }
}
