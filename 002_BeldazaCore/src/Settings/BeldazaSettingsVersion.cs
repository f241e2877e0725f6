/*
 * Holds one complete set of settings as nine groups: general, proxy, raster, historic, realtime,
 * forecast, Radolan, Cosmo and rain gauge data. Each group is created once in the constructor and
 * never replaced, because its setter is private. Clone and AssignFrom copy values group by group
 * through each group's own AssignFrom, so the group objects keep their identity.
 * ToSerializableSettings and FromSerializableSettings convert to and from the XML classes by
 * casting each group back to its concrete type and calling its own converter.
 */
using System;
using Beldaza.Core.Settings.Xml;
using FenteLio;

namespace Beldaza.Core.Settings
{
    internal sealed class BeldazaSettingsVersion : IBeldazaSettingsVersion
    {
        /// <summary>
        /// Every group starts as a fresh default instance, so no group property is ever null; Clone
        /// and AssignFrom rely on this when they call AssignFrom on them.
        /// </summary>
        public BeldazaSettingsVersion()
        {
            General = new BeldazaGeneralSettings();
            Proxy = new BeldazaProxySettings();
            Raster = new BeldazaRasterSettings();
            Historic = new BeldazaHistoricSettings();
            Realtime = new BeldazaRealtimeSettings();
            Forecast = new BeldazaForecastSettings();
            Radolan = new BeldazaRadolanSettings();
            Cosmo = new BeldazaCosmoSettings();
            RaingaugeData = new BeldazaRaingaugeDataSettings();
        }

        public IBeldazaGeneralSettings General { get; private set; }

        public IBeldazaProxySettings Proxy { get; private set; }

        public IBeldazaRasterSettings Raster { get; private set; }

        public IBeldazaRadolanSettings Radolan { get; private set; }

        public IBeldazaCosmoSettings Cosmo { get; private set; }

        public IBeldazaRaingaugeDataSettings RaingaugeData { get; private set; }

        public IBeldazaHistoricSettings Historic { get; private set; }

        public IBeldazaRealtimeSettings Realtime { get; private set; }

        public IBeldazaForecastSettings Forecast { get; private set; }

        /// <summary>
        /// Builds a new version whose groups are fresh objects and copies each source group into
        /// them, so the clone shares no group object with this one; how deep each group's values
        /// are copied depends on that group's AssignFrom.
        /// </summary>
        public IBeldazaSettingsVersion Clone()
        {
            var result = new BeldazaSettingsVersion();

            result.Proxy.AssignFrom(Proxy);
            result.Historic.AssignFrom(Historic);
            result.Realtime.AssignFrom(Realtime);
            result.Forecast.AssignFrom(Forecast);
            result.General.AssignFrom(General);
            result.Raster.AssignFrom(Raster);
            result.Radolan.AssignFrom(Radolan);
            result.Cosmo.AssignFrom(Cosmo);
            result.RaingaugeData.AssignFrom(RaingaugeData);
            return result;
        }

        /// <summary>
        /// Copies into the existing groups instead of swapping them, so anyone holding a group from
        /// this version sees the new values.
        /// </summary>
        public void AssignFrom(IBeldazaSettingsVersion other)
        {
            // A null source is rejected; a null group inside a non-null source is passed to that
            // group's AssignFrom unchecked.
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            Proxy.AssignFrom(other.Proxy);
            Historic.AssignFrom(other.Historic);
            General.AssignFrom(other.General);
            Realtime.AssignFrom(other.Realtime);
            Forecast.AssignFrom(other.Forecast);
            Raster.AssignFrom(other.Raster);
            Radolan.AssignFrom(other.Radolan);
            Cosmo.AssignFrom(other.Cosmo);
            RaingaugeData.AssignFrom(other.RaingaugeData);
        }

        /// <summary>
        /// The casts always succeed because the groups are only ever set in the constructor, to
        /// these concrete types.
        /// </summary>
        internal BeldazaXmlSettings ToSerializableSettings()
        {
            return new BeldazaXmlSettings()
                       {
                           General = ((BeldazaGeneralSettings) General).ToSerializableSettings(),
                           Proxy = ((BeldazaProxySettings) Proxy).ToSerializableSettings(),
                           Forecast = ((BeldazaForecastSettings) Forecast).ToSerializableSettings(),
                           Realtime = ((BeldazaRealtimeSettings) Realtime).ToSerializableSettings(),
                           Historic = ((BeldazaHistoricSettings) Historic).ToSerializableSettings(),
                           Raster = ((BeldazaRasterSettings) Raster).ToSerializableSettings(),
                           Radolan = ((BeldazaRadolanSettings) Radolan).ToSerializableSettings(),
                           Cosmo = ((BeldazaCosmoSettings)Cosmo).ToSerializableSettings(),
                           RaingaugeData = ((BeldazaRaingaugeDataSettings)RaingaugeData).ToSerializableSettings()
                       };
        }

        /// <summary>
        /// Fills the existing groups in place; whatever each XML property holds, including null, is
        /// passed on to the group's converter without a check.
        /// </summary>
        internal void FromSerializableSettings(BeldazaXmlSettings serializableSettings)
        {
            ((BeldazaGeneralSettings)General).FromSerializableSettings(serializableSettings.General);
            ((BeldazaProxySettings)Proxy).FromSerializableSettings(serializableSettings.Proxy);
            ((BeldazaForecastSettings)Forecast).FromSerializableSettings(serializableSettings.Forecast);
            ((BeldazaRealtimeSettings)Realtime).FromSerializableSettings(serializableSettings.Realtime);
            ((BeldazaHistoricSettings)Historic).FromSerializableSettings(serializableSettings.Historic);
            ((BeldazaRasterSettings)Raster).FromSerializableSettings(serializableSettings.Raster);
            ((BeldazaRadolanSettings)Radolan).FromSerializableSettings(serializableSettings.Radolan);
            ((BeldazaCosmoSettings)Cosmo).FromSerializableSettings(serializableSettings.Cosmo);
            ((BeldazaRaingaugeDataSettings)RaingaugeData).FromSerializableSettings(serializableSettings.RaingaugeData);
        }
    }
}
