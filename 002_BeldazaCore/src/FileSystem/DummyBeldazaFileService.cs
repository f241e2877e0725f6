using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;

namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// This file service is a simple implementation of <see cref="IBeldazaFileService" />
    /// that does nothing on calls.
    /// </summary>
    /// <remarks>
    /// This service can be used as the main service in applications that are missing some services.
    /// </remarks>
    public class DummyBeldazaFileService : BeldazaFileService
    {
        /// <summary>
        /// Returns no <see cref="IBeldazaFileName" /> at all.
        /// </summary>
        /// <param name="uploadStart">The renewal lower bound (inclusive).</param>
        /// <param name="uploadEnd">The renewal upper bound (inclusive).</param>
        /// <returns>An empty IEnumerable </returns>
        public override IEnumerable<IBeldazaFileName> GetChronologicallyOrderedFiles(DateTime uploadStart, DateTime uploadEnd)
        {
            // Returns empty whatever the bounds, so callers can treat a missing source like a
            // source with no files.
            return Enumerable.Empty<IBeldazaFileName>();
        }
    }
}
