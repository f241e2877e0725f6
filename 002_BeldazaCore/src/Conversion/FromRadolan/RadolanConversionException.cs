/*
 * Exception raised when a RADOLAN conversion step fails, carrying only a message.
 */
using System;

namespace Beldaza.Core.Conversion.FromRadolan
{
    public class RadolanConversionException : Exception
    {
        public RadolanConversionException(string message) : base(message)
        {
        }
    }
}
