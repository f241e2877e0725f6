using System.Collections.Generic;

namespace FenbeFen
{
    /// <summary>
    /// One module of the licence file, as Lizenz.Module reads it.
    /// </summary>
    public class ModulInfo
    {
        public string ID;
        public string Name;
        public string Typ;
        public bool Demo;

        /// <summary>
        /// Licences bought for the module; 0 means the module is not present.
        /// </summary>
        public int Total;
        public int Remaining;

        /// <summary>
        /// Days the module stays valid; -1 means no time limit.
        /// </summary>
        public int Days;

        /// <summary>
        /// The users that take a licence of the module.
        /// </summary>
        public List<string> Benutzer;
    }
}
