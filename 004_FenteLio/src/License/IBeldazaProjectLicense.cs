namespace FenteLio.License
{
    /// <summary>
    /// What a project allows its commands while the licence is a demo licence.
    /// </summary>
    public interface IBeldazaProjectLicense
    {
        DemoModeUsage GetAccessForDemoMode();
    }
}
