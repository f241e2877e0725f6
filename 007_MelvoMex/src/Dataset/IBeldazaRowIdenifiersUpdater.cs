/*
 * Declares a single operation that accepts a new integer object ID.
 */
namespace MelvoMex.Dataset
{
    interface IBeldazaRowIdenifiersUpdater
    {
        void SetNewOid(int oid);
    }
}
