/*
 * Wraps a LicProtector license object for the wizard. Init creates and configures it, and SetKey
 * stores the key in a SecureString shared by all instances. Status supplies the license file path.
 * Prepare opens the license file with that key and turns failure codes into localized messages;
 * after it succeeds, the module, activation and removal calls can run before Quit closes the
 * license. CheckLizenzstatus runs its own prepare-and-quit cycle and reports the result as a
 * LizenzStatus. Most methods return an empty string on success and a message otherwise, and
 * callers test that by length.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using LicProtector;
using System.Windows.Forms;
using System.Security;
using FenbeFen.Properties;

namespace FenbeFen
{
    public class Lizenz
    {
        /// <summary>
        /// Created by Init, so every member that calls the license library needs Init to have run
        /// first.
        /// </summary>
        LicProtectorEXE500 licence;
        /// <summary>
        /// Static, so a key set through one instance is used by all of them. SimplePrepare reads
        /// it, so SetKey must come before any prepare call.
        /// </summary>
        static private SecureString secureKey;
        /// <summary>
        /// Supplies the license file path used by Prepare and Lizenzdatei, and receives the error
        /// status Prepare sets, so it must be assigned through Status before those run.
        /// </summary>
        private CheckStatus m_Status;

        /// <summary>
        /// Initialises itself only when a key already exists. UICode is not yet set on a new
        /// instance, so Init takes its default language branch.
        /// </summary>
        public Lizenz()
        {
            if (secureKey != null)
            {
                Init(UICode);
            }
        }

        public void Init(string uiCode)
        {
            UICode = uiCode;
            licence = new LicProtectorEXE500();
            licence.SecurityLevel = 1;

            // Unlisted codes keep this default, which equals the "en" value; "pl" and "pl-pl"
            // share one value.
            int lang = 20000;
            switch (uiCode)
            {
                case "de": lang = 10000; break;
                case "en": lang = 20000; break;
                case "fr": lang = 30000; break;
                case "zh-CHS": lang = 0x10; break;
                case "pl":
                case "pl-pl": lang = 0xe; break;
            }

            licence.SetLanguage(lang.ToString());
        }

        /// <summary>
        /// Copies the key character by character into a fresh SecureString and makes it read-only,
        /// replacing any earlier key.
        /// </summary>
        public void SetKey(string strKey)
        {
            secureKey = new SecureString();
            foreach (char c in strKey)
            {
                secureKey.AppendChar(c);
            }
            secureKey.MakeReadOnly();
        }

        public string UICode { get; set; }

        public string Kunde
        {
            get
            {
                return licence.GetCustomer();
            }
        }

        public string Hersteller
        {
            get 
            {
                return licence.GetManufacturer();
            }
        }

        public int CopyProtectionCode
        {
            get
            {
                return licence.GetCopyProtection();
            }
        }

        public int LizenzdateiID
        {
            get
            {
                return licence.GetLicFileID();
            }
        }

        public int LizenzdateiVersion
        {
            get
            {
                return licence.GetLicFileVersion();
            }
        }

        public string Lizenzdatei
        {
            get
            {
                return m_Status.Lizenzdatei;
            }
        }

        /// <summary>
        /// Maps code 0 to "None" and any other code n to "Code" plus n, so 3 gives "Code3".
        /// </summary>
        public string CopyProtection
        {
            get
            {
                int code = licence.GetCopyProtection();
                switch (code)
                {
                    case 0:
                        return "None";
                    default:
                        return "Code" + code.ToString();
                }
            }
        }

        public DateTime LizenzdateiDatum
        {
            get
            {
                return licence.GetLicFileDate();
            }
        }

        public string Projekt
        {
            get
            {
                return licence.Projectname;
            }
        }

        public string GetInstallationCode(int copyProtection)
        {
            return licence.GetInstCode((LPCopyProtectEXE500)copyProtection);
        }

        /// <summary>
        /// Rebuilds the list on each read. It splits the semicolon-separated module IDs, reads each
        /// module's values, and splits its user entries on the same separator, all between
        /// BeginReadCache and EndCache. A null module list gives an empty result.
        /// </summary>
        public List<ModulInfo> Module
        {
            get
            {
                List<ModulInfo> module = new List<ModulInfo>();
                licence.BeginReadCache();
                string modules = licence.GetModuleList(false, false);
                if (modules != null)
                {
                    foreach (string m in modules.Split(';'))
                    {
                        ModulInfo li = new ModulInfo();
                        li.ID = m;
                        li.Name = licence.GetVal(m, "MON");
                        li.Demo = licence.GetVal(m, "DMO") == "true";
                        li.Typ = licence.GetVal(m, "LTY");
                        li.Total = int.Parse(licence.GetVal(m, "TLI"));
                        li.Remaining = licence.RemainingLicences(m);
                        li.Days = licence.RemainingDays(m);
                        module.Add(li);
                        li.Benutzer = new List<string>();
                        string users = licence.GetEntriesOfModule(m, true, ";");
                        if (users != null)
                        {
                            foreach (string u in users.Split(';'))
                            {
                                li.Benutzer.Add(u);
                            }
                        }
                    }
                }
                licence.EndCache();

                return module;
            }
        }

        public CheckStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Tries a normal prepare first and a forced one only if that fails. CodeOk is set only
        /// when the first attempt succeeds, Ok when either does. On success, Demo stays true unless
        /// validating "D1000" returns 0, Netzwerk is set for copy protection codes 5 and 6, and the
        /// license is quit. On failure the defaults are returned without Quit.
        /// </summary>
        public LizenzStatus CheckLizenzstatus(string lizenzdatei)
        {
            LizenzStatus status = new LizenzStatus();

            LPStatusEXE500 retCode = SimplePrepare(lizenzdatei, false);
            if(retCode != 0)
                retCode = SimplePrepare(lizenzdatei, true);
            else
                status.CodeOk = true;

            if (retCode == 0)
            {
                status.Ok = true;

                int copy = licence.GetCopyProtection();

                LPStatusEXE500 demo = licence.Validate("D1000", "", true);
                status.Demo = true;
                if (demo == 0)
                    status.Demo = false;

                licence.GetInstCode((LPCopyProtectEXE500)copy);
                status.Netzwerk = copy == 5 || copy == 6;

                Quit();
                return status;
            }
            return status;
        }

        /// <summary>
        /// Passes the stored key as a plain string to PrepareForce or Prepare, depending on force;
        /// a result of 0 means success.
        /// </summary>
        private LPStatusEXE500 SimplePrepare(string lizenzdatei, bool force)
        {
            string s = Marshal.PtrToStringUni(Marshal.SecureStringToBSTR(secureKey));
            if (force)
                return licence.PrepareForce(lizenzdatei, Marshal.PtrToStringUni(Marshal.SecureStringToBSTR(secureKey)));
            return licence.Prepare(lizenzdatei, Marshal.PtrToStringUni(Marshal.SecureStringToBSTR(secureKey)));
        }

        public string Prepare()
        {
            return Prepare(false);
        }

        /// <summary>
        /// Sets the open share mode before preparing. On failure it marks Status as faulty and
        /// returns a localized message for known codes or "ERROR" for others.
        /// </summary>
        public string Prepare(bool force)
        {
            licence.SetOpenShareMode(1);

            string ret = "";
            LPStatusEXE500 retCode = SimplePrepare(m_Status.Lizenzdatei, force);
            if (retCode != 0)
            {
                m_Status.Status = CheckStatus.EStatus.LizenzFehlerhaft;
                switch (retCode)
                {
                    case LPStatusEXE500.lpLicFileNotRegistered: return string.Format(Resources.LizenzdateiNichtGefunden, m_Status.Lizenzdatei);
                    case LPStatusEXE500.lpInvalidLicFile: return string.Format(Resources.LizenzdateiUngueltig, m_Status.Lizenzdatei);
                    case LPStatusEXE500.lpUnhandledError: return string.Format(Resources.LizenzdateiUngueltig, m_Status.Lizenzdatei);
                    // The only failure that sets a different status, and its message carries no
                    // file path.
                    case LPStatusEXE500.lpSysdateChanged: m_Status.Status = CheckStatus.EStatus.SystemdatumManipuliert; return Resources.SystemdatumManipuliert;
                    case LPStatusEXE500.lpInvalidVolumeId: return string.Format(Resources.CodeUngueltig, m_Status.Lizenzdatei);
                }
                return "ERROR";
            }
            return ret;
        }

        public string Quit()
        {
            string ret = "";
            if (licence.Quit() != 0)
            {
                return Resources.LizenzQuitFehler;
            }
            return ret;
        }

        /// <summary>
        /// Only lpLicencePassed yields "". An already-used key gets its own message, and every
        /// other code gets the wrong-key message.
        /// </summary>
        public string ApplyActivation(string key)
        {
            LPStatusEXE500 retCode = licence.ApplyActivationKey(key);
            switch (retCode)
            {
                case LPStatusEXE500.lpLicencePassed: return "";
                case LPStatusEXE500.lpKeyAlreadyUsed: return Resources.KeyBenutzt;
                case LPStatusEXE500.lpKeyNotReadable: return Resources.KeyFalsch;
                default: return Resources.KeyFalsch;
            }
        }

        /// <summary>
        /// Opens the license, deactivates the user's entry, then removes the module's deactivated
        /// entries. Every path after a successful Prepare ends in Quit. It returns Prepare's
        /// message, an error naming user and module, or "" on success.
        /// </summary>
        public string Remove(string modul, string user)
        {
            string s = this.Prepare();
            if (s.Length > 0)
            {
                return s;
            }
            if (licence.DeactivateEntry(modul, user) != 0)
            {
                this.Quit();
                return string.Format(Resources.FehlerBenutzerDeaktivieren, user, modul);
            }
            LPStatusEXE500 retCode = licence.RemoveDeactivated(modul);
            this.Quit();
            if (retCode != 0)
            {
                return string.Format(Resources.FehlerBenutzerDeaktivieren, user, modul);
            }
            return s;
        }
    }
}
