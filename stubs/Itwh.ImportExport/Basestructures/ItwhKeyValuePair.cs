// Stand-in for the outside library Itwh.ImportExport (not to be had here): its key/value pair,
// used for the values of a rain series (time, amount) and for column layouts.
namespace Itwh.Basestructures
{
    public class ItwhKeyValuePair<TKey, TValue>
    {
        public ItwhKeyValuePair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }
    }
}
