using System;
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
                string location = Assembly.GetExecutingAssembly().Location;
                return (Path.GetDirectoryName(location));
            }
        }    
    }
}
