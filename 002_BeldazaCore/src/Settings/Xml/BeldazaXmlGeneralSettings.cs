/*
 * Holds the general settings in XML form. The spatial reference and the geographic transformation
 * are stored as strings, while the matching ArcGIS objects are cached in private fields that are
 * not serialized. Setting either object property updates its string at once. After deserialization
 * only the strings are filled, so Initialize must be called to rebuild both objects. The spatial
 * reference is recreated from its string through the spatial reference factory, and the
 * transformation is looked up by name among that factory's predefined geographic transformations.
 */
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Utils;
using FenteLio;
using MelvoMex.Utils;
using System.Xml.Serialization;

namespace Beldaza.Core.Settings.Xml
{
    [Serializable]
    public class BeldazaXmlGeneralSettings
    {
        /// <summary>
        /// Caches built from the string properties; they stay null until a setter or Initialize
        /// fills them.
        /// </summary>
        private ISpatialReference m_spatialReference;
        private IGeoTransformation m_transformationToWgsDwd;

        [XmlElement("RasterDataSource")]
        public RasterDataSource RasterDataSource { get; set; }

        [XmlElement("AnimationMode")]
        public AnimationMode AnimationMode { get; set; }

        [XmlElement("Presentation")]
        public DataPresentation Presentation { get; set; }

        [XmlElement("ExportRainFilesLastPath")]
        public string ExportRainFilesLastPath { get; set; }

        /// <summary>
        /// Returns null for a null or empty string; otherwise the factory parses the string, and
        /// the factory code it also returns is discarded.
        /// </summary>
        private ISpatialReference GetSpatialReferenceFromStringRepresentation()
        {
            ISpatialReference result;
            if (string.IsNullOrEmpty(SpatialReferenceAsString))
            {
                result = null;
            }
            else
            {
                int factoryCode;
                ((ISpatialReferenceFactory2)GeometryUtils.GetSpatialReferenceFactory()).
                    CreateESRISpatialReference(SpatialReferenceAsString, out result, out factoryCode);
            }

            return result;
        }

        [XmlIgnore]
        public ISpatialReference SpatialReference
        {
            get
            {
                return m_spatialReference;
            }
            set
            {
                // Writes the string first and then parses it back, so the getter returns a new
                // object built from the string, not the instance passed in.
                SpatialReferenceAsString = value.ToStringRepresentation();
                m_spatialReference = GetSpatialReferenceFromStringRepresentation();
            }
        }

        [XmlElement("SpatialReference")]
        public string SpatialReferenceAsString { get; set; }

        [XmlIgnore]
        public IGeoTransformation TransformationToWgsDwd
        {
            get
            {
                return m_transformationToWgsDwd;
            }
            set
            {
                // Unlike SpatialReference, this keeps the instance passed in and stores only its
                // Name; null is stored as an empty string.
                m_transformationToWgsDwd = value;
                TransformationToWgsDwdAsString = ConvertToString(value);
            }
        }

        private string ConvertToString(IGeoTransformation transformation)
        {
            if (transformation == null)
            {
                return string.Empty;
            }

            return transformation.Name;
        }

        [XmlElement("TransformationToWgsDwd")]
        public string TransformationToWgsDwdAsString { get; set; }

        public void Initialize()
        {
            m_spatialReference = GetSpatialReferenceFromStringRepresentation();

            // Reset first, so an empty name or a name with no match leaves no transformation.
            m_transformationToWgsDwd = null;
            if (!string.IsNullOrEmpty(TransformationToWgsDwdAsString))
            {
                var factory = (ISpatialReferenceFactory2)GeometryUtils.GetSpatialReferenceFactory();

                var transformations = factory.CreatePredefinedGeographicTransformations();

                // Walks Count entries and stops at the first name match, caching a clone instead
                // of the factory's own object.
                for (int i = 0; i < transformations.Count; i++ )
                {
                    var transformation = (IGeoTransformation)transformations.Next();
                    if (transformation.Name == TransformationToWgsDwdAsString)
                    {
                        m_transformationToWgsDwd = (IGeoTransformation) ((IClone) transformation).Clone();
                        return;
                    }
                }
            }    
        }
    }
}
