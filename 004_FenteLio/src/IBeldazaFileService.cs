using System;
using System.Collections.Generic;

namespace FenteLio
{
    ///<summary>
    /// file service serves the role to provide stuff like raster or rain gauge files.
    ///</summary>
    public interface IBeldazaFileService
    {
        /// <summary>
        /// Files come back in time order and only from the upload start to the upload end.
        /// </summary>
        IEnumerable<IBeldazaFileName> GetChronologicallyOrderedFiles(DateTime uploadStart, DateTime uploadEnd);
        IBeldazaFileSystemChangesTracker ChangesTracker { get; set; }
    }
}
