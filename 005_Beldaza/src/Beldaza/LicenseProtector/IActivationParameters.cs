namespace Beldaza.LicenseProtector
{
    /// <summary>
    /// The user and company data that an activation request by mail carries.
    /// </summary>
    public interface IActivationParameters
    {
        string SerialNumber { get; }
        string UserID { get; }
        string UserEmail { get; }
        string CompanyID { get; }
        string CompanyName { get; }
        string FirstName { get; }
        string LastName { get; }
    }
}
