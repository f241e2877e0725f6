/*
 * Implements ISmartLog with info, warning and error methods whose bodies are empty, so every
 * message or exception passed in is dropped.
 */
using System;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Framework
{
    public class BeldazaLog : ISmartLog
    {
        public void LogInfo(string message)
        {

        }

        public void LogWarning(string message)
        {

        }

        public void LogError(string message)
        {

        }

        public void LogError(Exception ex)
        {

        }
    }
}
