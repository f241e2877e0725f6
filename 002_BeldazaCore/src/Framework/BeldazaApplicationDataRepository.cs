/*
 * Resolves where the application keeps its data files. Initialize computes a folder under the
 * machine-wide common application data directory, creates it if needed and stores it in
 * ApplicationDataPath. The getters then join that folder with a fixed file name: one for the
 * settings, one for the spatial reference and three for the mapping files. Initialize must run
 * first, because each getter throws InvalidOperationException while ApplicationDataPath is null or
 * empty.
 */
using System.IO;
using System.Xml.Serialization;
using MelvoMex.FileSystem;

namespace Beldaza.Core.Framework
{
    public class BeldazaApplicationDataRepository
    {
        /// <summary>
        /// Read once when the type is initialized, so it carries the assembly's major.minor
        /// version. For example, version 2.1 ends the subpath in 2.1, and each such release gets
        /// its own folder.
        /// </summary>
        private static string APPLICATION_DATA_SUBPATH = BeldazaApplicationDescription.ApplicationDataSubpath;
        private const string SETTINGS_FILE = "beldaza.xml";
        private const string RADOLAN_RASTER_MAPPING_FILE = "radolan_raster_mapping.xml";
        private const string RADOLAN_CATCHMENT_MAPPING_FILE = "radolan_catchment_mapping.xml";
        private const string RADOLAN_POINT_SENSORS_MAPPING_FILE = "radolan_point_sensors_mapping.xml";
        private const string CURRENT_SPATIAL_REFRENCE_FILE = "current.prj";
        
        public void Initialize()
        {
            ApplicationDataPath = LocateApplicationDataDirectory();
            FileSystemContext.Default.CreateDirectoryIfNecessary(ApplicationDataPath);
        }
        
        /// <summary>
        /// XmlSerializer skips this property, so the computed path is never written to or read from
        /// XML; only Initialize sets it.
        /// </summary>
        [XmlIgnore]
        public string ApplicationDataPath { get; private set; }

        /// <summary>
        /// The subpath is relative, so Path.Combine appends it below the common application data
        /// folder instead of replacing it.
        /// </summary>
        private string LocateApplicationDataDirectory()
        {
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), APPLICATION_DATA_SUBPATH);
        }

        public string GetSettingsFilePath()
        {
            if (string.IsNullOrEmpty(ApplicationDataPath))
            {
                throw new System.InvalidOperationException("ApplicationDataPath is not initialized");
            }
            return Path.Combine(ApplicationDataPath, SETTINGS_FILE);
        }

        public string GetCurrentSpatialReferencePath()
        {
            if (string.IsNullOrEmpty(ApplicationDataPath))
            {
                throw new System.InvalidOperationException("ApplicationDataPath is not initialized");
            }
            return Path.Combine(ApplicationDataPath, CURRENT_SPATIAL_REFRENCE_FILE);
        }

        public string GetRasterMappingPath()
        {
            if (string.IsNullOrEmpty(ApplicationDataPath))
            {
                throw new System.InvalidOperationException("ApplicationDataPath is not initialized");
            }
            return Path.Combine(ApplicationDataPath, RADOLAN_RASTER_MAPPING_FILE);
        }

        public string GetCatchmentMappingPath()
        {
            if (string.IsNullOrEmpty(ApplicationDataPath))
            {
                throw new System.InvalidOperationException("ApplicationDataPath is not initialized");
            }
            return Path.Combine(ApplicationDataPath, RADOLAN_CATCHMENT_MAPPING_FILE);
        }

        public string GetPointSensorsMappingPath()
        {
            if (string.IsNullOrEmpty(ApplicationDataPath))
            {
                throw new System.InvalidOperationException("ApplicationDataPath is not initialized");
            }
            return Path.Combine(ApplicationDataPath, RADOLAN_POINT_SENSORS_MAPPING_FILE);
        }
    }
}
