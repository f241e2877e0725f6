/*
 * Downloads Radolan files for a range of hourly timestamps from two FTP locations, unpacks them
 * into year and day folders, then converts each hour with rToEsri or, in the point and catchment
 * modes, feeds it to a CSV converter. Construction reads the settings, picks the mode, loads the
 * mapping and probes the servers, and several failures end the process. Start runs the range once
 * on a background task or arms a timer that handles one hour per tick. In every path helper, the
 * year and m_radolanFilesCorrectlyDeployed decide whether an hour comes from a monthly archive or
 * an hourly file. Workers report through the shared m_progress, whose handlers update the
 * controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Text;
using System.IO.Compression;
using System.Net;

using Beldaza.Core.Framework;
using Beldaza.Core.Properties;
using Beldaza.Core.Utils;
using Beldaza.Core.Web;
using Beldaza.Core.Help;
using MelvoMex.Utils;


namespace RadolanDownloadService
{
    public partial class FrmRadolanDownloader : Form
    {
        /// <summary>
        /// Normal converts each hour into the output grid. RadolanPointSensor and RadolanCatchment
        /// are chosen by the first command-line argument "-p" or "-c". They replace that last step
        /// with CSV series built by m_csvConverterPoint or m_csvConverterShape and relabel the
        /// last-step controls.
        /// </summary>
        public enum ToolMode { Normal, RadolanPointSensor, RadolanCatchment }
        /// <summary>
        /// Assigned only in the argument constructor, before InitializeRadolanMapping runs, because
        /// that method branches on it to set labels, converters and the date range; the
        /// parameterless constructor leaves it Normal.
        /// </summary>
        readonly ToolMode m_toolMode = ToolMode.Normal;

        /// <summary>
        /// Source of the settings file path and of the grid, point-sensor and catchment mapping
        /// paths; it is created and initialized inside InitializeRadolanMapping.
        /// </summary>
        BeldazaApplicationDataRepository m_ApplicationDataRepository;
        /// <summary>
        /// Built only after the directories and the mapping file have been checked. Its mapping is
        /// read once at startup with ReadMapping, and StartRadolanDownload then calls SaveEsriGrid
        /// on it for every readable hour.
        /// </summary>
        RadolanToEsriGridConverter rToEsri;

        /// <summary>
        /// Shared between the UI thread and the worker tasks and passed by ref into the downloader,
        /// the unzip helpers and the converter. Its change handlers are attached once in
        /// AddProgressChangedEvents, so replacing this object would leave the controls without
        /// updates.
        /// </summary>
        Progress m_progress = new Progress();

        /// <summary>
        /// Root folders of the unpacked raw files and of the converted output;
        /// CreateFolderStructure splits each of them into yyyy and yyyy_MM_dd subfolders.
        /// </summary>
        string m_dirEsriGridFiles;
        string m_dirRadolanGridFiles;
        string m_pathRadolanToEsriMapping;
        /// <summary>
        /// Base FTP addresses: m_urlHistoric is used for monthly archives and m_urlRecent for
        /// hourly files. The URL helpers strip a trailing slash before appending to them.
        /// </summary>
        string m_urlRecent;
        string m_urlHistoric;
        /// <summary>
        /// Next hour the service timer fetches. Start sets it to the start picker value, and each
        /// tick that finds the hour available moves it forward by one hour.
        /// </summary>
        DateTime m_dtService;
        /// <summary>
        /// Kept so rdbDownloadOnce_CheckedChanged can restore the pickers to the configured range
        /// when switching back from service mode.
        /// </summary>
        DateTime m_dtRasterPeriodEnd;   //der letzte verfügbare Download
        DateTime m_dtRasterPeriodStart; //der erste verfügbare Download

        /// <summary>
        /// Stays null when InitializeProxy catches an error, and is handed to every availability
        /// check and download.
        /// </summary>
        WebProxy m_webProxy;

        /// <summary>
        /// Raised by the completion handlers in AddProgressChangedEvents and set back to zero by
        /// Start; each handler also writes its count back into m_progress.
        /// </summary>
        int m_downloadedFiles;
        int m_unzippedFiles;
        int m_toEsriGridConvertedFiles;

        /// <summary>
        /// Number of steps the startup loader shows; the constructors and the initializers call
        /// changeMessage with step numbers up to this value.
        /// </summary>
        const int m_CustomLoaderTotalStepCount = 5;

        /// <summary>
        /// Used by every progress handler to set label text and bar values on this form, because
        /// those handlers can be raised from worker threads.
        /// </summary>
        readonly ControlUpdater m_updater = new ControlUpdater();
        /// <summary>
        /// As a field initializer this runs before either constructor body, so the loader already
        /// exists when the constructor shows it and when the initializers report their steps.
        /// </summary>
        FrmCustomLoader m_CustomLoader = new FrmCustomLoader("Initialisiere Radolan Prozessor", "Starte Testdownloads...", true, m_CustomLoaderTotalStepCount);

        /// <summary>
        /// Cancelled by btnPause_Click.
        /// </summary>
        readonly CancellationTokenSource m_cancelTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Set when construction fails. FrmRadolanDownloader_Load checks it and exits, because the
        /// constructor itself cannot stop the form from being shown.
        /// </summary>
        bool m_exitRadolanDownloaderBecauseError = false;
        /// <summary>
        /// Copied from m_internetConnectionEstablished in Start and false until then. When false,
        /// previous-year hours are treated as hourly files from the recent server instead of parts
        /// of a monthly archive; years two or more back always use archives.
        /// </summary>
        bool m_radolanFilesCorrectlyDeployed = false;
        bool m_internetConnectionEstablished = false;

        /// <summary>
        /// Maps an hour to the first reason recorded for it: 1 file missing at conversion, 2
        /// corrupted header or failed save, 3 missing locally but present on the server, 4 download
        /// failed. Start clears it and FrmResultReport shows it.
        /// </summary>
        readonly Dictionary<DateTime, int> m_missingDates = new Dictionary<DateTime, int>();

        /// <summary>
        /// Only the converter matching m_toolMode is created and the other stays null; every use of
        /// either one is guarded by the same mode check.
        /// </summary>
        RadolanToCsvPoint m_csvConverterPoint;  //des neuen regnie datei ansatzes
        RadolanToCsvShape m_csvConverterShape;  //des neuen regnie datei ansatzes

        /// <summary>
        /// Elapsed run time split into units and advanced once per second by
        /// Timer_ElapsedTime_Tick. Start does not reset them, so the display keeps counting on from
        /// an earlier run.
        /// </summary>
        int t_seconds = 0;
        int t_minutes = 0;
        int t_hours = 0;
        int t_days = 0;

        /// <summary>
        /// Records why an hour produced no output. Code 1 becomes 3 when the server still reports
        /// the file, which costs one availability request per such hour. For archive years that
        /// request goes to the monthly archive URL, not to the hourly file.
        /// </summary>
        void LogMissingDate(DateTime dateTimeToLog, int code)
        {
            int _code = code;

            if (_code == 1 && Download.IsFileAvailable(getRadolanString_1_URL(dateTimeToLog, m_radolanFilesCorrectlyDeployed), m_webProxy))
                _code = 3;

            // The first code for an hour wins: an hour logged with 4 after a failed download and
            // later with 1 during conversion keeps 4.
            if (!m_missingDates.ContainsKey(dateTimeToLog))
                m_missingDates.Add(dateTimeToLog, _code);
        }

        /// <summary>
        /// Opens the report for the range currently in the pickers, together with the collected
        /// codes. The button is disabled when Start begins and is enabled again only by
        /// EnableStartControls.
        /// </summary>
        private void btnShowResultReport_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime downloaderTimespanStart = this.dtStart.Value;
                DateTime downloaderTimespanEnd = this.dtEnd.Value;

                // ShowDialog blocks until the report is closed. Errors are logged and shown
                // instead of reaching the message loop.
                FrmResultReport _res = new FrmResultReport(downloaderTimespanStart, downloaderTimespanEnd, m_missingDates);
                _res.ShowDialog();
            }
            catch (Exception ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }

        }


        #region INITIALIZATION
        /// <summary>
        /// No loader window is shown and no arguments are read, so m_toolMode stays Normal.
        /// Settings, mapping and proxy are still loaded, and any of them may exit the process.
        /// </summary>
        public FrmRadolanDownloader()
        {
            m_CustomLoader.changeMessage("Lade Steuerelemente", 1);

            InitializeComponent();
            InitializeRadolanMapping();
            InitializeProxy();
        }

        /// <summary>
        /// Shows the loader, chooses the mode, builds the controls, loads settings and mapping,
        /// sets up the proxy and applies the optional debug interval. Any exception is logged and
        /// flagged so that Load ends the process.
        /// </summary>
        public FrmRadolanDownloader(string[] args)
        {
            try
            {
                m_CustomLoader.Show();

                m_CustomLoader.changeMessage("Lade Steuerelemente", 2);

                // Only the first argument chooses the mode, and it is compared case-insensitively,
                // so "-P" also selects point mode. Anything else, including a missing argument,
                // leaves Normal.
                if (args != null && args.Length > 0 && !String.IsNullOrWhiteSpace(args[0]))
                {
                    if (args[0].ToLower() == "-p")
                        m_toolMode = ToolMode.RadolanPointSensor;
                    else if (args[0].ToLower() == "-c")
                        m_toolMode = ToolMode.RadolanCatchment;
                    else
                        m_toolMode = ToolMode.Normal;
                }

                // Order matters here. The controls must exist before InitializeRadolanMapping
                // writes labels and picker values, and the URLs it reads must be set before
                // InitializeProxy probes them in CheckFtpUrls.
                InitializeComponent();
                InitializeRadolanMapping();
                InitializeProxy();

                // Only when EvdaniaHelper.BeldazaIntern() is true, an argument such as
                // "--DEBUG_RADOLAN_SERVICE_INTERVAL=5000" sets the service timer to that many
                // milliseconds. The text between the first and any second '=' is parsed, and a
                // non-number leaves the designer's 60000 ms.
                if (EvdaniaHelper.BeldazaIntern())
                {
                    foreach (string arg in args)
                    {
                        if (!String.IsNullOrWhiteSpace(arg) && arg.Contains("--DEBUG_RADOLAN_SERVICE_INTERVAL="))
                        {
                            try
                            {
                                int newServiceValue;
                                // A Windows Forms Timer throws for an interval below 1, so a value
                                // such as 0 or -5 ends in the empty catch and the old interval
                                // stays.
                                if (int.TryParse(arg.Split('=')[1], out newServiceValue))
                                    timer_DownloadService.Interval = newServiceValue;
                            }
                            catch { }
                        }
                    }
                }


                // Called on both the success and the failure path, so the loader is ended either
                // way.
                m_CustomLoader.Done();
            }
            catch (Exception ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                Console.WriteLine(ex.ToString());
                m_exitRadolanDownloaderBecauseError = true;
                m_CustomLoader.Done();
            }
        }

        /// <summary>
        /// Reads directories, period and URLs from the XML settings, adapts labels and converters
        /// to m_toolMode, clamps and stores the period, checks the folders, then loads the grid
        /// mapping. A missing mapping file, directory or setting ends the process via
        /// Environment.Exit, so the later lines only run with a complete configuration.
        /// </summary>
        private void InitializeRadolanMapping()
        {
            m_CustomLoader.changeMessage("Lade Zuordnungsdatei", 3);

            // A separate Progress for the mapping load keeps its updates away from m_progress and
            // from the handlers registered on the next line.
            Progress progressOfLoading = new Progress();
            // Each constructor calls this method once, so every handler is attached to m_progress
            // exactly once for the form's lifetime.
            AddProgressChangedEvents();

            // Create Instance of Beldaza Application Settings Provider
            m_ApplicationDataRepository = new BeldazaApplicationDataRepository();
            m_ApplicationDataRepository.Initialize();

            m_pathRadolanToEsriMapping = m_ApplicationDataRepository.GetRasterMappingPath();

            // Checked before the settings are read. Environment.Exit ends the process at once, so
            // the return after it is never reached.
            if (String.IsNullOrWhiteSpace(m_pathRadolanToEsriMapping) || !File.Exists(m_pathRadolanToEsriMapping))
            {
                MessageBox.Show(new Form{ TopMost = true, TopLevel = true }, Resources.RADOLAN_MAPPING_FILE_NOT_EXISTS, Resources.RADOLAN_MAPPING_FILE_NOT_EXISTS);
                m_exitRadolanDownloaderBecauseError = true;
                System.Environment.Exit(0);
                return;
            }

            // Read Settings from BELDAZA-Settings-File
            #region READ Settings from BELDAZA-Settings.xml

            XmlDocument xmlSettings = new XmlDocument();
            // The settings document uses a namespace, so the XPath queries match only with a
            // registered prefix; every query below uses "beldaza:".
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlSettings.NameTable);
            nsmgr.AddNamespace("beldaza", BeldazaApplicationDescription.NAMESPACE);
            // Load throws if the settings file is missing or not well-formed XML. In the argument
            // constructor this is caught and flagged for exit.
            xmlSettings.Load(m_ApplicationDataRepository.GetSettingsFilePath());

            // If the root element does not match, rootNode is null, and the first access inside
            // the try raises NullReferenceException, which ends in SettingsNotFullyConfigured.
            XmlNode rootNode = xmlSettings.SelectSingleNode("/beldaza:Beldaza", nsmgr);

            string xmlStart = ""; 
            string xmlEnd = ""; 

            try
            {
                // TrimEnd plus the separator guarantees exactly one trailing separator, because later paths
                // are built by plain string concatenation. An empty setting therefore becomes
                // a lone separator, which the check below treats as unset.
                m_dirEsriGridFiles = rootNode.SelectSingleNode("beldaza:Radolan/beldaza:RasterPath", nsmgr).InnerText.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (String.IsNullOrWhiteSpace(m_dirEsriGridFiles) || m_dirEsriGridFiles == Path.DirectorySeparatorChar.ToString())
                {
                    this.SettingsNotFullyConfigured();
                }
                m_dirRadolanGridFiles = rootNode.SelectSingleNode("beldaza:Radolan/beldaza:RawDataPath", nsmgr).InnerText.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (String.IsNullOrWhiteSpace(m_dirRadolanGridFiles) || m_dirRadolanGridFiles == Path.DirectorySeparatorChar.ToString())
                {
                    this.SettingsNotFullyConfigured();
                }

                // A missing node leaves these strings empty, but the NullReferenceException then
                // exits through SettingsNotFullyConfigured before the Parse calls below can see
                // them.
                xmlStart = rootNode.SelectSingleNode("beldaza:Historic/beldaza:RasterPeriodStart", nsmgr).InnerText;
                xmlEnd = rootNode.SelectSingleNode("beldaza:Historic/beldaza:RasterPeriodEnd", nsmgr).InnerText;

                m_urlRecent = rootNode.SelectSingleNode("beldaza:Radolan/beldaza:UrlRecent", nsmgr).InnerText;
                m_urlHistoric = rootNode.SelectSingleNode("beldaza:Radolan/beldaza:UrlHistoric", nsmgr).InnerText;
            }
            catch (NullReferenceException)
            {
                this.SettingsNotFullyConfigured();
            }

            // The invariant culture makes the expected format independent of the machine's locale.
            // An unparsable value throws FormatException, which the argument constructor catches
            // and flags for exit.
            DateTime from = DateTime.Parse(xmlStart, CultureInfo.InvariantCulture);
            DateTime to = DateTime.Parse(xmlEnd, CultureInfo.InvariantCulture);

            #endregion

            // In point mode the converter reads the point-sensor mapping and supplies the period
            // itself, replacing the one from the settings. The option to keep sensor data when
            // rain is missing is shown and preset only when BeldazaIntern() is true.
            if (m_toolMode == ToolMode.RadolanPointSensor)
            {
                if (EvdaniaHelper.BeldazaIntern())
                {
                    chbOutputSensorDataEvenIfRainIsMissing.Visible = true;
                    chbOutputSensorDataEvenIfRainIsMissing.Checked = true;
                }

                // The last-step labels and the conversion-only option are renamed because this
                // mode builds rain series instead of grids.
                lblLastStep_Header.Text = "Regenreihen Erzeugung";
                lblConvertedToLastStep_Header.Text = "Erzeugte Regenreihen:";
                
                optDownloadRadolanData_NO_OnlyGridConversion.Text = "Nur Konvertierung in Regenreihen-CSV";

                // Opens a save dialog while the form is still being constructed. Cancelling keeps
                // a default file on the desktop.
                string filepath = getCSV_savePath(ToolMode.RadolanPointSensor);

                m_csvConverterPoint = new RadolanToCsvPoint(m_ApplicationDataRepository.GetPointSensorsMappingPath(), filepath, chbOutputSensorDataEvenIfRainIsMissing.Checked);
                // Sets the total on the local mapping-load progress, not on m_progress.
                progressOfLoading.ExecutingLastStepTotalCount = m_csvConverterPoint.SensorCount;

                from = m_csvConverterPoint.Start;
                to = m_csvConverterPoint.End;
            }
            else if (m_toolMode == ToolMode.RadolanCatchment)
            {
                // Catchment mode mirrors point mode, using the catchment mapping and without the
                // error option.
                lblLastStep_Header.Text = "Regenreihen Erzeugung";
                lblConvertedToLastStep_Header.Text = "Erzeugte Regenreihen:";

                optDownloadRadolanData_NO_OnlyGridConversion.Text = "Nur Konvertierung in Regenreihen-CSV";

                string filepath = getCSV_savePath(ToolMode.RadolanCatchment);

                m_csvConverterShape = new RadolanToCsvShape(m_ApplicationDataRepository.GetCatchmentMappingPath(), filepath);

                from = m_csvConverterShape.Start;
                to = m_csvConverterShape.End;
            }
            else
            {
                // Every file is stamped at minute 50 of its hour, so both ends move there: 13:05
                // and 13:59 both become 13:50 of the same hour.
                from = new DateTime(from.Year, from.Month, from.Day, from.Hour, 50, 0);
                to = new DateTime(to.Year, to.Month, to.Day, to.Hour, 50, 0);
            }

            // Caps the end at the newest expected file and keeps start no later than end; only
            // then do the pickers and the stored period get their final values.
            ValidateConfigDate(ref from, ref to);

            this.dtEnd.Value = to;
            this.dtStart.Value = from;

            this.m_dtRasterPeriodEnd = to;
            this.m_dtRasterPeriodStart = from;

            // Both fields always end in a separator, so Directory.Exists decides this check.
            if (String.IsNullOrWhiteSpace(m_dirRadolanGridFiles) || 
                String.IsNullOrWhiteSpace(m_dirEsriGridFiles) || 
                !Directory.Exists(m_dirRadolanGridFiles) || 
                !Directory.Exists(m_dirEsriGridFiles))
            {
                MessageBox.Show(new Form { TopMost = true, TopLevel = true }, Resources.RADOLAN_PATH_NOT_EXISTS);
                m_exitRadolanDownloaderBecauseError = true;
                System.Environment.Exit(0);
                return;
            }

            if (String.IsNullOrWhiteSpace(m_pathRadolanToEsriMapping) || !File.Exists(m_pathRadolanToEsriMapping))
            {
                MessageBox.Show(new Form { TopMost = true, TopLevel = true }, Resources.RADOLAN_MAPPING_FILE_NOT_EXISTS);
                m_exitRadolanDownloaderBecauseError = true;
                System.Environment.Exit(0);
                return;
            }

            // Needs the output directory and the mapping path checked above. ReadMapping below
            // fills it before any conversion.
            rToEsri = new RadolanToEsriGridConverter(m_dirEsriGridFiles, m_pathRadolanToEsriMapping);
            FrmLoadingRadolanMapping frmLoadRadolanMapping = new FrmLoadingRadolanMapping();

            // Runs on every change of progressOfLoading; after the repaint, REFRESH_PROGRESS shows
            // the new state of the load.
            Progress.ProgressChanged event_loadMapping = delegate
                {
                    //BELDAZA 2014-10-30 EXP: da das laden sehr lange dauert, muss hier die Möglichkeit bestehen, 
                    //                     form neu zu zeichnen falls überlagert wird, sonst sieht man nicht was passiert.
                    frmLoadRadolanMapping.Refresh();
                    frmLoadRadolanMapping.REFRESH_PROGRESS(progressOfLoading);
                };

            // The handler is detached inside the using block, before the dialog is disposed, so no
            // later change of progressOfLoading reaches a disposed form.
            using (frmLoadRadolanMapping)
            {
                frmLoadRadolanMapping.Show(this);
                progressOfLoading.OnProgressChanged += event_loadMapping;
                // Blocks the constructor until the whole mapping has been read.
                rToEsri.ReadMapping(ref progressOfLoading);
                progressOfLoading.OnProgressChanged -= event_loadMapping;
            }
        }

        /// <summary>
        /// Any exception leaves m_webProxy null, which later downloads then receive, and shows a
        /// notice that work continues without a proxy. The FTP probe runs afterwards in every case.
        /// </summary>
        private void InitializeProxy()
        {
            m_CustomLoader.changeMessage("Lade Proxy", 4);
            
            try
            {
                EvdaniaWebProxy proxyClass = new EvdaniaWebProxy();
                m_webProxy = proxyClass.getProxy();    
            }
            catch (InitializeProxyException ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                MessageBox.Show(new Form { TopMost = true, TopLevel = true }, "Der Proxy konnte nicht initialisiert werden.\nRadolan Converter wird ohne Proxy arbeiten.", "Proxy-Fehler");
            }
            catch (GetProxyException ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                MessageBox.Show(new Form { TopMost = true, TopLevel = true }, "Der Proxy konnte nicht gesetzt werden.\nRadolan Converter wird ohne Proxy arbeiten.", "Proxy-Fehler");
            }
            catch(NullReferenceException ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                MessageBox.Show(new Form { TopMost = true, TopLevel = true }, "Der Proxy konnte nicht initialisiert werden.\nRadolan Converter wird ohne Proxy arbeiten.", "Proxy-Fehler");
            }
            catch (Exception ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                MessageBox.Show(new Form { TopMost = true, TopLevel = true }, "Der Proxy konnte nicht initialisiert werden.\nRadolan Converter wird ohne Proxy arbeiten.", "Proxy-Fehler");
            }

            m_CustomLoader.changeMessage("Prüfe Verfügbarkeit der Daten auf dem FTP Server", 5);
            CheckFtpUrls();
        }

        /// <summary>
        /// Probes both base URLs with a trailing "/". If either fails, the message lists only the
        /// failing ones. Answering No exits the process; Yes continues with the same m_webProxy.
        /// </summary>
        void CheckFtpUrls()
        {
            bool historicIsWorking = Download.IsFileAvailable(m_urlHistoric + "/", m_webProxy);
            bool recentIsWorking = Download.IsFileAvailable(m_urlRecent + "/", m_webProxy);

            if (historicIsWorking && recentIsWorking)
                return;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Bitte überprüfen Sie...");
            sb.AppendLine(" * die URL(s) in Ihren Radolan Einstellungen");
            sb.AppendLine(" * Ihre Proxy Konfiguration im BELDAZA-Einstellungsdialog");
            sb.AppendLine();
            sb.AppendLine("Über folgende FTP Links waren die Downloads nicht möglich:");
            sb.AppendLine();

            if (!historicIsWorking)
            {
                sb.AppendLine("Historisch:");
                sb.AppendLine(m_urlHistoric);
                sb.AppendLine();
            }
            if (!recentIsWorking)
            {
                sb.AppendLine("Aktuell:");
                sb.AppendLine(m_urlRecent);
                sb.AppendLine();
            }

            sb.AppendLine();
            sb.AppendLine("Die Downloadfunktion wird wahrscheinlich");
            sb.AppendLine("nur eingeschränkt oder gar nicht funktionieren.");
            sb.AppendLine();
            sb.AppendLine("Möchten Sie den Radolan Downloader trotzdem starten?");

            if (MessageBox.Show(new Form { TopMost = true, TopLevel = true }, sb.ToString(), "Testdownload fehlgeschlagen", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                Environment.Exit(0);
        }

        /// <summary>
        /// Lists the required settings and ends the process, so none of the caller's following
        /// lines run.
        /// </summary>
        void SettingsNotFullyConfigured()
        {
            MessageBox.Show("" +
                "Bitte achten Sie darauf, dass folgende RADOLAN Einstellungen gesetzt sind,\n\n" +
                " * Startzeitpunkt des historischen Ereignismodus\n" +
                " * Endzeitpunkt des historischen Ereignismodus\n" +
                " * Raster - Pfad Rohdaten\n" +
                " * Raster - Pfad BELDAZA Raster-Format\n" +
                "\n" +
                "bevor Sie den Radolan Downloader starten."
                ,"Bitte Einstellungen setzen");
            Environment.Exit(0);
        }

        /// <summary>
        /// Returns the CSV target for a mode. The default is the desktop plus "RadolanPoint.csv" or
        /// "RadolanShape.csv". A confirmed dialog replaces it, and a cancelled one keeps it after a
        /// notice. For Normal, the name and filter part stay empty, so the default is the desktop
        /// folder itself.
        /// </summary>
        String getCSV_savePath(ToolMode toolMode)
        {
            string defaultFilename = "";
            string fileFilter = "";

            switch (toolMode)
            {
                case ToolMode.RadolanPointSensor:
                    defaultFilename = "RadolanPoint.csv";
                    fileFilter = "Radolan-Point";
                    break;
                case ToolMode.RadolanCatchment:
                    defaultFilename = "RadolanShape.csv";
                    fileFilter = "Radolan-Shape";
                    break;
                default:
                    break;
            }

            string savePath = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop), defaultFilename);

            // The filter gives two entries, for example "CSV Datei [Radolan-Point]" matching *.csv
            // and "Alle Dateien" matching everything.
            SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV Datei [" + fileFilter + "]|*.csv|Alle Dateien|*.*" };

            if (dialog.ShowDialog() == DialogResult.OK)
                savePath = dialog.FileName;
            else
                MessageBox.Show(new Form { TopMost = true, TopLevel = true }, "Sie haben keinen gültigen Pfad ausgewählt.\nAuf dem Desktop wird die Datei \"" + defaultFilename + "\" angelegt");

            return savePath;
        }

        
        //BELDAZA - EXP: Wegen Zeitzonenproblem: CheckOut passiert um ca. 3 - 4 Stunden verspätet, (UTC +2)
        void ValidateConfigDate(ref DateTime from, ref DateTime to)
        {
            // The newest usable hour is three hours before local now, at minute 50: at 14:20 that
            // is 11:50, and at 14:55 also 11:50. A later end is pulled back to it. If start is
            // then after end, start becomes end and the range is a single hour.
            DateTime maxDate = DateTime.Now.AddHours(-3);
            DateTime maxDateTruncated = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day, maxDate.Hour, 50, 0);

            // Truncate min and max date (min,sec)
            from = new DateTime(from.Year, from.Month, from.Day, from.Hour, 50, 0);

            if (to > maxDateTruncated)
                to = maxDateTruncated;
            
            if (from > to)
                from = to;
        }
        #endregion

        #region PROGRESS-CHANGED-EVENTS

        /// <summary>
        /// Registers seventeen change handlers, one per label or bar, so every raise of
        /// OnProgressChanged refreshes all of them. It also registers three completion handlers
        /// that count finished files per stage. Each handler reads m_progress when it is called, so
        /// the display shows whatever the worker has set by then.
        /// </summary>
        void AddProgressChangedEvents()
        {
            //BELDAZA - INFO: UPDATER HILFSKLASSE NOTWENDIG UM TIMERTICK/PROGRESS DES ÜBERGEORDNETEN THREADS AN DIE GUI ZU
            //             BINDEN
            #region Progress Common
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblCurrentFile, m_progress.CurrentFileName); });
            // Shows the current hour as day.month.year hours:minutes followed by " Uhr (UTC)".
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblCurrentDate, m_progress.CurrentDateTime.ToString("dd.MM.yyyy HH:mm") + " Uhr (UTC)"); });
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblStatus, m_progress.GetRunningProcessString()); });
            #endregion

            #region Progress Download
            // "{0:F2}" gives two decimals in the current culture, so 12.346 becomes "12.35%" or
            // "12,35%" depending on the decimal separator.
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblDownload_Current, string.Format("{0:F2}%", m_progress.DownloadCurrentPercent)); });
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblDownload_Total, string.Format("{0:F2}%", m_progress.DownloadTotalPercent)); });

            // Download
            //
            //                              CALLING EVENT METHODS (OnDownloadActualPercentChanged) IS NOT NECESSERAY
            //                              AND INCLUDED IN THE "OnProgressChanged" EVENT!
            m_progress.OnDownloadCompleted += new Progress.DownloadCompleted(() =>
            {
                // Increments the stage counter, shows it, and writes it back as
                // DownloadCurrentCount so that the progress object's count follows the label.
                m_downloadedFiles++;
                m_updater.Update_TEXT(this, ref lblDownloadedFiles, m_downloadedFiles.ToString());
                m_progress.DownloadCurrentCount = m_downloadedFiles;
            });
            #endregion

            #region Progress Unzip
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblUnzip_Current, string.Format("{0:F2}%", m_progress.UnzipCurrentPercent)); });
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblUnzip_Total, string.Format("{0:F2}%", m_progress.UnzipTotalPercent)); });

            // Unzip
            //
            //                              CALLING EVENT METHODS (OnDownloadActualPercentChanged) IS NOT NECESSERAY
            //                              AND INCLUDED IN THE "OnProgressChanged" EVENT!
            m_progress.OnUnzipCompleted += new Progress.UnzipCompleted(() =>
            {
                // Same pattern for decompression: count, show, then feed the count back as
                // UnzipCurrentCount.
                m_unzippedFiles++;
                m_updater.Update_TEXT(this, ref lblUnzippedFiles, m_unzippedFiles.ToString());
                m_progress.UnzipCurrentCount = m_unzippedFiles;
            });
            #endregion

            #region Last Step

            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblLastStep_Current, string.Format("{0:F2}%", m_progress.ExecutingLastStepCurrentPercent)); });
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblLastStep_Total, string.Format("{0:F2}%", m_progress.ExecutingLastStepTotalPercent)); });

            // Convert to Esri Grid
            //
            //                              CALLING EVENT METHODS (OnDownloadActualPercentChanged) IS NOT NECESSERAY
            //                              AND INCLUDED IN THE "OnProgressChanged" EVENT!
            m_progress.OnExecutingLastStepCompleted += new Progress.ConvertToEsriGridCompleted(() =>
            {
                // Same pattern for the last step; the count is fed back as
                // ExecutingLastStepCurrentCount.
                m_toEsriGridConvertedFiles++;
                m_updater.Update_TEXT(this, ref lblLastStep_SuccessfullyProcessedFiles, m_toEsriGridConvertedFiles.ToString());
                m_progress.ExecutingLastStepCurrentCount = m_toEsriGridConvertedFiles;
            });
            #endregion

            #region Common
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_TEXT(this, ref lblTotal, string.Format("{0:F2}%", m_progress.Total_percentage)); });
            #endregion

            #region Updating Progress Bar Values
            // Progress bars take whole numbers, so each percentage goes through
            // TryGetDoubleForProgress before it is set.
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_VALUE(this, pgbDownload_Current, this.TryGetDoubleForProgress(m_progress.DownloadCurrentPercent)); });
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_VALUE(this, pgbDownload_Total, this.TryGetDoubleForProgress(m_progress.DownloadTotalPercent)); });

            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_VALUE(this, pgbUnzip_Current, this.TryGetDoubleForProgress(m_progress.UnzipCurrentPercent)); });
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_VALUE(this, pgbUnzip_Total, this.TryGetDoubleForProgress(m_progress.UnzipTotalPercent)); });

            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_VALUE(this, pgbLastStep_Current, this.TryGetDoubleForProgress(m_progress.ExecutingLastStepCurrentPercent)); });
            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_VALUE(this, pgbLastStep_Total, this.TryGetDoubleForProgress(m_progress.ExecutingLastStepTotalPercent)); });

            m_progress.OnProgressChanged += new Progress.ProgressChanged(() => { m_updater.Update_VALUE(this, pgbTotal, this.TryGetDoubleForProgress(m_progress.Total_percentage)); });
            #endregion

        }

        /// <summary>
        /// Clamps a percentage to the 0 to 100 range a progress bar accepts. Convert.ToInt32 rounds
        /// to the nearest integer with ties to even, so 42.6 gives 43 and 50.5 gives 50. NaN passes
        /// both comparisons, makes Convert.ToInt32 throw OverflowException, and therefore yields 0.
        /// </summary>
        int TryGetDoubleForProgress(double value)
        {
            try
            {
                if (value <= 0)
                    return 0;

                if (value >= 100)
                    return 100;

                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Only exceptions thrown synchronously in Start arrive here. Faults inside the background
        /// task are handled by its continuation instead.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                Start();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Gives back the controls that Start disables while a single run works.
        /// </summary>
        private void EnableStartControls()
        {
            btnStart.Enabled = true;
            rdbDownloadOnce.Enabled = true;
            rdbDownloadService.Enabled = true;
            dtStart.Enabled = true;
            dtEnd.Enabled = true;
            // Also enables the report button, so the report becomes available only after a one-off
            // run finishes or fails.
            btnShowResultReport.Enabled = true;
        }

        /// <summary>
        /// Sets up one run from the picker values. It clears old results, validates and normalizes
        /// the range, locks the inputs, resets the counters and checks the servers. Then it either
        /// starts the one-off task and returns, or arms the service timer.
        /// </summary>
        void Start()
        {
            m_missingDates.Clear();

            btnShowResultReport.Enabled = false;

            // Runs before validation, so a rejected range still leaves m_missingDates empty and
            // the report button disabled.
            m_progress.RESET_PROGRESS();
            
            //
            // Validate DateTime. OnlyValues like "2012/01/01 13:50 Uhr" are valuable, all
            // other values are invalid.
            //
            if (!this.ValidateDateTimeValues())
                return;

            // ValidateDateTimeValues has already moved both values to minute 50, so this round
            // trip keeps them. The "/" in the format becomes the current culture's date separator,
            // and Parse reads it back with that same culture.
            dtStart.Value = DateTime.Parse(dtStart.Value.ToString("yyyy/MM/dd HH") + ":50:00");
            dtEnd.Value = DateTime.Parse(dtEnd.Value.ToString("yyyy/MM/dd HH") + ":50:00");

            DateTime start_dt = dtStart.Value;
            DateTime end_dt = dtEnd.Value;

            btnStart.Enabled = false;

            rdbDownloadOnce.Enabled = false;
            rdbDownloadService.Enabled = false;

            dtStart.Enabled = false;
            dtEnd.Enabled = false;

            // Stopped only by the one-off task or by its failure handler, so in service mode the
            // clock keeps running.
            this.Timer_ElapsedTime.Enabled = true;
            this.Timer_ElapsedTime.Start();

            // Reset Counter
            m_downloadedFiles = 0;
            m_unzippedFiles = 0;
            m_toEsriGridConvertedFiles = 0;
            lblDownloadedFiles.Text = "0";
            lblUnzippedFiles.Text = "0";
            lblLastStep_SuccessfullyProcessedFiles.Text = "0";

            // SETTING UP PROGRESS INFORMATION
            m_internetConnectionEstablished = Download.IsFileAvailable(m_urlRecent, m_webProxy) && Download.IsFileAvailable(m_urlHistoric, m_webProxy);
            m_radolanFilesCorrectlyDeployed = m_internetConnectionEstablished;

            // The user is asked only when downloading is selected; conversion-only runs go on
            // without asking.
            if (!m_internetConnectionEstablished && this.optDownloadRadolanData_YES.Checked)
            {
                if (MessageBox.Show(new Form { TopMost = true, TopLevel = true }, "Es konnte keine Verbindung mit dem FTP-Server\ndes DWD hergestellt werden.\n\nDownload von Radolan Dateien wird übersprungen.\nWollen Sie trotzdem fortfahren?", "Keine Verbindung", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
            }

            #region Task_START_DOWNLOAD

            // One-off mode processes the whole range on a thread-pool task, so the message loop
            // keeps running. The final re-enabling of the inputs goes through Invoke.
            if (rdbDownloadOnce.Checked)
            {
                TaskFactory factory = new TaskFactory();
                factory.StartNew(new Action(() =>
                {
                    // With conversion-only selected, returnAll makes every hour of the range count
                    // as missing, so existing local files are converted again. Otherwise only
                    // hours without a local binary file are listed, grouped per month.
                    var missingRasterFilesGroupedByMonths = GetTimespansFromMissingRadolanFiles(start_dt, end_dt, optDownloadRadolanData_NO_OnlyGridConversion.Checked);

                    var monthlyDownloadDistributionList = new List<Tuple<int, int>>();

                    // Conversion-only runs mark the download and unzip stages as finished up
                    // front, since neither takes place.
                    if (optDownloadRadolanData_NO_OnlyGridConversion.Checked)
                    {
                        m_progress.PROGRESS_FINISHED_DOWNLOAD();
                        m_progress.PROGRESS_FINISHED_UNZIP();
                    }

                    // Count all Downloads and Unzips in Timespan
                    foreach (var missing in missingRasterFilesGroupedByMonths)
                    {
                        foreach (var timespan in missing.Item3)
                        {
                            if (monthlyDownloadDistributionList.Contains(new Tuple<int,int>(missing.Item1,missing.Item2)))
                            {
                                // Is in the same month like last one
                                if (optDownloadRadolanData_YES.Checked)
                                    m_progress.UnzipTotalCount += calc_total_number_of_files_to_be_unzipped(timespan.Item1, timespan.Item2);
                                m_progress.ExecutingLastStepTotalCount += calc_total_number_of_files_to_be_convertedToEsriGrid(timespan.Item1, timespan.Item2);
                            }
                            else
                            {
                                // New month. Needs a new folder that has to be created
                                if (optDownloadRadolanData_YES.Checked)
                                    m_progress.DownloadTotalCount += calc_total_number_of_files_to_be_Downloaded(timespan.Item1, timespan.Item2);

                                if (optDownloadRadolanData_YES.Checked)
                                    m_progress.UnzipTotalCount += calc_total_number_of_files_to_be_unzipped(timespan.Item1, timespan.Item2);

                                m_progress.ExecutingLastStepTotalCount += calc_total_number_of_files_to_be_convertedToEsriGrid(timespan.Item1, timespan.Item2);

                                monthlyDownloadDistributionList.Add(new Tuple<int,int>(missing.Item1,missing.Item2));
                            }
                        }
                    }

                    // Emptied so the second pass can again tell each month's first span from the
                    // rest.
                    monthlyDownloadDistributionList.Clear();

                    foreach (var missing in missingRasterFilesGroupedByMonths)
                    {
                        foreach (var timespan in missing.Item3)
                        {
                            // Decompression follows the download option, so conversion-only runs
                            // work on files that are already unpacked.
                            bool checkFtp = optDownloadRadolanData_YES.Checked;

                            // For a month already seen, the span is unpacked and, in Normal mode,
                            // converted without another download. A month's first span downloads
                            // only when downloading is selected and the servers answered.
                            if (monthlyDownloadDistributionList.Contains(new Tuple<int,int>(missing.Item1,missing.Item2)))
                            {
                                // Is in the same month like last one
                                // Do not count twice
                                this.StartRadolanDownload(timespan.Item1, timespan.Item2, false, checkFtp, m_toolMode == ToolMode.Normal);
                            }
                            else
                            {
                                // New month. Needs a new folder that has to be created
                                monthlyDownloadDistributionList.Add(new Tuple<int,int>(missing.Item1,missing.Item2));
                                this.StartRadolanDownload(timespan.Item1, timespan.Item2, optDownloadRadolanData_YES.Checked && m_internetConnectionEstablished, checkFtp, m_toolMode == ToolMode.Normal);
                            }
                        }
                        // Removes the downloaded archives and gz files lying directly in the
                        // raw-data folder after each month. The unpacked files in the year and day
                        // folders stay.
                        this.DeleteZipFiles();
                    }
                    m_progress.PROGRESS_FINISHED_DOWNLOAD();
                    m_progress.PROGRESS_FINISHED_UNZIP();

                    // The CSV modes only download and unpack in the loops above; their series are
                    // built afterwards in one pass over every hour of the full range.
                    if (m_toolMode == ToolMode.RadolanCatchment || m_toolMode == ToolMode.RadolanPointSensor)
                        this.ConvertAllFilesInTimespan(start_dt, end_dt);

                    this.DeleteZipFiles();

                    // Stop Timer -- For display purposes only
                    Timer_ElapsedTime.Stop();

                    // Wrap Up
                    m_progress.PROGRESS_FINISHED_WHOLE();
                    // The task runs off the UI thread, so the inputs are re-enabled through
                    // Invoke. SaveCsv runs afterwards, still on the task.
                    this.Invoke((MethodInvoker)EnableStartControls);

                    if (m_toolMode == ToolMode.RadolanPointSensor)
                    {
                        m_csvConverterPoint.SaveCsv();
                    }
                    else if (m_toolMode == ToolMode.RadolanCatchment)
                    {
                        m_csvConverterShape.SaveCsv();
                    }

                    // Final display state: the time shown is the end of the range.
                    m_progress.CurrentProcess = Progress.CurrentlyRunningProcess.Done;
                    if (rdbDownloadOnce.Checked)
                        m_progress.CurrentDateTime = dtEnd.Value;

                    // Ends the process immediately, once the output has been saved.
                    if (chbCloseIfTaskEnded.Checked)
                        System.Environment.Exit(0);

                }))
                .ContinueWith(t =>
                {
                    BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(t.Exception);
                    this.Invoke((MethodInvoker)delegate()
                    {
                        Timer_ElapsedTime.Stop();
                        EnableStartControls();
                        CommonUtils.ShowErrorMessage(this, t.Exception.ToString());
                    });
                }, TaskContinuationOptions.OnlyOnFaulted);

                // Keeps the service branch below from running after a one-off start.
                return;
            }
            #endregion

            #region Task_SERVICE

            // Service mode starts at the start picker's hour and moves forward one hour per tick
            // that finds the file. EnableStartControls is called only on the one-off path, so the
            // inputs stay disabled while the service runs.
            if (rdbDownloadService.Checked)
            {
                m_dtService = start_dt;

                timer_DownloadService.Enabled = true;
                timer_DownloadService.Start();

                m_progress.CurrentDateTime = dtStart.Value;
                m_progress.CurrentProcess = Progress.CurrentlyRunningProcess.StandbyMode;

                // Runs the first check immediately instead of after a full interval. The handler
                // ignores its arguments, so null is passed.
                timer_DownloadService_Tick(null, null);
            }
            #endregion
        }

        /// <summary>
        /// Processes one span in up to three phases, each walking start to end with
        /// increment_loopVariable, so archive years step a month and hourly years an hour. Hours
        /// whose download failed are skipped when unpacking. Every hour that cannot be read or
        /// saved is recorded in m_missingDates. The flags let callers skip phases.
        /// </summary>
        void StartRadolanDownload(DateTime start, DateTime end, bool doDownload, bool doUnzip, bool doConversionToEsriGrid)
        {
            //
            // Create Directory Tree
            //
            CreateFolderStructure(m_dirRadolanGridFiles, m_dirEsriGridFiles, start, end);

            Download downloader = new Download();
            RadolanGrid radolanGrid = null;
            // Holds download failures by loop timestamp. The unpack phase steps through the same
            // timestamps, so exact matches are found.
            List<DateTime> failedDownloads = new List<DateTime>();

            //
            // Start Download
            // 
            #region DOWNLOAD
            if (doDownload)
            {
                DateTime shifter = start;
                while (shifter <= end)
                {
                    //BELDAZA - INFO: Vorübergehende Zeit aktueller Prozess an den Updater außerhalb der GUI-THREADS übergeben
                    m_progress.CurrentDateTime = shifter;

                    m_progress.CurrentProcess = Progress.CurrentlyRunningProcess.Download;
                    // The compressed file is saved directly in the raw-data folder under its
                    // archive or hourly name. That is where the unpack phase and DeleteZipFiles
                    // look for it.
                    bool state = downloader.StartDownload(getRadolanString_1_URL(shifter, m_radolanFilesCorrectlyDeployed), m_dirRadolanGridFiles + getRadolanString_2_FileName_gz(shifter, m_radolanFilesCorrectlyDeployed), ref m_progress, m_webProxy);

                    // For last year's data the monthly archive may not be on the server yet. In
                    // that case the same hour is retried as a recent hourly file, saved under its
                    // hourly name and unpacked into its day folder below.
                    if (!state && shifter.Year == DateTime.Now.Year - 1)
                        state = downloader.StartDownload(getRadolanString_1_URL(shifter, 2, m_radolanFilesCorrectlyDeployed), m_dirRadolanGridFiles + getRadolanString_2_FileName_gz(shifter, false), ref m_progress, m_webProxy);

                    if (!state)
                    {
                        // Code 4. The hour is also excluded from unpacking.
                        LogMissingDate(shifter, 4);
                        failedDownloads.Add(shifter);
                    }

                    //BELDAZA - INFO: Nächten Zeitraum einlesen
                    increment_loopVariable(ref shifter, m_radolanFilesCorrectlyDeployed);
                }
            }
            #endregion

            //
            // Start Decompression
            // 
            #region UNZIP
            if (doUnzip)
            {                
                DateTime shifter = start;
                while (shifter <= end)
                {
                    // Failed downloads are not decompressed
                    if (failedDownloads.Contains(shifter))
                    {
                        // Steps before continue; otherwise the loop would stay on the same
                        // timestamp.
                        increment_loopVariable(ref shifter, m_radolanFilesCorrectlyDeployed);
                        continue;
                    }

                    m_progress.CurrentProcess = Progress.CurrentlyRunningProcess.Unzip;

                    // DATEINAMEN DEC SPEICHERORTES
                    string unzipDirectory = "";
                    
                    // For archive years, the .tar.gz is unpacked to RWyyyyMM.tar in the raw-data
                    // folder; for hourly years, the hourly gz becomes the binary file in its
                    // yyyy/yyyy_MM_dd folder. If that step fails for a previous-year hour, the
                    // hourly-named gz from the download retry is unpacked into the day folder
                    // instead.
                    if ((shifter.Year < DateTime.Now.Year && m_radolanFilesCorrectlyDeployed) || (!m_radolanFilesCorrectlyDeployed && shifter.Year < DateTime.Now.Year - 1))
                        unzipDirectory = m_dirRadolanGridFiles + getRadolanString_3_FileName_tar(shifter);
                    else if (shifter.Year == DateTime.Now.Year || (!m_radolanFilesCorrectlyDeployed && shifter.Year == DateTime.Now.Year - 1))
                        unzipDirectory = m_dirRadolanGridFiles + shifter.ToString("yyyy") + Path.DirectorySeparatorChar + shifter.Year + "_" + shifter.ToString("MM") + "_" + shifter.ToString("dd") + Path.DirectorySeparatorChar + getRadolanString_5_FileName_radolan_binary(shifter);

                    // GZIP formatted files
                    if (!Unzip._GZ(m_dirRadolanGridFiles + getRadolanString_2_FileName_gz(shifter, m_radolanFilesCorrectlyDeployed), unzipDirectory, ref m_progress) && shifter.Year == DateTime.Now.Year - 1)
                        Unzip._GZ(m_dirRadolanGridFiles + getRadolanString_2_FileName_gz(shifter, false), ReturnFullRadolanFilepath(m_dirRadolanGridFiles, shifter), ref m_progress);


                    // TAR formatted files
                    string tarfilepath = m_dirRadolanGridFiles + getRadolanString_3_FileName_tar(shifter);
                    // For archive years, the tar from the step above is opened and its entries
                    // between start and end are listed. Each .gz entry is then unpacked into the
                    // day folder of its hour. A leftover tar is ignored for previous-year hours
                    // while that year is treated as hourly.
                    if (File.Exists(tarfilepath))
                    {
                        // Wenn die Radolan Daten korrekt eingebunden sind ODER das Jahr die Abfrage NICHT im Historischen Zeitraum ist
                        if (m_radolanFilesCorrectlyDeployed || (!m_radolanFilesCorrectlyDeployed && shifter.Year != DateTime.Now.Year - 1))
                        {
                            // Alle Elemente der TAR-Datei auslesen
                            foreach (KeyValuePair<DateTime, string> entry in Unzip._TAR(tarfilepath, m_dirRadolanGridFiles, start, end, shifter, ref m_progress))
                            {
                                m_progress.CurrentDateTime = entry.Key;

                                // Only gzip entries are unpacked; any other entry of the archive
                                // is left as listed.
                                if (entry.Value.ToLower().EndsWith(".gz"))
                                    Unzip._GZ(entry.Value, this.ReturnFullRadolanFilepath(m_dirRadolanGridFiles, entry.Key), ref m_progress);
                            }
                        }
                    }

                    increment_loopVariable(ref shifter, m_radolanFilesCorrectlyDeployed);
                }
            }
            #endregion 
            
            //
            // Start Conversion to Esri Grid
            //
            if (doConversionToEsriGrid)
            {
                // In service mode the compressed downloads are removed before conversion; one-off
                // runs remove them after each month in Start.
                if (rdbDownloadService.Checked)
                    DeleteZipFiles();

                #region COONVERT TO ESRI GRID FORMAT
                DateTime shifter = start;
                
                while (shifter <= end)
                {
                    //
                    // Files stored on a yearly basis
                    //
                    m_progress.CurrentProcess = Progress.CurrentlyRunningProcess.ConvertToEsriGrid;

                    // Current year is not within period
                    if ((shifter.Year < DateTime.Now.Year && (m_radolanFilesCorrectlyDeployed || shifter.Year != DateTime.Now.Year - 1)))
                    {
                        // BINARY RADOLAN FORMAT IN TAR ARCHIVE
                        DateTime tempDt = shifter;

                        // For archive years the outer loop advances a month at a time, so this
                        // inner loop walks the hours of shifter's month one by one. It stops at
                        // the month boundary or at end, whichever comes first.
                        while (tempDt.Month == shifter.Month && tempDt <= end)
                        {
                            // BINARY RADOLAN FORMAT
                            String filename = getRadolanString_5_FileName_radolan_binary(tempDt);
                            // Despite its name, this path points to the unpacked binary in the
                            // raw-data tree; the output directory was given to the converter at
                            // construction.
                            String full_esriGrid_path_and_filename = m_dirRadolanGridFiles + tempDt.ToString("yyyy") + Path.DirectorySeparatorChar + tempDt.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + filename;
                            
                            m_progress.CurrentFileName = filename;
                            m_progress.CurrentDateTime = tempDt;
                            
                            try
                            {
                                radolanGrid = new RadolanGrid(full_esriGrid_path_and_filename);
                            }
                            catch (FileNotFoundException)
                            {
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogWarning("RadolanConverter: File Not Found: \"" + full_esriGrid_path_and_filename + "\"");
                                LogMissingDate(tempDt, 1);
                                // Advances the hour before continue, because continue bypasses the
                                // increment at the bottom of this loop.
                                tempDt = tempDt.AddHours(1);

                                // Counts the hour as skipped in the last-step progress.
                                m_progress.ExecutingLastStepCurrentSkipped += 1;
                                continue;
                            }
                            catch (Exception ex)
                            {
                                // A corrupted header is recognized only by this exact exception
                                // message. Such hours get code 2 and are skipped like missing
                                // files.
                                if (ex.Message == "CORRUPTED_RADOLAN_HEADER")
                                {
                                    LogMissingDate(tempDt, 2);
                                    tempDt = tempDt.AddHours(1);

                                    m_progress.ExecutingLastStepCurrentSkipped += 1;
                                    continue;
                                }
                                else
                                {
                                    BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogWarning("RadolanConverter: Unknown Error occured while loading: \"" + full_esriGrid_path_and_filename + "\"");
                                    BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                                }
                            }

                            try
                            {
                                // Writes the grid, through the mapping read at startup, into the
                                // output tree.
                                rToEsri.SaveEsriGrid(radolanGrid, ref m_progress);
                            }
                            catch (NullReferenceException ex)
                            {
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogWarning("RadolanConverter: Null Reference Exception occured during conversion to esri grid: \"" + full_esriGrid_path_and_filename + "\"");
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);

                                // A failed save is logged with code 2, the same code as a
                                // corrupted header, but it is not counted as skipped.
                                LogMissingDate(tempDt, 2);
                                tempDt = tempDt.AddHours(1);
                                continue;
                            }

                            tempDt = tempDt.AddHours(1);
                        }
                    }
                    // Current year
                    else if (shifter.Year == DateTime.Now.Year || (!m_radolanFilesCorrectlyDeployed && shifter.Year == DateTime.Now.Year - 1))
                    {
                        // BINARY RADOLAN FORMAT
                        String full_esriGrid_path_and_filename = m_dirRadolanGridFiles + shifter.ToString("yyyy") + Path.DirectorySeparatorChar + shifter.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + getRadolanString_5_FileName_radolan_binary(shifter);

                        // Hourly years handle one hour per outer step. Loading and saving share
                        // one try, so a missing file or a corrupted header skips both.
                        try
                        {
                            radolanGrid = new RadolanGrid(full_esriGrid_path_and_filename);
                            rToEsri.SaveEsriGrid(radolanGrid, ref m_progress);
                        }
                        catch (FileNotFoundException ex)
                        {
                            BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogWarning("RadolanConverter: Null Reference Exception occured during conversion to esri grid: \"" + full_esriGrid_path_and_filename + "\"");
                            BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);

                            // Code 1. LogMissingDate then asks the server whether the hour exists
                            // there, and upgrades the code to 3 if it does.
                            LogMissingDate(shifter, 1);
                            // Steps before continue, because the increment at the loop bottom is
                            // bypassed.
                            this.increment_loopVariable(ref shifter, m_radolanFilesCorrectlyDeployed);

                            m_progress.ExecutingLastStepCurrentSkipped += 1;
                           
                            continue;
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message == "CORRUPTED_RADOLAN_HEADER")
                            {
                                LogMissingDate(shifter, 2);
                                this.increment_loopVariable(ref shifter, m_radolanFilesCorrectlyDeployed);

                                m_progress.ExecutingLastStepCurrentSkipped += 1;

                                continue;
                            }
                            else
                            {
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogWarning("RadolanConverter: Unknown Error occured while loading: \"" + full_esriGrid_path_and_filename + "\"");
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                            }
                        }
                    }

                    // Moves to the next month for archive years and to the next hour otherwise.
                    increment_loopVariable(ref shifter, m_radolanFilesCorrectlyDeployed);
                }
                #endregion
            }
        }

        /// <summary>
        /// Builds the CSV series for the point or catchment mode over every hour from start to end.
        /// A missing or unreadable binary file still reaches the converter through
        /// ProcessMissingRadolanFile, so every hour of the range is passed to it exactly once. The
        /// progress total is counted in days.
        /// </summary>
        void ConvertAllFilesInTimespan(DateTime start, DateTime end)
        {
            // KONVERTIERUNG ALLER RADOLAN-DATEIEN IN EIN CSV-FORMAT
            RadolanGrid radolanGrid = null;

            // Only whole days count: a span of 2 days and 23 hours gives Days = 2, and a range
            // inside one day gives 0.
            TimeSpan actualDownloadTimeSpan = end - start;

            #region TASK = Conversion to Point

            if (m_toolMode == ToolMode.RadolanPointSensor)
            {
                m_csvConverterPoint.Reset();
                // Read when the task runs, so the checkbox state at that moment applies rather
                // than the one set during construction.
                m_csvConverterPoint.IgnoreErrors = this.chbOutputSensorDataEvenIfRainIsMissing.Checked;
                
                // The total is in days, while the completion event fires every 24 loaded hours, so
                // the counter reads as processed days.
                m_progress.ExecutingLastStepTotalCount = actualDownloadTimeSpan.Days;
                m_progress.ExecutingLastStepCurrentPercent = 100;

                // Counts loaded hours only; missing or unreadable hours do not advance it. For
                // example, 50 loaded hours raise the completion event twice and leave i at 2.
                int i = 0;

                for (DateTime actualSensorInterpolationDateTime = start; actualSensorInterpolationDateTime <= end; actualSensorInterpolationDateTime = actualSensorInterpolationDateTime.AddHours(1))
                {
                    String filename = getRadolanString_5_FileName_radolan_binary(actualSensorInterpolationDateTime);
                    String full_esriGrid_path_and_filename = m_dirRadolanGridFiles + actualSensorInterpolationDateTime.ToString("yyyy") + Path.DirectorySeparatorChar +
                                                              actualSensorInterpolationDateTime.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + filename;

                    m_progress.CurrentFileName = filename;
                    m_progress.CurrentDateTime = actualSensorInterpolationDateTime;

                    // RADOLAN-GRID NICHT VORHANDEN
                    if (!File.Exists(full_esriGrid_path_and_filename))
                    {
                        // Code 1. The hour is reported to the converter as missing and counted as
                        // skipped.
                        m_csvConverterPoint.ProcessMissingRadolanFile(actualSensorInterpolationDateTime);
                        m_progress.ExecutingLastStepCurrentSkipped += 1;
                        LogMissingDate(actualSensorInterpolationDateTime, 1);
                    }

                    else
                    {
                        try
                        {
                            // RadolanGrid erstellen
                            radolanGrid = new RadolanGrid(full_esriGrid_path_and_filename);
                        }
                        catch (Exception ex)
                        {
                            // Both error branches report the hour to the converter as missing.
                            // Only the recognized corrupted header also records code 2; other
                            // errors are logged instead.
                            if (ex.Message == "CORRUPTED_RADOLAN_HEADER")
                            {
                                m_csvConverterPoint.ProcessMissingRadolanFile(actualSensorInterpolationDateTime);
                                m_progress.ExecutingLastStepCurrentSkipped += 1;
                                LogMissingDate(actualSensorInterpolationDateTime, 2);
                                continue;
                            }
                            else
                            {
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogWarning("RadolanConverter: Unknown Error occured while loading: \"" + full_esriGrid_path_and_filename + "\"");
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                                m_csvConverterPoint.ProcessMissingRadolanFile(actualSensorInterpolationDateTime);
                                m_progress.ExecutingLastStepCurrentSkipped += 1;
                                continue;
                            }
                        }

                        //BELDAZA - EXP: UMWANDELN VON RADOLAN-GRID IN CSV BASIERENDE
                        //            SENSOR-WERTE
                        m_csvConverterPoint.ProcessRadolanFile(radolanGrid);

                        i++;

                        // Alle 24 Einträge in der Gridmap wird Fortschritt im GUI aktualisiert
                        if (i == 24)
                        {
                            i = 0;
                            m_progress.CALL_OnExecutingLastStepCompleted();
                        }
                    }

                } //for (DateTime actualSensorInterpolationDateTime = ... 

            } //if (mode == ToolMode.RadolanPointSensor)

            #endregion

            #region TASK = Conversion to Shape/Catchment
            else if (m_toolMode == ToolMode.RadolanCatchment)
            {
                // Catchment mode counts each loaded hour directly in ExecutingLastStepCurrentCount
                // instead of raising the completion event every 24 hours.
                m_csvConverterShape.Reset();

                //BELDAZA - INFO: Fortschrittsanzeige der Zeitreihenbildung
                m_progress.ExecutingLastStepTotalCount = actualDownloadTimeSpan.Days;
                m_progress.ExecutingLastStepCurrentPercent = 100;

                //BELDAZA - INFO: VON ANFANG BIS ENDE DURCHGANG DES AUSGESCHNITTENEN RADOLAN-FILE, SUCHE AB STARTDATUM
                for (DateTime actualSensorInterpolationDateTime = start; actualSensorInterpolationDateTime <= end; actualSensorInterpolationDateTime = actualSensorInterpolationDateTime.AddHours(1))
                {
                    String filename = getRadolanString_5_FileName_radolan_binary(actualSensorInterpolationDateTime);
                    String full_esriGrid_path_and_filename = m_dirRadolanGridFiles + actualSensorInterpolationDateTime.ToString("yyyy") + Path.DirectorySeparatorChar +
                                                              actualSensorInterpolationDateTime.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + filename;

                    m_progress.CurrentFileName = filename;
                    m_progress.CurrentDateTime = actualSensorInterpolationDateTime;

                    // RADOLAN-GRID NICHT VORHANDEN
                    if (!File.Exists(full_esriGrid_path_and_filename))
                    {
                        m_csvConverterShape.ProcessMissingRadolanFile(actualSensorInterpolationDateTime);
                        m_progress.ExecutingLastStepCurrentSkipped += 1;
                        LogMissingDate(actualSensorInterpolationDateTime, 1);
                    }

                    else
                    {
                        try
                        {
                            // RadolanGrid erstellen
                            radolanGrid = new RadolanGrid(full_esriGrid_path_and_filename);
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message == "CORRUPTED_RADOLAN_HEADER")
                            {
                                m_csvConverterShape.ProcessMissingRadolanFile(actualSensorInterpolationDateTime);
                                m_progress.ExecutingLastStepCurrentSkipped += 1;
                                LogMissingDate(actualSensorInterpolationDateTime, 2);
                                continue;
                            }
                            else
                            {
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogWarning("RadolanConverter: Unknown Error occured while loading: \"" + full_esriGrid_path_and_filename + "\"");
                                BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(ex);
                                m_csvConverterShape.ProcessMissingRadolanFile(actualSensorInterpolationDateTime);
                                m_progress.ExecutingLastStepCurrentSkipped += 1;
                                continue;
                            }
                        }

                        m_csvConverterShape.ProcessRadolanFile(radolanGrid);

                        m_progress.ExecutingLastStepCurrentCount += 1;
                    }
                } //for (DateTime actualSensorInterpolationDateTime = ... 
            }
            #endregion
        }

        /// <summary>
        /// Deletes every file directly inside the raw-data folder, where the downloads and the
        /// unpacked .tar are saved; the year subfolders are not searched. A file that cannot be
        /// deleted stays for a later call.
        /// </summary>
        void DeleteZipFiles()
        {
            String[] entries = Directory.GetFiles(m_dirRadolanGridFiles, "*", SearchOption.TopDirectoryOnly);
            foreach (var item in entries)
            {
                try
                {
                    File.Delete(item);
                }
                    catch
                {
                    // File apearantely used by other process, BUT NOT ASSOCIATED WITH radolanDownloader.exe
                    // Kopierte xxx.tar Datei aus dem Bin-Verzeichnis werden durch den Virenscanner
                    // in ein Archiv verpackt (rar.tmp).. und als solches verwendet (ncpapx.exe),
                    // freier Virenscanner bekannt.
                }
            }
        }

        /// <summary>
        /// Steps a loop timestamp by the storage unit of its year. Take Y as the current year. When
        /// m_radolanFilesCorrectlyDeployed is true, any year before Y steps a month. When it is
        /// false, Y-2 and older step a month and Y-1 steps an hour. Y always steps an hour.
        /// Counting, downloading and unpacking rely on these same steps.
        /// </summary>
        void increment_loopVariable(ref DateTime x, bool radolanFilesCorrectlyDeployed)
        {
            if ((x.Year < DateTime.Now.Year && radolanFilesCorrectlyDeployed) || (x.Year <= DateTime.Now.Year - 2))
            {
                x = x.AddMonths(1);
            }
            else if (x.Year == x.Year - 1 && x.Month == 12)
            {
                x = new DateTime(DateTime.Now.Year, 1, 1, 0, 50, 0);
            }
            else if (x.Year == DateTime.Now.Year || !radolanFilesCorrectlyDeployed)
            {
                x = x.AddHours(1);
            }
        }

        /// <summary>
        /// Chooses the download URL by the same year rule: archive years get the monthly archive,
        /// hourly years the hourly file. It returns null for a year after the current one while
        /// m_radolanFilesCorrectlyDeployed is true.
        /// </summary>
        String getRadolanString_1_URL(DateTime x, bool radolanFilesCorrectlyDeployed)
        {
            if ((x.Year < DateTime.Now.Year && radolanFilesCorrectlyDeployed) || (x.Year <= DateTime.Now.Year - 2))
            {
                return getRadolanString_1_URL(x, 1, radolanFilesCorrectlyDeployed);
            }
            else if (x.Year == DateTime.Now.Year || !radolanFilesCorrectlyDeployed)
            {
                return getRadolanString_1_URL(x, 2, radolanFilesCorrectlyDeployed);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Mode 1 gives the archive only while m_radolanFilesCorrectlyDeployed is true, and mode 2
        /// gives the hourly file. Years two or more back always get the archive. So the mode-2
        /// retry in StartRadolanDownload differs from the first attempt only for previous-year
        /// hours.
        /// </summary>
        String getRadolanString_1_URL(DateTime x, int mode, bool radolanFilesCorrectlyDeployed)
        {
            if ((mode == 1 && radolanFilesCorrectlyDeployed) || (x.Year <= DateTime.Now.Year - 2))
            {
                // Archive URL: the base without its trailing slash, the year folder, then "RW"
                // plus year and month plus ".tar.gz". "R" and "W" are not date format specifiers,
                // so they are copied literally.
                return (m_urlHistoric.TrimEnd('/') + "/" + x.ToString("yyyy") + "/" + x.ToString("RWyyyyMM") + ".tar.gz");
            }
            else if (mode == 2 || !radolanFilesCorrectlyDeployed)
            {
                // Hourly URL: the stamp is two-digit year, month, day and hour followed by a
                // literal "50", the minute every timestamp here is normalized to. The minute of x
                // itself is not used.
                return (m_urlRecent.TrimEnd('/') + "/raa01-rw_10000-" + x.ToString("yyMMddHH") + "50-dwd---bin.gz");
            }

            return null;
        }

        /// <summary>
        /// Local name of the compressed download. It makes the same archive-or-hourly decision as
        /// getRadolanString_1_URL, without the server path, and returns null in the same case.
        /// </summary>
        String getRadolanString_2_FileName_gz(DateTime x, bool radolanFilesCorrectlyDeployed)
        {
            if ((x.Year < DateTime.Now.Year && radolanFilesCorrectlyDeployed) || (x.Year <= DateTime.Now.Year - 2))
            {
                return (x.ToString("RWyyyyMM") + ".tar.gz");
            }
            else if (x.Year == DateTime.Now.Year || !radolanFilesCorrectlyDeployed)
            {
                return ("raa01-rw_10000-" + x.ToString("yyMMddHH") + "50-dwd---bin.gz");
            }

            return null;
        }

        String getRadolanString_3_FileName_tar(DateTime x)
        {
            // Name of the archive once its gzip layer is removed; the unpack phase looks for it in
            // the raw-data folder.
            return (x.ToString("RWyyyyMM") + ".tar");
        }

        //BELDAZA - INFO: Dateiname aus zu Downloadendem tarfile
        String getRadolanString_5_FileName_radolan_binary(DateTime x)
        {
            // Name of one unpacked hourly grid: the hourly download name without ".gz". For hour
            // 7, the stamp ends in "0750".
            return "raa01-rw_10000-" + x.ToString("yyMMddHH") + "50-dwd---bin";
        }

        //BELDAZA - INFO: Zu lesende/entpackende GZ-File tar-File
        String getRadolanString_5_FullFileName(DateTime x)
        {
            // Same year and day folder layout as
            // getRadolanString_5_FileName_radolan_binary_whole_Path, but built from parts with a
            // literal backslash instead of Path.DirectorySeparatorChar.
            return m_dirRadolanGridFiles + x.ToString("yyyy") + "\\" + x.Year + "_" + x.ToString("MM") + "_" + x.ToString("dd") + "\\" + getRadolanString_5_FileName_radolan_binary(x);           
        }

        //BELDAZA - INFO: zu lesende/entpackende Dateiname(mit VollPfad) aus tar-File
        String getRadolanString_5_FileName_radolan_binary_whole_Path(DateTime x)
        {
            // Location of an hour's unpacked grid; GetTimespansFromMissingRadolanFiles tests it to
            // decide whether the hour is missing.
            return m_dirRadolanGridFiles + x.ToString("yyyy") + Path.DirectorySeparatorChar + x.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + getRadolanString_5_FileName_radolan_binary(x);
        }

        /// <summary>
        /// Attached to rdbDownloadOnce only, but a radio pair raises it on both check and uncheck,
        /// so it handles switching in either direction. One-off mode restores the stored period.
        /// Service mode pins the end to the newest usable hour and starts from there. Both reset
        /// the close option and select downloading.
        /// </summary>
        private void rdbDownloadOnce_CheckedChanged(object sender, EventArgs e)
        {
            chbCloseIfTaskEnded.Enabled = rdbDownloadOnce.Checked;
            chbCloseIfTaskEnded.Checked = false;

            if (rdbDownloadOnce.Checked)
            {
                dtEnd.Value = m_dtRasterPeriodEnd;
                dtStart.Value = m_dtRasterPeriodStart;
            }
            else if (rdbDownloadService.Checked)
            {
                // Same newest hour as in ValidateConfigDate: at 14:20 this is 11:50.
                DateTime now = DateTime.Now.AddHours(-3);
                now = new DateTime(now.Year, now.Month, now.Day, now.Hour, 50, 0);

                // Enddatum setzen
                dtStart.MaxDate = new DateTimePicker().MaxDate;
                dtEnd.Enabled = true;
                // MaxDate is set before Value because a DateTimePicker throws when Value lies
                // outside its range. The picker is enabled only around these assignments.
                dtEnd.MaxDate = now;
                dtEnd.Value = now;
                dtEnd.Enabled = false;

                dtStart.Value = now;
            }

            // The end picker stays editable only for one-off runs.
            dtEnd.Enabled = rdbDownloadOnce.Checked;

            // Conversion-only is offered only for one-off runs, and every switch selects
            // downloading again.
            optDownloadRadolanData_NO_OnlyGridConversion.Enabled = rdbDownloadOnce.Checked;
            optDownloadRadolanData_NO_OnlyGridConversion.Checked = false;
            optDownloadRadolanData_YES.Checked = true;
        }

        /// <summary>
        /// Counts the files to download in a span by taking the same steps as the download loop. A
        /// span inside one archive month counts 1; five hours of the current year count 5.
        /// </summary>
        int calc_total_number_of_files_to_be_Downloaded(DateTime start, DateTime stop)
        {
            int count = 0;
            DateTime downloadDt = start;
            while (downloadDt <= stop)
            {
                increment_loopVariable(ref downloadDt, m_radolanFilesCorrectlyDeployed);
                count++;
            }

            return count;
        }

        //BELDAZA - INFO: Berechnung um halbierten Bitrate (2 = 1 File per Month)        
        int calc_total_number_of_files_to_be_unzipped(DateTime start, DateTime stop)
        {
            int count = 0;
            DateTime downloadDt = start;

            while (downloadDt <= stop)
            {
                if (downloadDt.Year < DateTime.Now.Year && m_radolanFilesCorrectlyDeployed)
                { count += 2; }
                else if (downloadDt.Year == DateTime.Now.Year)
                { break; }
                else if (downloadDt.Year == DateTime.Now.Year - 1 && !m_radolanFilesCorrectlyDeployed)
                { break; }

                increment_loopVariable(ref downloadDt, m_radolanFilesCorrectlyDeployed);
            }

            count += calc_total_number_of_files_to_be_convertedToEsriGrid(start, stop);

            return count;
        }

        /// <summary>
        /// Counts the hours from start to stop inclusive: 10:50 to 13:50 gives 4, start equal to
        /// stop gives 1, and start after stop gives 0.
        /// </summary>
        int calc_total_number_of_files_to_be_convertedToEsriGrid(DateTime start, DateTime stop)
        {
            int count = 0;
            DateTime convertDt = start;
            while (convertDt <= stop)
            {
                convertDt = convertDt.AddHours(1);
                count++;
            }

            return count;
        }

        //BELDAZA - INFO: HILFSMETHODE UM DOWNLOAD BIS ZU KONVERTIERUNG IN
        //             DIE ORDNERSTRUKTUR DES PANTA RHEI RAUM TIMEVIEW MIT
        //             RADOLAN-FILE-STRING ZU ERSTELLEN
        void CreateFolderStructure(string directoryRadolanFiles, string directoryEsriGridFiles, DateTime start, DateTime end)
        {
            // Dropping the time of day makes the loop include the end's day: a span from 23:50 to
            // 00:50 of the next day creates both days. CreateDirectory also creates the year
            // folder and does nothing for folders that already exist.
            DateTime first = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
            DateTime last = new DateTime(end.Year, end.Month, end.Day, 0, 0, 0);

            DateTime shifter = first;
            while (shifter <= last)
            {
                //Für PantaRheiRaum Raster Time Layer
                Directory.CreateDirectory(directoryRadolanFiles + shifter.ToString("yyyy") + Path.DirectorySeparatorChar + shifter.ToString("yyyy_MM_dd"));

                //Für BELDAZA Raster
                Directory.CreateDirectory(directoryEsriGridFiles + shifter.ToString("yyyy") + Path.DirectorySeparatorChar + shifter.ToString("yyyy_MM_dd"));

                shifter = shifter.AddDays(1);
            }
        }

        //BELDAZA - INFO: Zugriffsmethode zur Abfrage beim Auslesen der TAR-Datei
        String ReturnFullRadolanFilepath(string directoryRadolanFiles, DateTime dt)
        {
            //Für BELDAZA Raster
            return (directoryRadolanFiles + dt.ToString("yyyy") + Path.DirectorySeparatorChar + dt.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + getRadolanString_5_FileName_radolan_binary(dt));
        }

        //BELDAZA - INFO: Nummerische Bestimmung der fehlenden Tage im Verzeichnis pro Monat
        //BELDAZA - EXP: Ein Radolan Objekt enthält einen Zeitraum pro Monatsebene, damit in der Loadmethode nicht alle 
        //            Files geladen werden müssen 
        Tuple<int, int, Tuple<DateTime, DateTime>[]>[] GetTimespansFromMissingRadolanFiles(DateTime start, DateTime stop, bool returnAll)
        {
            //BELDAZA - EXP: liste enhält jahr/monat/zeiträume
            List<Tuple<int, int, Tuple<DateTime, DateTime>[]>> listMonth = new List<Tuple<int, int, Tuple<DateTime, DateTime>[]>>();
            
            //BELDAZA - EXP: listTimespan wird pro monat gefüllt, nach jedem Monat komplett gespeichert und geleert
            List<Tuple<DateTime, DateTime>> listTimespan = new List<Tuple<DateTime, DateTime>>();

            //BELDAZA - EXP: aktueller monat start zum steuern der monatsweisen listentrennung
            int currentMonth = start.Month;

            // Walks the range hour by hour. Runs of consecutive missing hours, or all hours when
            // returnAll is set, are grouped into (begin, end) spans per calendar month, and months
            // without such hours are left out. Example: if 11:50, 12:50 and 14:50 are missing but
            // 13:50 exists, the month gets (11:50, 12:50) and (14:50, 14:50).
            int currentYear = start.Year;

            // DateTime.MinValue marks that no span is open; begin and end are always cleared
            // together.
            DateTime begin = DateTime.MinValue;
            DateTime end = DateTime.MinValue;

            //BELDAZA - INFO: Prüfung aller Files zwischen Start-Datum und Stop-Datum
            for (DateTime x = start; x <= stop; x = x.AddHours(1))
            {
                // MONTHS DO NOT MATCH -> START NEW LIST
                if (x.Month != currentMonth)
                {
                    // TIME-CHECK: add timestamp to list if timestamp is open (this was not concidered by the following loop because it did not finish)
                    if (begin != DateTime.MinValue)
                    {
                        // A month change closes the open span at the last hour of the previous
                        // month, so no span crosses a month boundary.
                        listTimespan.Add(new Tuple<DateTime, DateTime>(begin, end));
                        begin = DateTime.MinValue;
                        end = DateTime.MinValue;
                    }

                    // MONTHS-CHECK: add item to month-list only if list contains something
                    if (listTimespan.Count > 0)
                    {
                        // Uses the previous month's year and month, which are updated only after
                        // this.
                        listMonth.Add(new Tuple<int, int, Tuple<DateTime, DateTime>[]>(currentYear, currentMonth, listTimespan.ToArray()));
                    }

                    // Safe to clear, because ToArray has already copied the spans into the group.
                    listTimespan.Clear();

                    // starting new month
                    currentYear = x.Year;
                    currentMonth = x.Month;
                }

                // TIME-CHECK INCREMENT: INCREMENT TIMESTAMP (SINGLE TIMESTAMP IF NO CONSEQUENT MISSING RADOLAN GRID IS FOUND, 
                //                                            TIME PERIOD BETWEEN THIS AND NEXT TIMESTAMP ELSE)
                if (!File.Exists(getRadolanString_5_FileName_radolan_binary_whole_Path(x)) | returnAll)
                {
                    // The condition above uses "|", so File.Exists runs for every hour even when
                    // returnAll already decides. Only the first hour of a run sets begin.
                    if (begin == DateTime.MinValue)
                    {
                        begin = x;
                    }

                    // The end follows each further missing hour of the run.
                    end = x;
                }
                // NEW TIMESPAN SHOULD BE ADDED -- TIME-CHECK INCREMENT
                else
                {
                    // An existing file ends the open run and stores it as one span.
                    if (begin != DateTime.MinValue)
                    {
                        // ADDING PROCESSED TIMESPAN
                        listTimespan.Add(new Tuple<DateTime, DateTime>(begin, end));

                        // RESETING TIMESTAMPS
                        begin = DateTime.MinValue;
                        end = DateTime.MinValue;
                    }
                }
            }

            // ADDING REMAINING TIMESPAN
            if (begin != DateTime.MinValue)
            {
                // The last run reaches up to stop and is closed here; the last month's group is
                // added next.
                listTimespan.Add(new Tuple<DateTime, DateTime>(begin, end));
            }

            // ADDING REMINING RADOLAN GRIDS OF LAST MONTH (IF SETET)
            if (listTimespan.Count > 0)
            {
                listMonth.Add(new Tuple<int, int, Tuple<DateTime, DateTime>[]>(currentYear, currentMonth, listTimespan.ToArray()));
            }

            return listMonth.ToArray();
        }

        #region Open Test-Section
        /// <summary>
        /// The TEST button is hidden in the designer. Exceptions from Test are shown in a message
        /// box.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                Test();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Converts files with its own converter and mapping, independent of the settings. The
        /// chosen folder only supplies file names: each name yields an hour, and that hour's grid
        /// is loaded from directoryRadolanFiles under its year and day folders.
        /// </summary>
        void Test()
        {
            // convert raster for panta rei raum
            string directoryRadolanFiles = @"D:\XXXXXXXXXXXXXXXXXXXXXXXXXX\Radolan\";
            string directoryEsriGridFiles = @"D:\XXXXXXXXXXXXXXXXXXXXXXXXXX\BeldaZaRaster\";
            string pathToEsriDisaggregationMap = @"D:\XXXXXXXXXXXXXXXXXXXXXXXXXX\radolan_m.xml";

            RadolanToEsriGridConverter _converter = new RadolanToEsriGridConverter(directoryEsriGridFiles, pathToEsriDisaggregationMap);
            
            // One Progress object serves both the mapping load and every save here, with no
            // handlers attached.
            Progress loadMapping = new Progress();
            _converter.ReadMapping(ref loadMapping);

            // irgendein ordner, alle Files werden konvertiert
            FolderBrowserDialog _o = new FolderBrowserDialog();

            if (_o.ShowDialog() == DialogResult.OK)
            {
                List<DateTime> dates = new List<DateTime>();

                foreach (var filepath in Directory.EnumerateFiles(_o.SelectedPath, "*.*", SearchOption.AllDirectories).ToList())
                {
                    FileInfo file = new FileInfo(filepath);

                    // BEISPIEL FÜR SLICE RADOLAN-FILENAME
                    //            1         2
                    //  012345678901234567890123456789
                    //  raa01-rw_10000-0902020050-dwd---bin.gz
                    //  raa01-rw_10000-1109302050-dwd---bin
                    string subfilename = file.Name.Substring(15, 10);
                    // The 10 characters after the 15-character prefix "raa01-rw_10000-" are
                    // yyMMddHH plus the minute. They become "20yy/MM/dd HH:50:00" and are parsed
                    // with the current culture. A name shorter than 25 characters makes Substring
                    // throw, which aborts the whole run.
                    string datestring = "20" + subfilename.Substring(0, 2) + "/" + subfilename.Substring(2, 2) + "/" + subfilename.Substring(4, 2) + " " + subfilename.Substring(6, 2) + ":50:00";

                    dates.Add(DateTime.Parse(datestring));
                }

                foreach (var dt in dates)
                {
                    // Builds the path with literal backslashes, like
                    // getRadolanString_5_FullFileName.
                    var grid = new RadolanGrid(directoryRadolanFiles + dt.ToString("yyyy") + "\\" + dt.ToString("yyyy_MM_dd") + "\\" + getRadolanString_5_FileName_radolan_binary(dt));
                    _converter.SaveEsriGrid(grid, ref loadMapping);
                }

                MessageBox.Show("Fertig");
            }
        }
        #endregion

        /// <summary>
        /// Closes the form without the confirmation that btnClose asks for.
        /// </summary>
        private void menu_file_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Pause and continue both start hidden and disabled in the designer. This swaps their
        /// enabled states and cancels m_cancelTokenSource. A CancellationTokenSource cannot be
        /// un-cancelled.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling Process
                btnPause.Enabled = false;
                btnContinue.Enabled = true;

                m_cancelTokenSource.Cancel();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Only swaps the enabled states of the two buttons back.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                btnContinue.Enabled = false;
                btnPause.Enabled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Processes one hour per tick. The timer is stopped first, so no tick arrives while the
        /// hour is checked or processed; it starts again only after the task has run or failed.
        /// When the hour is not yet on the server, m_dtService stays and the next tick retries it,
        /// so the service takes the hours in order.
        /// </summary>
        private void timer_DownloadService_Tick(object sender, EventArgs e)
        {
            this.timer_DownloadService.Stop();
            // For archive years this URL is the monthly archive, so the hour counts as available
            // as soon as that archive exists.
            var testURL = getRadolanString_1_URL(m_dtService, m_radolanFilesCorrectlyDeployed);
            m_internetConnectionEstablished = Download.IsFileAvailable(testURL, m_webProxy);

            if (m_internetConnectionEstablished)
            {
                TaskFactory factory = new TaskFactory();
                factory.StartNew(new Action(() =>
                {
                    // The hour is copied before m_dtService moves on, so the task works on a fixed
                    // value; a failed hour is therefore not retried.
                    DateTime localTimestamp = m_dtService;
                    m_dtService = m_dtService.AddHours(1);

                    m_progress.RESET_PROGRESS();
                    // A one-hour span with download, unpacking and conversion all switched on,
                    // whatever m_toolMode is.
                    this.StartRadolanDownload(localTimestamp, localTimestamp, true, true, true);
                    m_progress.PROGRESS_FINISHED_WHOLE();

                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.timer_DownloadService.Start();
                    });

                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.timer_DownloadService.Enabled = true;
                    });

                }))
                .ContinueWith(t =>
                {
                    // Logs the failure and restarts the timer, which then goes on with the next
                    // hour.
                    BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader)).LogError(t.Exception);
                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.timer_DownloadService.Start();
                    });
                }, TaskContinuationOptions.OnlyOnFaulted);
            }
            else
            {
                timer_DownloadService.Start();
            }
        }

        /// <summary>
        /// Validate DateTime Values from UI. OnlyValues like "2012/01/01 13:50 Uhr" are valuable, all
        /// other values are invalid.
        /// </summary>
        /// <returns>Return true if valid.</returns>
        bool ValidateDateTimeValues()
        {
            // Truncate seconds
            dtStart.Value = new DateTime(dtStart.Value.Year, dtStart.Value.Month, dtStart.Value.Day, dtStart.Value.Hour, 50, 0);
            // Both values move to minute 50 of their hour before the comparison, matching the file
            // stamps.
            dtEnd.Value = new DateTime(dtEnd.Value.Year, dtEnd.Value.Month, dtEnd.Value.Day, dtEnd.Value.Hour, 50, 0);

            if (dtStart.Value > dtEnd.Value)
            {
                MessageBox.Show("Startdatum ist größer als Enddatum.", "Radolan Downloader kann nicht starten.");
                return false;
            }

            // Compared with local now after the move to minute 50. At 14:20, any time in the 14:00
            // hour becomes 14:50 and is rejected, while 13:xx becomes 13:50 and passes. Unlike
            // ValidateConfigDate, no three-hour margin applies here.
            if (dtStart.Value > DateTime.Now || dtEnd.Value > DateTime.Now)
            {
                MessageBox.Show("Radolan Daten werden nur für die Vergangenheit bereitgestellt.", "Radolan Downloader kann nicht starten");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on the UI thread once per second (1000 ms in the designer) and carries the units
        /// upward: a tick at 59 s sets seconds to 0 and adds a minute. Days are counted but not
        /// shown, so after 24 hours the display starts again at 00 h.
        /// </summary>
        private void Timer_ElapsedTime_Tick(object sender, EventArgs e)
        {
            // DURATION
            t_seconds++;

            if (t_seconds == 60)
            {
                t_seconds = 0;
                t_minutes++;
            }

            if (t_minutes == 60)
            {
                t_minutes = 0;
                t_hours++;
            }

            if (t_hours == 24)
            {
                t_hours = 0;
                t_days++;
            }

            this.lblElapsedTime.Invoke((MethodInvoker)delegate()
            {
                // For example, 3 h, 5 min and 7 s show as "03 h : 05 min : 07 s".
                this.lblElapsedTime.Text = t_hours.ToString("00") + " h : " + t_minutes.ToString("00") + " min : " + t_seconds.ToString("00") + " s";
            });
        }

        /// <summary>
        /// Asks for confirmation, then disposes the form and ends the process, which also ends any
        /// running download task.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Wollen Sie das Radolan Download Service Tool\n wirklich beenden?", "Radolan Download Service beenden?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            this.Dispose();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// When minimized, the window leaves the taskbar and the tray icon shows its balloon for
        /// 3000 ms; the designer already makes the icon visible at startup.
        /// </summary>
        private void FrmRadolanDownloader_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                trayIcon.Visible = true;
                trayIcon.ShowBalloonTip(3000);
                this.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Restores the window and hides the icon until the next minimize.
        /// </summary>
        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.trayIcon.Visible = false;
            this.ShowInTaskbar = true;
        }

        /// <summary>
        /// The constructor cannot cancel showing the form, so a failed construction exits here as
        /// soon as the form loads.
        /// </summary>
        private void FrmRadolanDownloader_Load(object sender, EventArgs e)
        {
            if (m_exitRadolanDownloaderBecauseError)
                System.Environment.Exit(0); 
        }

        /// <summary>
        /// Starts the label's own text with Process.Start, so the target is whatever Text holds.
        /// </summary>
        private void lblLinkLabel_RadolanSource_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(((LinkLabel)sender).Text);
        }

        /// <summary>
        /// Opens the help file from HelpFileProvider at a fixed topic id, passed as a string for
        /// HelpNavigator.TopicId.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            string helpID = 1550.ToString();
            Help.ShowHelp(this, HelpFileProvider.Instance.HelpFilePath, HelpNavigator.TopicId, helpID);
        }
    }
}
