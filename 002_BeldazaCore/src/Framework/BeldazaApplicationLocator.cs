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
                // Location is unescaped through a Uri so that escaped characters such as %20 in a
                // path come back as spaces before the directory is taken.
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().Location);
                return (Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)));
            }
        }    
    }
}
