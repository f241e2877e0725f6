/*
 * Chooses the raingauge file reader for a data source type and passes it the configured time zone.
 * Default lazily creates one shared factory on first access. SetForTest replaces that shared
 * factory; after setting null, the next Default access builds a fresh one.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	class BeldazaRaingaugeFileReaderFactory : IBeldazaRaingaugeFileReaderFactory
	{
		private static IBeldazaRaingaugeFileReaderFactory m_defaultFactory;

		public static IBeldazaRaingaugeFileReaderFactory Default
		{
			get
			{
				if (m_defaultFactory == null)
				{
					m_defaultFactory = new BeldazaRaingaugeFileReaderFactory();
				}
				return m_defaultFactory;
			}
		}

		public static void SetForTest(IBeldazaRaingaugeFileReaderFactory factory)
		{
			m_defaultFactory = factory;
		}

        public IBeldazaRaingaugeFileReader CreateFileReader(string filePath, RaingaugeDataSourceType sourceType,
                                                         RaingaugeDataTimeZone timeZone)
        {
            switch (sourceType)
            {
                case RaingaugeDataSourceType.Uvf:
                    return new BeldazaRaingaugeUvfFileReader { TimeZone = timeZone, InterpretValuesAsSum = false };
                case RaingaugeDataSourceType.UvfSum:
                    // Same reader class as Uvf. Only InterpretValuesAsSum differs, and it is
                    // handed to the UVF importer.
                    return new BeldazaRaingaugeUvfFileReader {TimeZone = timeZone, InterpretValuesAsSum = true};
                case RaingaugeDataSourceType.Md:
                    return new BeldazaRaingaugeMdFileReader { TimeZone = timeZone };
                case RaingaugeDataSourceType.Dad:
                    // The Dad reader is created without a time zone.
                    return new BeldazaRaingaugeDadFileReader();
                default:
                    // Any other source type, including None, ends here with a plain Exception.
                    throw new Exception(string.Format("Cannot provide a file reader for source type {0}", sourceType));
            }
        }
    }
}
