/*
 * Help topic codes, running from 950 to 1550 with each value 50 apart, so a new topic can take the
 * next free step.
 */
namespace Beldaza.Core.Help
{
    /// <summary>
    /// Use values in steps of 50.
    /// </summary>
    public enum BeldazaHelpCode
    {
        Welcome = 950,
        BeldazaSettings = 1000,
        CreateContinousRadolanSeries = 1150,
        CreateCumulatedRasterForHistoricalData = 1200,
        ExportRainSeries = 1250,
        AddPointSensorsManually = 1300,
        ImportPointSensorsCsv = 1350,
        AddCatchments = 1400,
        CreateDiagrams = 1450,
        ListDiagrams = 1500,
        RadolanFtpDownloader = 1550,
    }
}
