namespace FenteLio
{
    /// <summary>
    /// Format of the rain gauge data. Stored by name in the settings file, so the names that other
    /// parts use stand as aliases of equal value: DAD files (Dat, Rimax), MD files (Erh), UVF files
    /// (Itwh), UVF files holding sums (UvfCumulative, ReducedUvf, ItwhRegen) and the SQL database
    /// (Database).
    /// </summary>
    public enum RaingaugeDataSourceType
    {
        None,
        Dad,
        Md,
        Uvf,
        UvfSum,
        DatabaseCrwWebservice,
        Dat = Dad,
        Rimax = Dad,
        Erh = Md,
        Itwh = Uvf,
        UvfCumulative = UvfSum,
        ReducedUvf = UvfSum,
        ItwhRegen = UvfSum,
        Database = DatabaseCrwWebservice
    }
}
