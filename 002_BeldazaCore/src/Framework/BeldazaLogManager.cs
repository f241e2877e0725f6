/*
 * Exposes one manager through the static Current property, which the static constructor sets.
 * GetLogger ignores the requested type and lazily creates one BeldazaLog that all callers share.
 */
using System;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Framework
{
    public class BeldazaLogManager : ISmartLogManager
    {
        private static ISmartLog DefaultLog { get; set; }

        static BeldazaLogManager()
        {
            Current = new BeldazaLogManager();
        }

        private BeldazaLogManager()
        {
        }

        public static BeldazaLogManager Current { get; set; }
        public ISmartLog GetLogger(Type typeRequiringLogger)
        {
            if (DefaultLog == null)
            {
                DefaultLog = new BeldazaLog();
            }
            return DefaultLog;
        }
    }
}
