/*
 * Export formats, stored as short; by declaration order Md is 0, Uvf 1 and UvfCumulative 2.
 */
namespace Beldaza.Core.Export
{
    public enum ExportType : short
    {
        Md,
        Uvf,
        UvfCumulative
    }
}
