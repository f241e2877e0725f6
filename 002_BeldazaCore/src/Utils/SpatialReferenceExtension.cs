using System;
using System.Diagnostics.CodeAnalysis;
using ESRI.ArcGIS.Geometry;
using MelvoMex.Utils;

namespace Beldaza.Core.Utils
{
    /// <summary>
    /// Provides simple utilities to provide stringDefs
    /// <a href="http://arcscripts.esri.com/details.asp?dbid=13261">Original</a> script in Visual Basic
    /// </summary>
    public static class SpatialReferenceExtension
    {
        /// <summary>
        /// Returns a stringdef representing the current spatial reference (this pointer)
        /// </summary>
        /// <returns>String definition</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is necessary to extend a spatial reference by custom implementation.")]
        public static string ToStringRepresentation(this ISpatialReference spatialReference)
        {
            // A null reference gives an empty string instead of an exception, because this
            // extension can be called on null.
            if(spatialReference == null)
            {
                return String.Empty;
            }

            string stringDef;
            try
            {
                // The second output value is ignored; only the string definition is returned.
                int hack;
                ((IESRISpatialReferenceGEN2) spatialReference).ExportToESRISpatialReference2(out stringDef, out hack);
            }
            catch(InvalidCastException)
            { 
                // Spatial references that do not implement IESRISpatialReferenceGEN2 also produce
                // an empty string, so callers cannot tell this case from a null input.
                return String.Empty;
            }

            return stringDef;
        }
    }
}
