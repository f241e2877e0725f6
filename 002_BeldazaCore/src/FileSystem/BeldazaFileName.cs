using System;
using System.IO;
using FenteLio;

namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// An implementation of <see cref="IBeldazaFileName" />.
    /// </summary>
    public class BeldazaFileName  : IBeldazaFileName
    {
        /// <summary>
        /// Creates a new instance of <see cref="BeldazaFileName" />.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public BeldazaFileName(string filePath)
        {
            // A new name counts as a realtime, dynamic file until a caller changes DynamicSource.
            DynamicSource = DynamicDataSource.RealTime;
            FilePath = filePath;
            // OriginalFilePath starts equal to FilePath; only derived names differ.
            OriginalFilePath = filePath;
        }

        /// <summary>
        /// Creates a new instance of <see cref="BeldazaFileName" />.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileName">The original <see cref="IBeldazaFileName" />, whose primitive properties
        ///  will be used to initialize primitive properties of <see cref="BeldazaFileName" />.</param>
        private BeldazaFileName(string filePath, IBeldazaFileName fileName)
            : this(filePath)
        {
            // The chained constructor has already set FilePath and defaults; these lines overwrite
            // the defaults with the original's values.
            DynamicSource = fileName.DynamicSource;
            // Copying the original's OriginalFilePath keeps the first location across repeated
            // derivations.
            OriginalFilePath = fileName.OriginalFilePath;
            FileTimestamp = fileName.FileTimestamp;
            FileValidityEnd = fileName.FileValidityEnd;
        }

        /// <summary>
        /// A factory method to create a new derived <see cref="BeldazaFileName" /> instance
        /// from the given original <see cref="BeldazaFileName" />.
        /// </summary>
        /// <remarks>The primitive properties are copied from the <paramref name="originalFileName" />.</remarks>
        /// <param name="newFilePath">The new file path.</param>
        /// <param name="originalFileName">The original <see cref="IBeldazaFileName" />, whose primitive properties
        ///  will be used to initialize primitive properties of <see cref="BeldazaFileName" />.</param>
        /// <returns>The derived <see cref="BeldazaFileName" />.</returns>
        public static BeldazaFileName CreateDerivedFileName(string newFilePath, IBeldazaFileName originalFileName)
        {
            return new BeldazaFileName(newFilePath, originalFileName);
        }

        /// <summary>
        /// The file path to be used by retrieving methods in order to focus on the exact
        /// file xour application would like to show at the current time. Might theoretically
        /// differ from the path, where the file was original found.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// The original File Path where the file was located first.
        /// </summary>
        public string OriginalFilePath { get; set; }

        /// <summary>
        /// This date-time stamp describes the beginning of the filename's validity
        /// with respect to the
        /// local time zone. Can be used to quickly determine whether a given file name
        /// is between a certain range of dates.
        /// </summary>
        public DateTime FileTimestamp { get; set; }

        /// <summary>
        /// The end of validity for this file name.
        /// </summary>
        public DateTime FileValidityEnd { get; set; }

        /// <summary>
        /// The dynamic source that this file name stands for.
        /// </summary>
        public DynamicDataSource DynamicSource { get; set; }

        /// <summary>
        /// Whether or not this file name points to a file that is part of a dynamic sequence.
        /// </summary>
        public bool IsDynamicFile
        {
            // Only RealTime counts as dynamic; every other DynamicSource gives false.
            get { return (DynamicSource == DynamicDataSource.RealTime); }
        }
    }
}
