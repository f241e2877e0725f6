using System.IO;
using System.Reflection;

namespace Beldaza.Core.Framework
{
    public class BeldazaApplicationLocator
    {
        public static string ApplicationPath
        {
            get
            {
                // Location is already a plain file system path, so the directory is taken
                // from it directly.
                return (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            }
        }    
    }
}
