/*
 * Chooses which field kinds a field list keeps: all, non-geometry, non-system, or text and
 * numeric.
 */
namespace MelvoMex.Controls
{
    public enum TableFieldTypeFilter
    {
        All,
        NonShape,
        NonSystem,
        TextAndNumbers,
    }
}
