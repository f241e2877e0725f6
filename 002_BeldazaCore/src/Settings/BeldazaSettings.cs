/*
 * Holds one BeldazaSettingsVersion instance as the live settings and updates it in place, either
 * from a candidate version passed to Apply or from the settings file read by Load. Apply first
 * compares the candidate with the stored values to build a BeldazaSettingsChangesArgs, then copies
 * the values over, then raises events by category. Save and Load turn the stored settings into or
 * out of the XML form and also write the spatial reference string to a separate file. Both resolve
 * paths through a newly created BeldazaApplicationDataRepository, which is initialized before any
 * path is requested.
 */
using System;
using Beldaza.Core.Framework;
using Beldaza.Core.Settings.Xml;
using FenteLio;
using MelvoMex;
using MelvoMex.FileSystem;
using MelvoMex.Utils;

namespace Beldaza.Core.Settings
{
    /// <summary>
    /// Manages access to the BELDAZA global settings.
    /// </summary>
    public class BeldazaSettings : IBeldazaSettings
    {
        /// <summary>
        /// Occurs when stored settings were changed with new major parameter values.
        /// </summary>
        public event EventHandler<BeldazaSettingsChangesArgs> CriticalChangesApplied;

        /// <summary>
        /// Occurs when stored settings were changed with different proxy settings.
        /// </summary>
        public event EventHandler<BeldazaSettingsChangesArgs> ProxyChangesApplied;

        /// <summary>
        /// Occurs when stored settings were changed with different Cosmo settings.
        /// </summary>
        public event EventHandler<BeldazaSettingsChangesArgs> CosmoChangesApplied;

        /// <summary>
        /// Occurs when stored settings were changed with different Radolan settings.
        /// </summary>
        public event EventHandler<BeldazaSettingsChangesArgs> RadolanChangesApplied;

        /// <summary>
        /// Gets the stored settings.
        /// </summary>
        /// <value>The stored settings.</value>
        public IBeldazaSettingsVersion StoredSettings { get; private set; }

        /// <summary>
        /// StoredSettings is assigned only here and its setter is private, so it is always a
        /// BeldazaSettingsVersion; the casts in Save and Load rely on this, and the first Apply
        /// compares against this default instance.
        /// </summary>
        public BeldazaSettings()
        {
            StoredSettings = new BeldazaSettingsVersion();
        }

        /// <summary>
        /// Applies the new settings.
        /// </summary>
        /// <param name="settings">The new settings.</param>
        public void Apply(IBeldazaSettingsVersion settings)
        {
            // set global domain
            float zoneNumber;
            // The global default domain is set from the incoming spatial reference on every Apply,
            // even when no change is detected.
            GeometryUtils.SetDefaultDomain(settings.General.SpatialReference, out zoneNumber);

            // Changes must be computed before AssignFrom; once the values are copied, every
            // comparison would find them equal and no event would fire.
            BeldazaSettingsChangesArgs changes = ContainsCriticalChanges(settings);
            StoredSettings.AssignFrom(settings);

            // fire events if event handles are registered
            if (changes != null)
            {
                // CriticalChangesApplied is raised for any detected change, including a proxy-only
                // one, and it is raised before the category-specific events.
                OnCriticalChangesApplied(changes);
            }
            // A single change can raise several events. For example, an incompatible spatial
            // reference sets the Cosmo and Radolan flags, so Critical, Cosmo and Radolan handlers
            // all run.
            if (changes != null && changes.ContainsProxyChanges)
            {
                OnProxyChangesApplied(changes);
            }
            if (changes != null && changes.ContainsCosmoChanges)
            {
                OnCosmoChangesApplied(changes);
            }
            if (changes != null && changes.ContainsRadolanChanges)
            {
                OnRadolanChangesApplied(changes);
            }
        }

        /// <summary>
        /// Returns null when nothing tracked differs, which Apply uses to skip all events.
        /// majorChange has no flag of its own in the result; it only causes the args object to be
        /// created.
        /// </summary>
        private BeldazaSettingsChangesArgs ContainsCriticalChanges(IBeldazaSettingsVersion settings)
        {
            bool majorChange = false;
            bool proxyChanges = false;
            bool spatialSystemChanged = false;
            bool cosmoChanges = false;
            bool radolanChanges = false;

            if (settings.General.RasterDataSource != StoredSettings.General.RasterDataSource)
            {
                majorChange = true;
            }

            // String and port comparisons are by value, so a null host and an empty host count as
            // different.
            if (settings.Proxy.ProxySetting != StoredSettings.Proxy.ProxySetting ||
                settings.Proxy.ProxyHost != StoredSettings.Proxy.ProxyHost ||
                settings.Proxy.ProxyPort != StoredSettings.Proxy.ProxyPort ||
                settings.Proxy.ProxyUsername != StoredSettings.Proxy.ProxyUsername ||
                settings.Proxy.ProxyPassword != StoredSettings.Proxy.ProxyPassword)
            {
                proxyChanges = true;
            }
            
            // Important: do not save a setting and query it later!
            // Due to settings general.xml must be serialized into file, rounding errors occur when it is read again.
            if (!GeometryUtils.AreCoordinateSystemsCompatible(settings.General.SpatialReference, StoredSettings.General.SpatialReference))
            {
                majorChange = true;
                cosmoChanges = true;
                radolanChanges = true;
                spatialSystemChanged = true;
            }

            // For example, if only Cosmo.RasterPath differs, the result has ContainsCosmoChanges
            // set and every other flag cleared, and Apply raises CriticalChangesApplied and
            // CosmoChangesApplied.
            if (settings.Cosmo.RasterPath != StoredSettings.Cosmo.RasterPath)
            {
                cosmoChanges = true;
            }

            if (settings.Radolan.RawDataPath != StoredSettings.Radolan.RawDataPath ||
                settings.Radolan.RasterPath != StoredSettings.Radolan.RasterPath ||
                settings.Radolan.UrlRecent != StoredSettings.Radolan.UrlRecent ||
                settings.Radolan.UrlHistoric != StoredSettings.Radolan.UrlHistoric)
            {
                radolanChanges = true;
            }

            // Any change to the raster grid's origin, cell size, dimensions or no-data value
            // affects both the Cosmo and the Radolan flags, but the grid alone does not mark the
            // database flag.
            if (settings.Raster.Xmin != StoredSettings.Raster.Xmin ||
                settings.Raster.Ymin != StoredSettings.Raster.Ymin ||
                settings.Raster.CellSizeX != StoredSettings.Raster.CellSizeX ||
                settings.Raster.CellSizeY != StoredSettings.Raster.CellSizeY ||
                settings.Raster.ColCount != StoredSettings.Raster.ColCount ||
                settings.Raster.RowCount != StoredSettings.Raster.RowCount ||
                settings.Raster.NoData != StoredSettings.Raster.NoData)
            {
                cosmoChanges = true;
                radolanChanges = true;
            }

            // This is checked in every animation mode, unlike the forecast comparison further
            // down, which counts only in RealtimeWithPrediction mode.
            if(settings.Forecast.ForecastRasterPeriodDuration != StoredSettings.Forecast.ForecastRasterPeriodDuration)
            {
                cosmoChanges = true;
            }

            if (settings.RaingaugeData.SourceType != StoredSettings.RaingaugeData.SourceType ||
                settings.RaingaugeData.TimeZone != StoredSettings.RaingaugeData.TimeZone ||
                settings.RaingaugeData.UrlSqlServer != StoredSettings.RaingaugeData.UrlSqlServer ||
                settings.RaingaugeData.SqlUserName != StoredSettings.RaingaugeData.SqlUserName ||
                settings.RaingaugeData.SqlPassword != StoredSettings.RaingaugeData.SqlPassword ||
                settings.RaingaugeData.SqlInitialCatalog != StoredSettings.RaingaugeData.SqlInitialCatalog)
            {
                majorChange = true;
            }

            // Unspecified in the candidate means the mode is left unchanged, so it never counts as
            // a change, even when the stored mode differs.
            if (settings.General.AnimationMode != AnimationMode.Unspecified &&
                settings.General.AnimationMode != StoredSettings.General.AnimationMode)
            {
                majorChange = true;
            }

            if (settings.General.Presentation != DataPresentation.Unspecified &&
                settings.General.Presentation != StoredSettings.General.Presentation)
            {
                majorChange = true;
            }
            
            // The mode-specific blocks test the stored mode, not the incoming one. When the mode
            // itself switches, the AnimationMode check above has already set majorChange.
            if (StoredSettings.General.AnimationMode == AnimationMode.Historic &&
                (StoredSettings.Historic.RasterPath != settings.Historic.RasterPath ||
                 StoredSettings.Historic.PointMeasurementsPath != settings.Historic.PointMeasurementsPath ||
                 StoredSettings.Historic.RasterPeriodStart != settings.Historic.RasterPeriodStart ||
                 StoredSettings.Historic.RasterPeriodEnd != settings.Historic.RasterPeriodEnd)
                )
            {
                majorChange = true;
            }
            
            // Only these three realtime values are compared, so a change limited to the diagram or
            // point-measurement period does not set majorChange here.
            if (StoredSettings.General.AnimationMode == AnimationMode.RealtimeWithoutPrediction &&
                (StoredSettings.Realtime.RasterPath != settings.Realtime.RasterPath ||
                 StoredSettings.Realtime.PointMeasurementsPath != settings.Realtime.PointMeasurementsPath ||
                 StoredSettings.Realtime.RasterPeriodDuration != settings.Realtime.RasterPeriodDuration)
                )
            {
                majorChange = true;
            }

            if (StoredSettings.General.AnimationMode == AnimationMode.RealtimeWithPrediction &&
                (StoredSettings.Forecast.RealtimeRasterPath != settings.Forecast.RealtimeRasterPath ||
                 StoredSettings.Forecast.ForecastRasterPath != settings.Forecast.ForecastRasterPath ||
                 StoredSettings.Forecast.ForecastRasterPeriodDuration != settings.Forecast.ForecastRasterPeriodDuration ||
                 StoredSettings.Forecast.RealTimeRasterPeriodDuration != settings.Forecast.RealTimeRasterPeriodDuration)
                )
            {
                majorChange = true;
            }

            // create changes object
            if (majorChange || proxyChanges || spatialSystemChanged || cosmoChanges || radolanChanges)
            {
                // ContainsDatabaseCompromisingChanges is true only for an incompatible coordinate
                // system.
                return new BeldazaSettingsChangesArgs()
                           {
                               ContainsDatabaseCompromisingChanges = spatialSystemChanged,
                               ContainsProxyChanges = proxyChanges,
                               ContainsCosmoChanges = cosmoChanges,
                               ContainsRadolanChanges = radolanChanges,
                           };
            }

            return null;
        }

        private void OnCriticalChangesApplied(BeldazaSettingsChangesArgs args)
        {
            // Copying the delegate to a local means an unsubscribe on another thread between the
            // null check and the call cannot cause a null invocation.
            var handler = CriticalChangesApplied;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void OnProxyChangesApplied(BeldazaSettingsChangesArgs args)
        {
            var handler = ProxyChangesApplied;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void OnCosmoChangesApplied(BeldazaSettingsChangesArgs args)
        {
            var handler = CosmoChangesApplied;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void OnRadolanChangesApplied(BeldazaSettingsChangesArgs args)
        {
            var handler = RadolanChangesApplied;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Saves the global BELDAZA settings to User settings path.
        /// </summary>
        public void Save()
        {
            // The repository must be initialized before GetSettingsFilePath or
            // GetCurrentSpatialReferencePath is called.
            var pathAssembler = new BeldazaApplicationDataRepository();
            pathAssembler.Initialize();

            // Saves whatever StoredSettings currently holds. Values changed with Apply are
            // written, but the duration fields are converted to whole minutes.
            BeldazaXmlSettings serializableSettings = 
                ((BeldazaSettingsVersion) StoredSettings).ToSerializableSettings();
            // The spatial reference file below is written only after this call returns, so an
            // exception here leaves that file unchanged.
            SaveSerializableSettings(serializableSettings, pathAssembler);

            // Hack for updater.
            FileSystemContext.Default.WriteFileContent(
                pathAssembler.GetCurrentSpatialReferencePath(),
                serializableSettings.General.SpatialReferenceAsString);
        }

        /// <summary>
        /// Saves the serializable settings.
        /// </summary>
        /// <param name="serializableSettings">The serializable settings.</param>
        /// <param name="applicationDataRepository">The application data repository.</param>
        protected virtual void SaveSerializableSettings(BeldazaXmlSettings serializableSettings, BeldazaApplicationDataRepository applicationDataRepository)
        {
            // This is virtual so a derived class can write the XML somewhere other than the
            // repository's settings file path.
            serializableSettings.Save(applicationDataRepository.GetSettingsFilePath());
        }

        /// <summary>
        /// Loads the global BELDAZA settings from User settings path.
        /// </summary>
        public void Load()
        {
            var pathAssembler = new BeldazaApplicationDataRepository();
            // Values are loaded into a separate instance and then copied, so StoredSettings keeps
            // its identity and any code holding a reference to it sees the new values.
            IBeldazaSettingsVersion newSettings = new BeldazaSettingsVersion();
            pathAssembler.Initialize();

            BeldazaXmlSettings serializableSettings = LoadSerializableSettings(pathAssembler);
            // Initialize runs on the deserialized object before its values are converted into the
            // settings version.
            serializableSettings.Initialize();
            ((BeldazaSettingsVersion) newSettings).FromSerializableSettings(serializableSettings);
            // Unlike Apply, Load performs no change detection, raises no events and does not set
            // the default domain.
            StoredSettings.AssignFrom(newSettings);

            // Hack for the updater because it needs the spatial reference system.
            FileSystemContext.Default.WriteFileContent(
                pathAssembler.GetCurrentSpatialReferencePath(),
                serializableSettings.General.SpatialReferenceAsString);
        }

        /// <summary>
        /// Loads the serializable settings.
        /// </summary>
        /// <param name="applicationDataRepository">The application data repository.</param>
        /// <returns>Instance of serializable objects.</returns>
        protected virtual BeldazaXmlSettings LoadSerializableSettings(BeldazaApplicationDataRepository applicationDataRepository)
        {
            // Derived classes can override this to supply settings from another source. The
            // returned object must be non-null because Load calls Initialize on it immediately.
            return BeldazaXmlSettings.Load(applicationDataRepository.GetSettingsFilePath());
        }

    }
}
