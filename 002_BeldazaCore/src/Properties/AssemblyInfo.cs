using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Beldaza.Core")]
[assembly: AssemblyProduct("BELDAZA")]
// major.minor names the application data folder and the update feed.
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
// The tests call internal classes directly (structure description factory, rain-gauge readers, diagram buffer, ...).
[assembly: InternalsVisibleTo("Beldaza.Tests")]
