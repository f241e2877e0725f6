using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Provides methods for logging events. Only three levels are meant to use - Info, Warning, Error
    /// </summary>
    public interface ISmartLog
    {
        /// <summary>
        /// Writes an informational message.
        /// </summary>
        void LogInfo(string message);
        void LogWarning(string message);
        void LogError(string message);
        /// <summary>
        /// Logs an exception as an error.
        /// </summary>
        void LogError(Exception ex);
    }
}
