/*
 * Exception for a raster file that cannot be opened; the message is INVALID_RASTER_FILE formatted
 * with the file name.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Beldaza.Core.Properties;

namespace Beldaza.Core.Rain.Uploading
{
    public class BeldazaInvalidRasterUploadingException : Exception
    {
        public BeldazaInvalidRasterUploadingException()
        {
        }

        public BeldazaInvalidRasterUploadingException(string filename)
            : base(string.Format(Resources.INVALID_RASTER_FILE, filename))
        {
        }
    }
}
