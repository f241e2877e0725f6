/*
 * Saves the program's settings to a temporary file through SettingsAtPath, loads them back and
 * compares them, then reads the XML directly to check how values are written. One test loads a
 * patched copy of the default settings file shipped beside the assembly, to check how other enum
 * names are mapped. Another applies coordinate system changes and records which ones the settings
 * report as compromising the database. Each test instance owns one file path, which Dispose
 * deletes.
 */
using System;
using System.IO;
using System.Xml;
using Beldaza.Core.Framework;
using Beldaza.Core.Settings;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// The settings file beldaza.xml: every section written and read back, enums stored by name,
    /// in the namespace that its other readers (web proxy, RADOLAN download service) look for.
    /// </summary>
    public class SettingsFileTests : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" form, 32 hex digits without hyphens, gives each test instance its own
        /// file in the temp folder.
        /// </summary>
        private readonly string m_file = Path.Combine(Path.GetTempPath(), "beldaza-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, so a test that never created the
            // file still ends without error.
            File.Delete(m_file);
        }

        [Fact]
        public void EverySectionIsSavedAndLoadedBack()
        {
            var saved = new SettingsAtPath { FilePath = m_file };
            IBeldazaSettingsVersion s = saved.StoredSettings;
            s.General.RasterDataSource = RasterDataSource.Cosmo;
            s.General.AnimationMode = AnimationMode.Forecast;
            s.General.Presentation = DataPresentation.CumulativeRaster;
            s.General.ExportRainFilesLastPath = "/data/export";
            // EPSG code 25832 is ETRS 1989 / UTM zone 32N; its name is checked after loading.
            s.General.SpatialReference = new SpatialReferenceEnvironmentClass().CreateSpatialReference(25832);
            s.Proxy.ProxySetting = E_ProxySettings.Manual;
            s.Proxy.ProxyHost = "proxy.local";
            s.Proxy.ProxyPort = "3128";
            s.Proxy.ProxyUsername = "dXNlcg==";
            s.Proxy.ProxyPassword = "cGFzcw==";
            s.Raster.ColCount = 120;
            s.Raster.RowCount = 80;
            s.Raster.Xmin = 400000.5;
            s.Raster.Ymin = 5600000;
            s.Raster.CellSizeX = 1000;
            s.Raster.NoData = -9999;
            s.Historic.RasterPeriodStart = new DateTime(2012, 6, 1, 6, 0, 0);
            s.Historic.RasterPeriodEnd = new DateTime(2012, 6, 2);
            s.Historic.DiagramPeriodStart = new DateTime(2012, 6, 1, 12, 0, 0);
            s.Historic.PointMeasurementsPeriodEnd = new DateTime(2012, 6, 1, 18, 0, 0);
            s.Historic.RasterPath = "/data/historic";
            s.Historic.PointMeasurementsPath = "/data/gauges";
            s.Historic.CummulativeSymbologySettingsFilePath = "/data/classes.icm";
            s.Realtime.RasterPath = "/data/realtime";
            s.Realtime.PointMeasurementsPath = "/data/realtime-gauges";
            s.Realtime.RasterPeriodDuration = TimeSpan.FromMinutes(90);
            s.Realtime.DiagramPeriodDuration = TimeSpan.FromHours(6);
            s.Realtime.PointMeasurementsPeriodDuration = TimeSpan.FromHours(12);
            s.Forecast.ForecastRasterPath = "/data/forecast";
            s.Forecast.RealtimeRasterPath = "/data/forecast-realtime";
            s.Forecast.ForecastRasterPeriodDuration = TimeSpan.FromHours(2);
            s.Forecast.RealTimeRasterPeriodDuration = TimeSpan.FromHours(4);
            s.Forecast.DiagramPeriodDuration = TimeSpan.FromHours(8);
            s.Radolan.RasterPath = "/data/radolan";
            s.Radolan.RawDataPath = "/data/radolan-raw";
            s.Radolan.UrlRecent = "http://127.0.0.1:8000/recent/bin";
            s.Radolan.UrlHistoric = "http://127.0.0.1:8000/historical/bin";
            s.Cosmo.RasterPath = "/data/cosmo";
            s.RaingaugeData.SourceType = RaingaugeDataSourceType.Uvf;
            s.RaingaugeData.TimeZone = RaingaugeDataTimeZone.MezWithDaylightSaving;
            s.RaingaugeData.UrlSqlServer = "sql.local";
            s.RaingaugeData.SqlUserName = "reader";
            s.RaingaugeData.SqlPassword = "secret";
            s.RaingaugeData.SqlInitialCatalog = "gauges";

            // Save writes m_file through SaveSerializableSettings. A second, separate instance
            // then loads it from that file.
            saved.Save();
            var loaded = new SettingsAtPath { FilePath = m_file };
            loaded.Load();

            IBeldazaSettingsVersion l = loaded.StoredSettings;
            // Each section is compared whole with Equals. The field checks that follow some
            // sections give the expected value directly rather than through the saved object.
            Assert.Equal(s.General, l.General);
            Assert.Equal("ETRS_1989_UTM_Zone_32N", l.General.SpatialReference.Name);
            Assert.Equal(s.Proxy, l.Proxy);
            Assert.Equal(s.Raster, l.Raster);
            Assert.Equal(s.Historic, l.Historic);
            Assert.Equal(new DateTime(2012, 6, 1, 12, 0, 0), l.Historic.DiagramPeriodStart);
            Assert.Equal(new DateTime(2012, 6, 1, 18, 0, 0), l.Historic.PointMeasurementsPeriodEnd);
            Assert.Equal("/data/classes.icm", l.Historic.CummulativeSymbologySettingsFilePath);
            Assert.Equal(s.Realtime, l.Realtime);
            Assert.Equal(TimeSpan.FromHours(6), l.Realtime.DiagramPeriodDuration);
            Assert.Equal(TimeSpan.FromHours(12), l.Realtime.PointMeasurementsPeriodDuration);
            Assert.Equal(s.Forecast, l.Forecast);
            Assert.Equal(TimeSpan.FromHours(8), l.Forecast.DiagramPeriodDuration);
            Assert.Equal(s.Radolan, l.Radolan);
            Assert.Equal(s.Cosmo, l.Cosmo);
            Assert.Equal(s.RaingaugeData, l.RaingaugeData);

            // The file as the other readers see it: one namespace, enums by name.
            var document = new XmlDocument();
            document.Load(m_file);
            var names = new XmlNamespaceManager(document.NameTable);
            // Elements are looked up in the program's XML namespace. A node written without it
            // would not be found, and InnerText would then throw on the null result.
            names.AddNamespace("b", BeldazaApplicationDescription.NAMESPACE);
            Func<string, string> text = path => document.SelectSingleNode("/b:Beldaza/" + path, names).InnerText;
            Assert.Equal("Cosmo", text("b:General/b:RasterDataSource"));
            Assert.Equal("Forecast", text("b:General/b:AnimationMode"));
            Assert.Equal("CumulativeRaster", text("b:General/b:Presentation"));
            Assert.Equal("Manual", text("b:Proxy/b:ProxySetting"));
            Assert.Equal("Uvf", text("b:RaingaugeData/b:SourceType"));
            Assert.Equal("MezWithDaylightSaving", text("b:RaingaugeData/b:TimeZone"));
            // The 90-minute duration is written as the plain number 90.
            Assert.Equal("90", text("b:Realtime/b:RasterPeriodDuration"));
            Assert.Equal("/data/radolan-raw", text("b:Radolan/b:RawDataPath"));
            // The date is parsed with the invariant culture, so the check does not depend on the
            // machine's culture.
            Assert.Equal(new DateTime(2012, 6, 1, 6, 0, 0), DateTime.Parse(text("b:Historic/b:RasterPeriodStart"), System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void EnumNamesOfOtherPartsAreReadAsTheirValues()
        {
            // Replace changes only exact matches, so the default file must contain these default
            // elements exactly as written. Each one is swapped for another name the loader must
            // map, e.g. RealtimeWithPrediction to AnimationMode.Forecast and DX to StaticDx.
            File.WriteAllText(m_file, File.ReadAllText(DefaultSettingsFile())
                .Replace("<AnimationMode>History</AnimationMode>", "<AnimationMode>RealtimeWithPrediction</AnimationMode>")
                .Replace("<Presentation>AnimatedView</Presentation>", "<Presentation>Cumulated</Presentation>")
                .Replace("<RasterDataSource>Radolan</RasterDataSource>", "<RasterDataSource>DX</RasterDataSource>")
                .Replace("<ProxySetting>NoProxy</ProxySetting>", "<ProxySetting>ManualConfiguration</ProxySetting>")
                .Replace("<SourceType>Dad</SourceType>", "<SourceType>ReducedUvf</SourceType>")
                .Replace("<TimeZone>Utc</TimeZone>", "<TimeZone>BerlinLT</TimeZone>"));

            var loaded = new SettingsAtPath { FilePath = m_file };
            // There is no Save here: the file read is the patched default, not one the program
            // wrote.
            loaded.Load();

            IBeldazaSettingsVersion l = loaded.StoredSettings;
            Assert.Equal(AnimationMode.Forecast, l.General.AnimationMode);
            Assert.Equal(DataPresentation.CumulativeRaster, l.General.Presentation);
            Assert.Equal(RasterDataSource.StaticDx, l.General.RasterDataSource);
            Assert.Equal(E_ProxySettings.Manual, l.Proxy.ProxySetting);
            Assert.Equal(RaingaugeDataSourceType.UvfSum, l.RaingaugeData.SourceType);
            Assert.Equal(RaingaugeDataTimeZone.MezNoDaylightSaving, l.RaingaugeData.TimeZone);
        }

        [Fact]
        public void ACoordinateSystemOnAnotherDatumCompromisesTheDatabaseAnotherZoneOnTheSameDatumDoesNot()
        {
            var settings = new SettingsAtPath { FilePath = m_file };
            var codes = new SpatialReferenceEnvironmentClass();
            settings.StoredSettings.General.SpatialReference = codes.CreateSpatialReference(25832);
            var compromising = new System.Collections.Generic.List<bool>();
            // Records ContainsDatabaseCompromisingChanges from each CriticalChangesApplied event
            // that Apply raises.
            settings.CriticalChangesApplied += (sender, args) => compromising.Add(args.ContainsDatabaseCompromisingChanges);

            // ETRS 1989 / UTM 32N to WGS 1984 / UTM 32N, then to WGS 1984 / UTM 33N.
            foreach (int code in new[] { 32632, 32633 })
            {
                // Each edit starts from a clone of what is stored now. The second step therefore
                // compares zone 33N against the zone 32N applied in the first.
                IBeldazaSettingsVersion edited = settings.StoredSettings.Clone();
                edited.General.SpatialReference = codes.CreateSpatialReference(code);
                settings.Apply(edited);
            }

            // Exactly one entry, true. The datum change from ETRS 1989 to WGS 1984 raises the
            // event as compromising, and the zone change within WGS 1984 raises no event at all.
            Assert.Equal(new[] { true }, compromising);
        }

        /// <summary>The default settings that the build ships beside the assembly.</summary>
        private static string DefaultSettingsFile()
        {
            // BaseDirectory is where the test assembly runs from, so beldaza.xml must be copied
            // there by the build.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beldaza.xml");
        }
    }
}
