/*
 * Dataset filter narrowed by a subtype field name and its value.
 */
namespace FenteLio.MelvoMex
{
    public interface ISmartSubtypeDatasetFilter: ISmartDatasetFilter
    {
        object SubtypeValue { get; set; }
        string SubtypeFieldName { get; set; }
    }
}
