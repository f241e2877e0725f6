namespace MelvoMex.Controls
{
    /// <summary>
    /// A filter that keeps the rows whose field value is one of a list of values.
    /// </summary>
    public interface ITableFieldListFilter : ITableFieldFilter
    {
    }
}
