/*
 * Subclasses CultureProvider without adding or overriding any member.
 */
using MelvoMex.Utils;

namespace Beldaza.Core.Framework
{
    public class BeldazaCultureProvider : CultureProvider
    {
    }
}
