using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// One field of an element: its description and, once attached, its ESRI field.
    /// </summary>
    public interface IElementField
    {
        IFieldDescription FieldDescription { get; }

        /// <summary>
        /// Finds the field in the attached table.
        /// </summary>
        void Attach();
        string InternalName { get; }
        string DatabaseName { get; }
        string QualifiedEsriName { get; }
        string EsriLayerFieldName { get; }

        /// <summary>
        /// -1 until attached, or when the table lacks the field.
        /// </summary>
        int EsriIndex { get; }
        IField EsriField { get; }
    }
}
