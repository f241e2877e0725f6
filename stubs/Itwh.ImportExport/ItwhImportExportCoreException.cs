// Stand-in for the outside library Itwh.ImportExport (not to be had here): the exception its
// importers and exporters throw; its Message is shown to the user.
using System;

namespace Itwh.ImportExport
{
    public class ItwhImportExportCoreException : Exception
    {
        public ItwhImportExportCoreException(string message)
            : base(message)
        {
        }

        public ItwhImportExportCoreException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
