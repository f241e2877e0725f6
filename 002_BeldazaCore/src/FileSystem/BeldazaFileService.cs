using System;
using System.Collections.Generic;
using FenteLio;

namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// A primitive file service that is able to retrieve files matching a date and time range
    /// in an chronologically ordered fashion.
    /// </summary>
    public abstract class BeldazaFileService : IBeldazaFileService
    {
        /// <summary>
        /// Abstract base constructor for this type.
        /// </summary>
        protected BeldazaFileService()
        {
            // A no-op tracker is set by default, so ChangesTracker is not null unless a caller
            // assigns null.
            ChangesTracker = new Tracking.BeldazaDummyChangesTracker();
        }

        /// <summary>
        /// The file name parser for this file name service.
        /// </summary>
        protected IBeldazaFileNameParser FileNameParser { get; set; }

        /// <summary>
        /// Retrieves all <see cref="IBeldazaFileName" /> objects that lay within
        /// the given time stamps [uploadStart, uploadEnd].
        /// </summary>
        /// <param name="uploadStart">The renewal lower bound (inclusive).</param>
        /// <param name="uploadEnd">The renewal upper bound (inclusive).</param>
        /// <returns>An Enumarable of <see cref="IBeldazaFileName" /> objects ordered by 
        /// time stamp.</returns>
        public abstract IEnumerable<IBeldazaFileName> GetChronologicallyOrderedFiles(DateTime uploadStart, DateTime uploadEnd);

        /// <summary>
        /// The change tracker to be used by the <see cref="BeldazaFileService"/>.
        /// </summary>
        public IBeldazaFileSystemChangesTracker ChangesTracker { get; set; }
    }
}
