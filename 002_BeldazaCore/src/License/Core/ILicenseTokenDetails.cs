/*
 * Internal read-only set of three boolean license token states.
 */
namespace Beldaza.Core.License.Core
{
    internal interface ILicenseTokenDetails
    {
        bool IsUserDeactivated { get; }
        bool IsTampered { get; }
        bool IsExpired { get; }
    }
}
