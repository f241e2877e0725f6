using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Beldaza.Core")]
[assembly: AssemblyProduct("BELDAZA")]
// major.minor names the application data folder and the update feed.
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
// The tests reach the structure description through its internal factory.
[assembly: InternalsVisibleTo("Beldaza.Tests")]
