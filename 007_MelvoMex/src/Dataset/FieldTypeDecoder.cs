/*
 * Converts the program's element field types into Esri field types as an extension method, which
 * DomainConstructor uses to set a domain's field type.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset
{
    public static class FieldTypeDecoder
    {
        public static esriFieldType GetEsriFieldType(this ElementFieldType declaredInternalType)
        {
            switch (declaredInternalType)
            {
                // None and any value outside the listed cases throw ArgumentOutOfRangeException
                // instead of falling back to a default type.
                case ElementFieldType.None:
                    throw new ArgumentOutOfRangeException("declaredInternalType");
                // Boolean has no separate Esri type here and is stored as a small integer, the
                // same as Short.
                case ElementFieldType.Boolean:
                    return esriFieldType.esriFieldTypeSmallInteger;
                case ElementFieldType.Short:
                    return esriFieldType.esriFieldTypeSmallInteger;
                case ElementFieldType.Long:
                    return esriFieldType.esriFieldTypeInteger;
                case ElementFieldType.Double:
                    return esriFieldType.esriFieldTypeDouble;
                case ElementFieldType.Date:
                    return esriFieldType.esriFieldTypeDate;
                case ElementFieldType.String:
                    return esriFieldType.esriFieldTypeString;
                case ElementFieldType.Blob:
                    return esriFieldType.esriFieldTypeBlob;
                default:
                    throw new ArgumentOutOfRangeException("declaredInternalType");
            }
        }

    }
}
