/*
 * Adds a single filter value to the field filter contract, both untyped and through a typed view
 * whose Value hides the untyped one.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Controls
{
    public interface ITableFieldSimpleFilter : ITableFieldFilter
    {
        object Value { get; set; }
    }

    public interface ITableFieldSimpleFilter<T> : ITableFieldSimpleFilter where T : IConvertible
    {
        new T Value { get; set; }
    }
}
