using System;

namespace Beldaza.Core.Utils
{
    /// <summary>
    /// Provides EVDANIA specific implementation details
    /// </summary>
    public static class EvdaniaHelper
    {
        /// <summary>
        /// EVDANIA intern version runs on EVDANIA servers
        /// </summary>
        public static bool BeldazaIntern()
        {
            // True only when the variable's value, trimmed of whitespace, equals "1".
            return CheckEnvirnomentVariableEqualsOne("NVISintern");
        }

        /// <summary>
        /// Not important to others
        /// </summary>
        public static bool IxtevexIntern()
        {
            return CheckEnvirnomentVariableEqualsOne("IXTEVEX");
        }

        /// <summary>
        /// This method checks whether a system environment variable exists
        /// and is specified to one other wise false will be returned
        /// </summary>
        /// <param name="name">Environment variable name</param>
        /// <returns>True if the variable is specified to 1, otherwise false</returns>
        private static bool CheckEnvirnomentVariableEqualsOne(string name)
        {
            string intern = Environment.GetEnvironmentVariable(name);
            // For example, " 1 " counts as true, while "true", "01" or an unset variable count as
            // false.
            return !String.IsNullOrEmpty(intern) && intern.Trim() == "1";
        }
    }
}
