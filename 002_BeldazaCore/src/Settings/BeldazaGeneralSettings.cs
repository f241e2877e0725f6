/*
 * Holds the general application settings: a spatial reference and a geographic transformation, the
 * raster data source, the animation mode, the data presentation and the last path used for rain
 * file export. Each setter passes its value to the inherited ChangePropertyWithNotifications along
 * with a lambda that writes the backing field. The properties are marked XmlIgnore.
 * ToSerializableSettings and FromSerializableSettings copy every value to and from
 * BeldazaXmlGeneralSettings one for one, with no conversion. Equals compares coordinate systems
 * through GeometryUtils and the other values directly, and GetHashCode draws only on values that
 * Equals compares directly.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using System.Xml.Serialization;
using MelvoMex.Utils;
using Beldaza.Core.Settings.Xml;

namespace Beldaza.Core.Settings
{
    [Serializable, XmlRoot("BeldaZaSettings")]
    public class BeldazaGeneralSettings : BeldazaSettingsSet, IBeldazaGeneralSettings
    {
        #region Fields

        /// <summary>
        /// These hold references to ArcGIS geometry objects. Clone, AssignFrom and the serializable
        /// copy pass on the same references, so a change made to one of these objects is seen by
        /// every settings instance that holds it.
        /// </summary>
        private ISpatialReference m_spatialReference;
        private IGeoTransformation m_transformationToWgsDwd;
        private RasterDataSource m_rasterDataSource;

        /// <summary>
        /// Has no initializer, so a new instance starts at the enum's zero value, while the
        /// presentation starts as Vectors.
        /// </summary>
        private AnimationMode m_animationMode;
        private DataPresentation m_presentation = DataPresentation.Vectors;

        #endregion Fields

        #region Properties

        [XmlIgnore]
        public ISpatialReference SpatialReference
        {
            get { return m_spatialReference; }
            set
            {
                ChangePropertyWithNotifications(value, () => SpatialReference, newValue => m_spatialReference = newValue);
            }
        }

        [XmlIgnore]
        public IGeoTransformation TransformationToWgsDwd
        {
            get { return m_transformationToWgsDwd; }
            set
            {
                ChangePropertyWithNotifications(value, () => TransformationToWgsDwd, newValue => m_transformationToWgsDwd = newValue);
            }
        }

        [XmlIgnore]
        public RasterDataSource RasterDataSource
        {
            get { return m_rasterDataSource; }
            set
            {
                ChangePropertyWithNotifications(value, () => RasterDataSource, newValue => m_rasterDataSource = newValue);
            }
        }

        [XmlIgnore]
        public AnimationMode AnimationMode
        {
            get { return m_animationMode; }
            set
            {
                ChangePropertyWithNotifications(value, () => AnimationMode, newValue => m_animationMode = newValue);
            }
        }

        [XmlIgnore]
        public DataPresentation Presentation
        {
            get { return m_presentation; }
            set
            {
                ChangePropertyWithNotifications(value, () => Presentation, newValue => m_presentation = newValue);
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null. Equals compares it with the string !=
        /// operator, which compares by value.
        /// </summary>
        private string _mExportRainFileLastPath = String.Empty;

        [XmlIgnore]
        public string ExportRainFilesLastPath
        {
            get { return _mExportRainFileLastPath; }
            set { ChangePropertyWithNotifications(value, () => ExportRainFilesLastPath, newValue => _mExportRainFileLastPath = newValue); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies each value through the setters of a new instance. The spatial reference and
        /// transformation objects are shared with the original, not duplicated.
        /// </summary>
        public override IBeldazaSettingsSet Clone()
        {
            return new BeldazaGeneralSettings()
            {
                SpatialReference = SpatialReference,
                TransformationToWgsDwd = TransformationToWgsDwd,
                RasterDataSource = RasterDataSource,
                AnimationMode = AnimationMode,
                Presentation = Presentation,
                ExportRainFilesLastPath = ExportRainFilesLastPath
            };
        }

        public override void AssignFrom(IBeldazaSettingsSet other)
        {
            // Only the concrete class is accepted, while Equals accepts any IBeldazaGeneralSettings;
            // another implementation of the interface is rejected here with an
            // InvalidCastException.
            if (!(other is BeldazaGeneralSettings))
            {
                throw new InvalidCastException("other parameter is expected to be BeldazaApplicationSettings");
            }

            BeldazaGeneralSettings gs = (BeldazaGeneralSettings)other;
            SpatialReference = gs.SpatialReference;
            TransformationToWgsDwd = gs.TransformationToWgsDwd;

            RasterDataSource = gs.RasterDataSource;

            AnimationMode = gs.AnimationMode;
            Presentation = gs.Presentation;
            ExportRainFilesLastPath = gs.ExportRainFilesLastPath;
        }

        /// <summary>
        /// Spatial references count as equal when GeometryUtils.AreCoordinateSystemsCompatible
        /// accepts them, which need not mean they are the same object. TransformationToWgsDwd is
        /// not compared. The data source, animation mode, presentation and export path must all be
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is IBeldazaGeneralSettings))
            {
                return false;
            }

            IBeldazaGeneralSettings gs = (IBeldazaGeneralSettings)obj;

            if (!GeometryUtils.AreCoordinateSystemsCompatible(SpatialReference, gs.SpatialReference))
            {
                return false;
            }

            if (gs.RasterDataSource != this.RasterDataSource ||
                gs.AnimationMode != this.AnimationMode ||
                gs.Presentation != this.Presentation ||
                this.ExportRainFilesLastPath != gs.ExportRainFilesLastPath)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XORs the three values that Equals compares directly. The spatial reference and the
        /// export path are left out, and leaving members out never gives different hashes to
        /// objects that Equals treats as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return RasterDataSource.GetHashCode() ^ AnimationMode.GetHashCode() ^ Presentation.GetHashCode();
        }

        /// <summary>
        /// Copies each value without conversion. The geometry objects are passed by reference, so
        /// the serializable object and these settings share them.
        /// </summary>
        internal BeldazaXmlGeneralSettings ToSerializableSettings()
        {
            BeldazaXmlGeneralSettings serializableSettings = new BeldazaXmlGeneralSettings();
            serializableSettings.SpatialReference = SpatialReference;
            serializableSettings.TransformationToWgsDwd = TransformationToWgsDwd;
            serializableSettings.RasterDataSource = RasterDataSource;
            serializableSettings.AnimationMode = AnimationMode;
            serializableSettings.Presentation = Presentation;
            serializableSettings.ExportRainFilesLastPath = ExportRainFilesLastPath;

            return serializableSettings;
        }

        /// <summary>
        /// Copies every value back through the property setters, so ChangePropertyWithNotifications
        /// is invoked once for each property.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlGeneralSettings serializableSettings)
        {
            SpatialReference = serializableSettings.SpatialReference;
            TransformationToWgsDwd = serializableSettings.TransformationToWgsDwd;
            RasterDataSource = serializableSettings.RasterDataSource;
            Presentation = serializableSettings.Presentation;
            AnimationMode = serializableSettings.AnimationMode;
            ExportRainFilesLastPath = serializableSettings.ExportRainFilesLastPath;
        }
        #endregion Methods
    }
}
