// Stand-in for the outside library Itwh.ImportExport (not to be had here): the rain gauge that a
// rain series belongs to.
namespace Itwh.ImportExport.Adapters
{
    public class RegenschreiberAdapter
    {
        public string Name { get; set; }

        public string Station { get; set; }

        public string Kommentar { get; set; }

        public double XKoordinate { get; set; }

        public double YKoordinate { get; set; }

        public double ZKoordinate { get; set; }
    }
}
