/*
 * An exception that carries only a message, with no inner exception.
 */
using System;

namespace MelvoMex.Gui
{
    public class ValidationException : Exception 
    {
        public ValidationException(string message)
            : base(message)
        {
        }
    }
}
