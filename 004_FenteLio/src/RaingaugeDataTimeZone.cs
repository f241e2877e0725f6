namespace FenteLio
{
    /// <summary>
    /// Time zone of the rain gauge data; Unspecified takes the times as they are. Stored by name in
    /// the settings file, so UTC and BerlinLT (central European time without daylight saving) stand
    /// as aliases of equal value.
    /// </summary>
    public enum RaingaugeDataTimeZone
    {
        Unspecified,
        Utc,
        MezNoDaylightSaving,
        MezWithDaylightSaving,
        UTC = Utc,
        BerlinLT = MezNoDaylightSaving
    }
}
