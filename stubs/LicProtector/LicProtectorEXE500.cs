// Stand-in for the licence engine (the LicProtector EXE500 COM component), which can't be had here.
// It ALWAYS REFUSES: no key, licence file, date or setting makes Prepare, Validate or Apply* pass,
// and it never reports demo mode. It holds only the members that 001 and 005 call.
// Like the engine's interop types (005_Beldaza/src/LicProtector/LicProtector.cs, whose TypeIdentifier
// makes them visible only inside the assembly that compiles them), it is compiled into each of its users.
namespace LicProtector
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    internal interface ILicProtectorEXE500
    {
        int SecurityLevel { get; set; }
        bool CheckSysdateChanged { get; set; }
        bool TamperDetection { get; set; }
        bool CheckLicChanged { get; set; }
        bool LicenceTampered { get; }
        bool SysdateChanged { get; }
        LPStatusEXE500 SetLanguage(string language);
        LPStatusEXE500 SetOpenShareMode(int mode);
        LPStatusEXE500 Prepare(string licenceFile, string readKey);
        LPStatusEXE500 PrepareAdvanced(string licenceFile, string readKey);
        LPStatusEXE500 ValidateEx(string module, string user, bool countUsage, ref string initCode);
        LPStatusEXE500 Quit();
        LPStatusEXE500 StopConcurrentUsage(string module, string user, bool all);
        LPStatusEXE500 ShowLicViewer();
        bool IsKeyValid(string key);
        int GetKeyCopyProtectionType(string key);
        int GetKeyType(string key);
        int GetKeyActivation(string key);
        string GetKeyInstcode(string key);
        LPStatusEXE500 ApplyActivationKey(string key);
        LPStatusEXE500 ApplyInvisibleKey(string key);
        string GetInstCode(LPCopyProtectEXE500 copyProtection);
        string GetMailActivatorBlock(string serial, string project, string userId, string userEmail, string moduleId,
                                     string companyId, string companyName, string firstName, string lastName,
                                     string s10, string s11, string s12, string s13, string s14, string s15,
                                     string s16, string s17, string s18, string s19, string s20, string s21,
                                     string s22, bool b1, bool b2, bool b3, bool b4, string s23, string s24, bool b5);
        string GetCustomer();
        LPStatusEXE500 SetVal(string module, string token, string value);
        string GetVal(string module, string token);
        LPStatusEXE500 SetRegisterHelp(string s1, string s2, string s3, string s4, string s5, string s6, string s7);
        LPStatusEXE500 SetRegisterSettings(string logo, bool b1, bool b2, string manufacturer, string product,
                                           bool online, bool email, string address, string subject, bool b3,
                                           string s1, bool b4, string s2, string additionalText,
                                           int defaultActivation, string webShop, string webHelp, string s3,
                                           int i1, int i2, string s4, bool b5);
        string ModuleName(string module);
        int NoOfDays(string module);
        DateTime ExpiredOn(string module);
        string GetErrorMessage(LPStatusEXE500 status);
    }

    internal class LicProtectorEXE500 : ILicProtectorEXE500
    {
        public int SecurityLevel { get; set; }
        public bool CheckSysdateChanged { get; set; }
        public bool TamperDetection { get; set; }
        public bool CheckLicChanged { get; set; }
        public bool LicenceTampered { get { return false; } }
        public bool SysdateChanged { get { return false; } }
        public string Projectname { get { return string.Empty; } }

        public LPStatusEXE500 SetLanguage(string language) { return LPStatusEXE500.lpLicencePassed; }
        public LPStatusEXE500 SetOpenShareMode(int mode) { return LPStatusEXE500.lpLicencePassed; }

        public LPStatusEXE500 Prepare(string licenceFile, string readKey) { return Refuse(licenceFile); }
        public LPStatusEXE500 PrepareForce(string licenceFile, string readKey) { return Refuse(licenceFile); }
        public LPStatusEXE500 PrepareAdvanced(string licenceFile, string readKey) { return Refuse(licenceFile); }

        private static LPStatusEXE500 Refuse(string licenceFile)
        {
            return string.IsNullOrEmpty(licenceFile) || !File.Exists(licenceFile)
                       ? LPStatusEXE500.lpLicFileNotRegistered
                       : LPStatusEXE500.lpInvalidLicFile;
        }

        public LPStatusEXE500 Validate(string module, string user, bool countUsage) { return LPStatusEXE500.lpInvalidLicence; }
        public LPStatusEXE500 ValidateEx(string module, string user, bool countUsage, ref string initCode) { return LPStatusEXE500.lpInvalidLicence; }
        public LPStatusEXE500 Quit() { return LPStatusEXE500.lpLicencePassed; }
        public LPStatusEXE500 StopConcurrentUsage(string module, string user, bool all) { return LPStatusEXE500.lpLicencePassed; }
        public LPStatusEXE500 ShowLicViewer() { return LPStatusEXE500.lpInvalidLicence; }

        public bool IsKeyValid(string key) { return false; }
        public int GetKeyCopyProtectionType(string key) { return -1; }
        public int GetKeyType(string key) { return -1; }
        public int GetKeyActivation(string key) { return 0; }
        public string GetKeyInstcode(string key) { return string.Empty; }
        public LPStatusEXE500 ApplyActivationKey(string key) { return LPStatusEXE500.lpKeyNotReadable; }
        public LPStatusEXE500 ApplyInvisibleKey(string key) { return LPStatusEXE500.lpKeyNotReadable; }

        /// <summary>The installation code identifies this machine for the given kind of copy protection.</summary>
        public string GetInstCode(LPCopyProtectEXE500 copyProtection)
        {
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + (int) copyProtection));
                var code = new StringBuilder();
                for (int i = 0; i < 10; i++)
                {
                    if (i > 0 && i % 2 == 0) code.Append('-');
                    code.Append(hash[i].ToString("X2"));
                }
                return code.ToString();
            }
        }

        public string GetMailActivatorBlock(string serial, string project, string userId, string userEmail, string moduleId,
                                            string companyId, string companyName, string firstName, string lastName,
                                            string s10, string s11, string s12, string s13, string s14, string s15,
                                            string s16, string s17, string s18, string s19, string s20, string s21,
                                            string s22, bool b1, bool b2, bool b3, bool b4, string s23, string s24, bool b5)
        {
            return string.Empty;
        }

        public string GetCustomer() { return string.Empty; }
        public string GetManufacturer() { return string.Empty; }
        public int GetCopyProtection() { return 0; }
        public int GetLicFileID() { return 0; }
        public int GetLicFileVersion() { return 0; }
        public DateTime GetLicFileDate() { return DateTime.MinValue; }
        public void BeginReadCache() { }
        public void EndCache() { }
        /// <summary>No licence is open, so there are no modules.</summary>
        public string GetModuleList(bool onlyValid, bool withDemo) { return null; }
        public int RemainingLicences(string module) { return 0; }
        public int RemainingDays(string module) { return -1; }
        public string GetEntriesOfModule(string module, bool activeOnly, string separator) { return null; }
        public LPStatusEXE500 DeactivateEntry(string module, string user) { return LPStatusEXE500.lpInvalidLicence; }
        public LPStatusEXE500 RemoveDeactivated(string module) { return LPStatusEXE500.lpInvalidLicence; }
        public LPStatusEXE500 SetVal(string module, string token, string value) { return LPStatusEXE500.lpInvalidLicence; }
        public string GetVal(string module, string token) { return string.Empty; }
        public LPStatusEXE500 SetRegisterHelp(string s1, string s2, string s3, string s4, string s5, string s6, string s7) { return LPStatusEXE500.lpLicencePassed; }

        public LPStatusEXE500 SetRegisterSettings(string logo, bool b1, bool b2, string manufacturer, string product,
                                                  bool online, bool email, string address, string subject, bool b3,
                                                  string s1, bool b4, string s2, string additionalText,
                                                  int defaultActivation, string webShop, string webHelp, string s3,
                                                  int i1, int i2, string s4, bool b5)
        {
            return LPStatusEXE500.lpLicencePassed;
        }

        public string ModuleName(string module) { return string.Empty; }
        public int NoOfDays(string module) { return 0; }
        public DateTime ExpiredOn(string module) { return DateTime.MinValue; }

        public string GetErrorMessage(LPStatusEXE500 status)
        {
            return string.Format("Licence refused by the licence engine ({0}, code {1}).", status, (int) status);
        }
    }
}
