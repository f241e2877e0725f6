/*
 * Exception that signals a cancelled operation. The parameterless constructor takes its message
 * from the USER_CANCELED resource.
 */
using System;
using MelvoMex.Properties;

namespace MelvoMex.ProgressBar
{
    [Serializable]
    public sealed class OperationAbortedException : Exception
    {
        public OperationAbortedException()
            : this(Resources.USER_CANCELED)
        {
        }

        public OperationAbortedException(string message)
            : base(message)
        {
        }

        public OperationAbortedException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
