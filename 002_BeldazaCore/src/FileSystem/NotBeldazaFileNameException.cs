using System;

namespace Beldaza.Core.FileSystem
{
    /// <summary>
    /// This exception is thrown whenever an attempt to parse a filename fails.
    /// </summary>
    class NotBeldazaFileNameException : Exception
    {
        /// <summary>
        /// Creates a new instance of this exception class.
        /// </summary>
        public NotBeldazaFileNameException()
        {
        }
        /// <summary>
        /// Creates a new instance of this exception class and provides a custom message, which can be
        /// queried in the message box.
        /// </summary>
        /// <param name="fileName">The offended filename.</param>
        public NotBeldazaFileNameException(string fileName)
            : base(fileName)
        {
        }
    }
}
