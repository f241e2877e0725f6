using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// The fields of one element, found by internal name or by index in the ESRI table.
    /// </summary>
    public interface IElementFields : IEnumerable<IElementField>
    {
        void Attach();
        IDatabaseElement Element { get; }

        /// <summary>
        /// Null when no field has that internal name.
        /// </summary>
        IElementField this[string internalFieldName] { get; }
        IElementField this[int esriIndex] { get; }

        /// <summary>
        /// -1 when no field has that internal name.
        /// </summary>
        int FindEsriIndex(string internalFieldName);
        string FindEsriName(string internalFieldName);
        IField FindEsriField(string internalFieldName);

        /// <summary>
        /// Internal name of the field that holds item ids.
        /// </summary>
        string IdFieldName { get; }
        string OIDFieldName { get; }
        string ShapeFieldName { get; }
        string LengthFieldName { get; }
        string AreaFieldName { get; }
        IElementField IdField { get; }

        /// <summary>
        /// The field's name as the element's map layer shows it, or null.
        /// </summary>
        string GetLayerFieldName(string fieldName);
    }
}
