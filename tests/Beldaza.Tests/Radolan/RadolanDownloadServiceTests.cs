/*
 * In each test, radolan_testdata.py lays out hourly files in the server folder. It also writes
 * application data that points at the server's port and at the raw and raster folders. The test
 * then builds the form, sets its private controls through reflection, clicks Start and pumps
 * messages until the progress reports Done. Results are read from the ASCII grids under raster,
 * the CSV of point or catchment runs, the form's m_missingDates and the report text taken by the
 * window handler. The constructor creates the folders, redirects application data, starts the
 * server and reads its port, then sets up the window answers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RadolanDownloadService;
using Xunit;

namespace Beldaza.Tests.Radolan
{
    /// <summary>
    /// Runs the download service's jobs as its form does after a click on Start, against the
    /// stand-in download server (stubs/RadolanServer) on a folder of RADOLAN test files that
    /// radolan_testdata.py makes. Modal windows are answered by a timer of the test's thread: a file
    /// dialog gets the CSV path, a message box is noted and answered with Yes. The test's data folder
    /// takes the place of the application data folder.
    /// </summary>
    public class RadolanDownloadServiceTests : IDisposable
    {
        /// <summary>
        /// The constructor moves this up from the output folder until it reaches the folder that
        /// holds stubs/RadolanServer, so the scripts are found from there.
        /// </summary>
        private readonly string root = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string work = TestFolder.Create("radolan");
        private readonly ApplicationDataFolder applicationData;
        private readonly ModalAnswers answers;
        private readonly Process server;
        private readonly int port;
        /// <summary>
        /// Set by a test before its run; the save dialog handler types it in.
        /// </summary>
        private string csvPath;
        /// <summary>
        /// Filled by the window handler when the result report window appears.
        /// </summary>
        private string report;
        private FrmRadolanDownloader form;

        public RadolanDownloadServiceTests()
        {
            // At the file system root GetDirectoryName returns null, and Path.Combine then throws
            // ArgumentNullException.
            while (!Directory.Exists(Path.Combine(root, "stubs", "RadolanServer")))
                root = Path.GetDirectoryName(root);
            Directory.CreateDirectory(Path.Combine(work, "raw"));
            Directory.CreateDirectory(Path.Combine(work, "raster"));
            applicationData = new ApplicationDataFolder(Path.Combine(work, "appdata"));

            // The server script gets the srv folder and 0 as arguments. The first line it writes
            // to standard output is parsed below as its port.
            server = Process.Start(new ProcessStartInfo("python3", Quote(Path.Combine(root, "stubs", "RadolanServer", "radolan_server.py")) + " " + Quote(Path.Combine(work, "srv")) + " 0")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Standard error is read asynchronously and discarded, so the server does not block on
            // a full error pipe.
            server.ErrorDataReceived += delegate { };
            server.BeginErrorReadLine();
            port = int.Parse(server.StandardOutput.ReadLine());

            // Every message box is answered Yes unless answers are queued.
            answers = new ModalAnswers(DialogResult.Yes, f =>
            {
                if (f.GetType().Name == "DialogForm" && f.Visible)
                {
                    // Takes the second ComboBox whose type is exactly ComboBox, so subclasses are
                    // skipped. It types the CSV path there and clicks Save.
                    f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = csvPath;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }
                else if (f is FrmResultReport && f.Visible)
                {
                    report = f.Controls.OfType<RichTextBox>().Single().Text;
                    f.Close();
                }
            });
        }

        public void Dispose()
        {
            answers.Dispose();
            if (form != null) form.Dispose();
            server.Kill();
            server.Dispose();
            applicationData.Dispose();
            TestFolder.Delete(work);
        }

        private static string Quote(string s)
        {
            return "\"" + s + "\"";
        }

        private static string Hour(DateTime t)
        {
            // Gives hours such as 2023-07-01T02, the form the script arguments and Grid use, and
            // uses the invariant culture so de-DE or any other culture does not change it.
            return t.ToString("yyyy-MM-dd'T'HH", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// radolan_testdata.py with the given arguments; "server" and "raw" lead to this test's
        /// folders, "appdata" gets the port and the folders before its period.
        /// </summary>
        private void TestData(string kind, params string[] args)
        {
            // The kind decides the extra arguments. "appdata" gets its folder, the port and the
            // raw and raster folders; any other kind gets srv for "server" and raw otherwise.
            // Quote wraps every argument, so paths with spaces stay whole.
            var all = new List<string> { Path.Combine(root, "tests", "Beldaza.Tests", "Radolan", "radolan_testdata.py"), kind };
            if (kind == "appdata")
                all.AddRange(new[] { Path.Combine(work, "appdata"), port.ToString(), Path.Combine(work, "raw"), Path.Combine(work, "raster") });
            else
                all.Add(Path.Combine(work, kind == "server" ? "srv" : "raw"));
            all.AddRange(args);
            // A non-zero exit of the script fails the test before any form starts.
            using (Process p = Process.Start(new ProcessStartInfo("python3", string.Join(" ", all.Select(Quote))) { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        /// <summary>
        /// Starts as Program.Main does.
        /// </summary>
        private void Start(params string[] args)
        {
            form = new FrmRadolanDownloader(args);
            form.Show();
        }

        private T Field<T>(string name)
        {
            // Reads a private instance field of the current form by name. A misspelled name makes
            // GetField return null, and the call then throws.
            return (T)typeof(FrmRadolanDownloader).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void RunUntil(Func<bool> done)
        {
            // Pumps the test thread's message loop about every millisecond, so the form's timers,
            // events and modal answers get to run. It fails after 60 seconds.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "the run did not end");
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// A click on Start in single-run mode, waiting for the run's end.
        /// </summary>
        private void RunOnce()
        {
            Field<Button>("btnStart").PerformClick();
            RunUntil(() => Field<Progress>("m_progress").CurrentProcess == Progress.CurrentlyRunningProcess.Done);
        }

        private string Grid(string hour)
        {
            DateTime t = DateTime.ParseExact(hour, "yyyy-MM-dd'T'HH", CultureInfo.InvariantCulture);
            // For 2023-07-01T01 this gives raster/2023/2023_07_01/2023_07_01_01_50_sss_cccc.asc
            // under the work folder.
            return Path.Combine(work, "raster", t.ToString("yyyy"), t.ToString("yyyy_MM_dd"), t.ToString("yyyy_MM_dd_HH") + "_50_sss_cccc.asc");
        }

        private static string Number(double value)
        {
            // Formats with the current culture, so under de-DE, 21.6 becomes "21,6".
            return value.ToString(CultureInfo.CurrentCulture);
        }

        [Fact]
        public void GridRunFetchesTheMonthlyArchiveAndWritesAnAsciiGridEachHour()
        {
            // The server gets hours 00 to 03 of 2023-07-01 without hour 02, so three grids are
            // written and 02 is recorded as missing.
            TestData("server", "2023-07-01T00/2023-07-01T03", "--missing", "2023-07-01T02");
            TestData("appdata", "2023-07-01T00", "2023-07-01T03");
            Start();
            RunOnce();

            Assert.Equal("ncols          2\nnrows          2\nxllcorner       3500000.000\nyllcorner       5500000.000\ncellsize       2000.00\nNODATA_value   -9999\n105 125 \n25 45 ",
                File.ReadAllText(Grid("2023-07-01T01")));
            Assert.True(File.Exists(Grid("2023-07-01T00")) && File.Exists(Grid("2023-07-01T03")));
            Assert.False(File.Exists(Grid("2023-07-01T02")));
            // The server holds the month's archive, so the hour lacking in it counts as not downloaded.
            Assert.Equal(new Dictionary<DateTime, int> { { new DateTime(2023, 7, 1, 2, 50, 0), 3 } }, Field<Dictionary<DateTime, int>>("m_missingDates"));
            Assert.Empty(answers.Messages);
        }

        [Fact]
        public void ConversionOnlyRunConvertsTheFilesOnDisk()
        {
            TestData("server", "");
            TestData("raw", "2011-09-01T00/2011-09-01T01");
            TestData("appdata", "2011-09-01T00", "2011-09-01T01");
            Start();
            // With conversion only, the run works from the files already placed in raw.
            Field<RadioButton>("optDownloadRadolanData_NO_OnlyGridConversion").Checked = true;
            RunOnce();

            Assert.True(File.Exists(Grid("2011-09-01T00")) && File.Exists(Grid("2011-09-01T01")));
            Assert.Empty(Field<Dictionary<DateTime, int>>("m_missingDates"));
        }

        [Fact]
        public void PointSensorRunWritesDailySumsAndAClutterDayAsMissing()
        {
            TestData("server", "2011-09-01T00/2011-09-03T12", "--missing", "2011-09-01T04", "--clutter", "2011-09-02T10");
            TestData("appdata", "2011-09-01T00", "2011-09-01T01", "2011-09-01", "2011-09-03", "6");
            csvPath = Path.Combine(work, "points.csv");
            Start("-p");
            // The run starts at 04:50 on the first day, which is the hour the server lacks.
            Field<DateTimePicker>("dtStart").Value = new DateTime(2011, 9, 1, 4, 50, 0);
            // 02.09.2011 holds the clutter hour and is written as -9999 for both sensors.
            RunOnce();

            // The run's first hour is missing; the hours before the first start hour are left out.

            Assert.Equal("Time (Start hour: 6);S1;S2\n01.09.2011;" + Number(21.6) + ";" + Number(7.2) + "\n02.09.2011;-9999;-9999\n",
                File.ReadAllText(csvPath).Replace("\r", ""));
            Assert.Empty(answers.Messages);
        }

        [Fact]
        public void CatchmentRunStartedAfterTheStartHourSumsTheWeightedCellsAndAMissingHourMakesItsDayMissing()
        {
            TestData("server", "2011-09-01T00/2011-09-04T12", "--missing", "2011-09-03T10");
            TestData("appdata", "2011-09-01T00", "2011-09-01T01", "2011-09-01", "2011-09-04", "6");
            csvPath = Path.Combine(work, "catchment.csv");
            Start("-c");
            // 07:50 is after the start hour 6 given to the appdata script, so the first day is not
            // whole.
            Field<DateTimePicker>("dtStart").Value = new DateTime(2011, 9, 1, 7, 50, 0);
            // 24 hours of 0.25 mm make 6 for 02.09.2011. 03.09.2011 contains the missing 10:00
            // hour and is written as -9999.
            RunOnce();

            // 0.5 x 0.0 mm + 0.5 x 0.5 mm an hour; the first day, begun at 07:50, is not a whole day and is left out.
            Assert.Equal("Time (Start hour: 6);EZG1\n02.09.2011;" + Number(6) + "\n03.09.2011;-9999\n", File.ReadAllText(csvPath).Replace("\r", ""));
        }

        [Fact]
        public void ServiceModeFetchesTheNextHourOnTheFirstTick()
        {
            TestData("appdata", "2011-09-01T00", "2011-09-01T01");
            Start();
            // After service mode is chosen, dtStart's value is read as the hour to place on the
            // server.
            Field<RadioButton>("rdbDownloadService").Checked = true;
            DateTime hour = Field<DateTimePicker>("dtStart").Value;
            TestData("server", Hour(hour));
            Field<Button>("btnStart").PerformClick();
            // Waits for the grid and for the service timer to be enabled again, which is the state
            // after the first tick.
            RunUntil(() => File.Exists(Grid(Hour(hour))) && Field<System.Windows.Forms.Timer>("timer_DownloadService").Enabled);

            // m_dtService has moved one hour past the hour just fetched.
            Assert.Equal(hour.AddHours(1), Field<DateTime>("m_dtService"));
            Assert.Contains("105 125 \n25 45 ", File.ReadAllText(Grid(Hour(hour))));
        }

        [Fact]
        public void ReportNamesTheHourWhoseDownloadFailed()
        {
            DateTime first = DateTime.Now.AddHours(-7);
            // The hourly files of the current year need three of its hours that lie 5 to 7 hours back.
            if (first.Year != DateTime.Now.Year)
                return;
            // Only the middle hour is left out on the server, so it is the one the report must
            // name.
            TestData("server", Hour(first) + "/" + Hour(first.AddHours(2)), "--missing", Hour(first.AddHours(1)));
            TestData("appdata", Hour(first), Hour(first.AddHours(2)));
            Start();
            RunOnce();
            Field<Button>("btnShowResultReport").PerformClick();

            DateTime missing = first.AddHours(1);
            // A single report line: index 1, the date, the hour as two digits with "Uhr", and the
            // download error text.
            Assert.Equal("1:\t" + missing.ToShortDateString() + ", " + missing.Hour.ToString("00") + " Uhr\t\tFehler während des Downloads der Datei.\n", report);
            Assert.True(File.Exists(Grid(Hour(first))) && File.Exists(Grid(Hour(first.AddHours(2)))));
        }

        [Fact]
        public void LastYearsHourComesFromTheRecentFilesWhileItsMonthIsNotArchived()
        {
            // 31 December of last year at 12:00.
            string hour = (DateTime.Now.Year - 1) + "-12-31T12";
            TestData("server", hour);
            // Deletes last year's December archive, so the hour can only come from the recent
            // files.
            File.Delete(Path.Combine(work, "srv", "historical", "bin", (DateTime.Now.Year - 1).ToString(), "RW" + (DateTime.Now.Year - 1) + "12.tar.gz"));
            TestData("appdata", hour, hour);
            Start();
            RunOnce();

            Assert.Contains("105 125 \n25 45 ", File.ReadAllText(Grid(hour)));
            // Nothing is missing, because the hour was found without the archive.
            Assert.Empty(Field<Dictionary<DateTime, int>>("m_missingDates"));
        }
    }
}
