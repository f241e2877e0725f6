namespace FenteLio.License
{
    /// <summary>
    /// What a demo licence allows a command. DemoModeFull (the demo's limits are reached) and
    /// DemoModeProhibited block it; a command may let one of them through.
    /// </summary>
    public enum DemoModeUsage
    {
        /// <summary>
        /// Not a demo licence, or no project open.
        /// </summary>
        NoDemoModeUsage,
        /// <summary>
        /// A project of the demo may be opened and exported.
        /// </summary>
        OpenExport,
        DemoModeFull,
        DemoModeProhibited
    }
}
