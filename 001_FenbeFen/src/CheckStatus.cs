using System;
using System.IO;

namespace FenbeFen
{
    /// <summary>
    /// The licence state of this installation. Its data lie in the program's folder: the licence
    /// file named by the configuration, "liclocation" with the path of a network licence file, and
    /// "anforderung" while a requested licence has not been put in use.
    /// </summary>
    public class CheckStatus
    {
        public enum EStatus
        {
            Ungueltig,
            EinzelLizenzAngefordert,
            NetzLizenzAngefordert,
            EinzelLizenzVorhanden,
            NetzLizenzvorhanden,
            DemoLizenz,
            SystemdatumManipuliert,
            LicLocationNichtVorhanden,
            LicLocationFehlerhaft,
            LizenzFehlerhaft
        }

        private EStatus? m_Status;

        public CheckStatus()
        {
            Lizenzpfad = Path.GetDirectoryName(typeof(CheckStatus).Assembly.Location) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Folder of the licence data, ending with a separator.
        /// </summary>
        public string Lizenzpfad { get; private set; }

        private string LicLocation
        {
            get { return Lizenzpfad + "liclocation"; }
        }

        private string Anforderung
        {
            get { return Lizenzpfad + "anforderung"; }
        }

        /// <summary>
        /// The network licence file that liclocation names, else the local licence file.
        /// </summary>
        public string Lizenzdatei
        {
            get
            {
                if (ExistLicLocation()) return File.ReadAllText(LicLocation).Trim();
                return Lizenzpfad + Program.configreader.NameLizenzdatei;
            }
        }

        /// <summary>
        /// Determined on first use, when the configuration and the licence key are known.
        /// </summary>
        public EStatus Status
        {
            get
            {
                if (m_Status == null) m_Status = Ermitteln();
                return m_Status.Value;
            }
            set { m_Status = value; }
        }

        private EStatus Ermitteln()
        {
            bool netz = ExistLicLocation();
            string datei = Lizenzdatei;
            if (netz && !Path.IsPathRooted(datei))
                return EStatus.LicLocationFehlerhaft;

            LizenzStatus ls = Program.Lizenz.CheckLizenzstatus(datei);
            if (ls.Ok)
            {
                if (ls.Demo) return EStatus.DemoLizenz;
                return ls.Netzwerk ? EStatus.NetzLizenzvorhanden : EStatus.EinzelLizenzVorhanden;
            }
            if (File.Exists(Anforderung)) return netz ? EStatus.NetzLizenzAngefordert : EStatus.EinzelLizenzAngefordert;
            if (netz && !File.Exists(datei)) return EStatus.LicLocationNichtVorhanden;
            return EStatus.Ungueltig;
        }

        /// <summary>
        /// There are no mapped network drives here, so a path is its own universal name.
        /// </summary>
        public static string GetUniversalName(string path, bool isDirectory)
        {
            return Path.GetFullPath(path);
        }

        /// <summary>
        /// Records the network licence file. A requested licence is still to be put there, so its
        /// folder must take files.
        /// </summary>
        public void WriteLicLocation(string licFile, bool angefordert)
        {
            if (angefordert)
            {
                File.WriteAllText(licFile + ".tmp", "");
                File.Delete(licFile + ".tmp");
            }
            File.WriteAllText(LicLocation, licFile);
        }

        public bool ExistLicLocation()
        {
            return File.Exists(LicLocation);
        }

        /// <summary>
        /// The folder of the network licence, "" when none is recorded.
        /// </summary>
        public string ReadNetzwerkDirectory()
        {
            if (!ExistLicLocation()) return "";
            return Path.GetDirectoryName(Lizenzdatei);
        }

        /// <returns>"" or the error</returns>
        public string DeleteLicLocation()
        {
            try
            {
                File.Delete(LicLocation);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The installation stops using its licence: a network location is removed, a local licence
        /// file is moved aside to a .bak file.
        /// </summary>
        /// <returns>"" or the error</returns>
        public string ResetLizenzdatei()
        {
            if (ExistLicLocation()) return DeleteLicLocation();
            try
            {
                string datei = Lizenzdatei;
                if (File.Exists(datei))
                {
                    File.Copy(datei, datei + ".bak", true);
                    File.Delete(datei);
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Copies the file to the current licence file (the network file where one is recorded).
        /// </summary>
        /// <returns>"" or the error</returns>
        public string LizenzdateiVerwenden(string file)
        {
            try
            {
                File.Copy(file, Lizenzdatei, true);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Marks a licence as requested until a licence file is used or the configuration is reset.
        /// </summary>
        public void WriteAnforderung()
        {
            File.WriteAllText(Anforderung, DateTime.Now.ToString());
        }

        public void ClearAnforderung()
        {
            File.Delete(Anforderung);
        }
    }
}
