/*
 * Entry point of the wizard: it sets the UI culture from a language file next to the executable or
 * from the third argument, checks that the executable's .config file exists, and fills the shared
 * static State, Lizenz and configreader. Arguments are read as key, optional configuration file
 * path and optional culture name; without arguments the wizard runs standalone. After FrmMain
 * closes, Main returns retCode, which stays -1 unless other code changes it.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using FenbeFen.Properties;

namespace FenbeFen
{
 internal static class Program
 {
  internal static int retCode = -1;   // Return Code für Hauptprogramm
  internal static CheckStatus State = null;  // enthält den ermittelten Status der Lizenz
  internal static Lizenz Lizenz  = null;    // enthält die ermittelte Lizenz
  internal static ConfigReader configreader = null;  // Konfigurationsdatei lesen
  internal static bool StandAlone = false;  // Lizenzassistent ohne Argumente als stand-alone-Version
  internal static List<string> DebugMeldungen = new List<string>();

  [STAThread()]
  static int Main(string[] args)
  {
   // Sprache aus der sprachdatei ermitteln
   string[] helng = Directory.GetFiles(Application.StartupPath, "*.helng");
   // When several .helng files exist, only the first entry returned is used.
   string sprachdatei = (helng.Length > 0) ? helng[0] : string.Empty;
   DebugMeldungen.Add("Parameter : " + args.Length);
   if (!string.IsNullOrEmpty(sprachdatei))
   {
    string h = Path.GetFileNameWithoutExtension(sprachdatei);
    // The file name without extension is compared ignoring case: EN-US.helng selects "en", and any
    // unknown name falls back to "de".
    if (string.Compare(h, "en-en", true) == 0 || string.Compare(h, "en-us", true) == 0)
     System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
    else if (string.Compare(h, "zh-CHN", true) == 0)
     System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CHS");
    else if (string.Compare(h, "pl-pl", true) == 0 || string.Compare(h, "pl", true) == 0)
     System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pl-pl");
    else System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de");
   }
   
   // wenn angegeben, Sprache aus der Konsole benutzen
   if (args.Length > 2)
   {
    DebugMeldungen.Add("Sprache per CLI : " + args[2]);
    // Overrides the language file; an unknown culture name throws here, before the thread
    // exception handler is registered.
    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(args[2]);
   }

   // setze Ausführungsbedingungen
   Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
   Application.EnableVisualStyles();
   Application.SetCompatibleTextRenderingDefault(false);

   // prüfen, ob es eine Konfigurationsdatei gibt
   FileInfo configfile = new FileInfo(Application.ExecutablePath + ".config");
   if (!configfile.Exists)
   {
    MessageBox.Show(string.Format(Resources.ConfigExistiertNicht, configfile.FullName),
                    Resources.UeberschriftMeldungen, MessageBoxButtons.OK, MessageBoxIcon.Error);
    // Exit code 11 is also returned for a missing configuration path given as the second argument.
    return 11;
   }

   try
   {
    State = new CheckStatus();
    Lizenz = new Lizenz();

    // wurde das Programm von aussen aufgerufen?
    if (args.Length > 0)
    {
     Lizenz.SetKey(args[0]);
     DebugMeldungen.Add("Aufruf mit Argument: " + args[0]);
     if (args.Length > 1)
     {
      if (!File.Exists(args[1])) return 11;
      configreader = new ConfigReader(args[1]);
     }
     else
     {
      configreader = new ConfigReader();
      // Without a configuration path, the values come from the application settings instead.
      configreader.NameLizenzdatei = Settings.Default.NameLizenzdatei;
      configreader.ProgrammBezeichnung = Settings.Default.Programmbezeichnung;
      configreader.ProgrammVersion = Settings.Default.ProgrammVersion;
      configreader.NurEinzelplatz = Settings.Default.NurEinzelplatz;
      configreader.ResetImmerZulassen = Settings.Default.ResetImmerZulassen;
      configreader.AktivierungZulassen = Settings.Default.AktivierungZulassen;
      configreader.Debugmeldungen = Settings.Default.Debugmeldungen;
     }
    }
    else
    {
     // default
     StandAlone = true;
     DebugMeldungen.Add("Aufruf ohne Argumente");
     // Standalone mode stores a fixed key string; PageStart reads StandAlone to disable requesting
     // and using a licence for invalid states.
     Lizenz.SetKey("Invalid");
     configreader = new ConfigReader();
    }
   }
   catch (Exception e)
   {
    // Errors are only shown; the form still starts with whatever statics were assigned before the
    // exception.
    MessageBox.Show(e.Message, Resources.UeberschriftMeldungen);
   }

   Application.Run(new FrmMain());
   DebugMeldungSchreiben();

   return retCode;
  }

  static void DebugMeldungSchreiben()
  {
  }

  static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
  {
   MessageBox.Show(e.Exception.Message, Resources.UeberschriftMeldungen);
   // Each unhandled UI-thread exception is appended to Logging.txt in the user's application data
   // folder, with time, message and stack trace.
   using (StreamWriter sw = new StreamWriter(Path.Combine(Application.UserAppDataPath, "Logging.txt"), true))
   {
    sw.WriteLine();
    sw.WriteLine(DateTime.Now.ToString());
    sw.WriteLine(e.Exception.Message);
    sw.WriteLine(e.Exception.StackTrace);
   }
  }
 }
}
