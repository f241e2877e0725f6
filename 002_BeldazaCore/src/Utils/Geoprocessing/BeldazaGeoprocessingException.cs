using System;

namespace Beldaza.Core.Utils.Geoprocessing
{
    /// <summary>
    /// Geoprocessing related BELDAZA exception
    /// </summary>
    public class BeldazaGeoprocessingException : Exception
    {
        /// <summary>
        /// Carries the tool's error messages as the exception message.
        /// </summary>
        public BeldazaGeoprocessingException(string message) : base(message)
        {
        }
    }
}
