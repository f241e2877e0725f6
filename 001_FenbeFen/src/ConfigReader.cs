/*
 * Gathers the wizard's settings into one object. The parameterless constructor copies the
 * application settings. The path constructor runs that first, then lets each setting element of an
 * XML file override one value, matched by its name attribute. The file is searched at any depth
 * for setting elements, so where they sit in the document does not matter.
 */
using System.Xml;
using FenbeFen.Properties;

namespace FenbeFen
{
    /// <summary>
    /// The wizard's configuration: the application settings, or a configuration file that a calling
    /// program names. That file has the shape of FenbeFen.exe.config; settings it lacks keep the
    /// application settings' values.
    /// </summary>
    internal class ConfigReader
    {
        public string NameLizenzdatei { get; set; }
        public string ProgrammBezeichnung { get; set; }
        public string ProgrammVersion { get; set; }
        public bool NurEinzelplatz { get; set; }
        public bool ResetImmerZulassen { get; set; }
        public bool AktivierungZulassen { get; set; }
        public bool Debugmeldungen { get; set; }

        public ConfigReader()
        {
            NameLizenzdatei = Settings.Default.NameLizenzdatei;
            ProgrammBezeichnung = Settings.Default.Programmbezeichnung;
            ProgrammVersion = Settings.Default.ProgrammVersion;
            NurEinzelplatz = Settings.Default.NurEinzelplatz;
            ResetImmerZulassen = Settings.Default.ResetImmerZulassen;
            AktivierungZulassen = Settings.Default.AktivierungZulassen;
            Debugmeldungen = Settings.Default.Debugmeldungen;
        }

        /// <summary>
        /// Calling this() first means a setting the file lacks keeps its application-settings
        /// value. If the file is missing or not well-formed, Load throws and no object is built.
        /// </summary>
        public ConfigReader(string path) : this()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement setting in doc.SelectNodes("//setting"))
            {
                string wert = setting.InnerText.Trim();
                // Unknown names fall through without effect. When a name occurs twice, the later
                // element wins. bool.Parse accepts True or False in any letter case and throws a
                // FormatException on anything else, such as 1 or an empty value.
                switch (setting.GetAttribute("name"))
                {
                    case "NameLizenzdatei": NameLizenzdatei = wert; break;
                    // The key is Programmbezeichnung with a lower-case b, unlike the property
                    // name.
                    case "Programmbezeichnung": ProgrammBezeichnung = wert; break;
                    case "ProgrammVersion": ProgrammVersion = wert; break;
                    case "NurEinzelplatz": NurEinzelplatz = bool.Parse(wert); break;
                    case "ResetImmerZulassen": ResetImmerZulassen = bool.Parse(wert); break;
                    case "AktivierungZulassen": AktivierungZulassen = bool.Parse(wert); break;
                    case "Debugmeldungen": Debugmeldungen = bool.Parse(wert); break;
                }
            }
        }
    }
}
