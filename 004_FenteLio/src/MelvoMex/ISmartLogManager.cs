using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Allows to get a logger service implementation by type
    /// </summary>
    public interface ISmartLogManager
    {
        /// <summary>
        /// Gets a logger implementation for logging of the specified type
        /// </summary>
        /// <param name="typeRequiringLogger">Type that requires the logger</param>
        ISmartLog GetLogger(Type typeRequiringLogger);
    }
}
