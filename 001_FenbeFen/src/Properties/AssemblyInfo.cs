using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("FenbeFen")]
[assembly: AssemblyProduct("FenbeFen")]
[assembly: AssemblyVersion("1.0.0.0")]
// The tests drive the pages through the form's internal fields, as the pages themselves do.
[assembly: InternalsVisibleTo("Beldaza.Tests")]
