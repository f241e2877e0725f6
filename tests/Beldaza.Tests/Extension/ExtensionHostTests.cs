using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ArcMap;
using Beldaza.Extension;
using Beldaza.Extension.Controls;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using FenteLio;
using Xunit;

namespace Beldaza.Tests.Extension
{
    /// <summary>
    /// Loads the extension in the host example's window as ArcMap.exe does, with the always refusing
    /// licence engine and the shipped default settings in a temporary application data folder. A
    /// message box is noted and closed; the licence wizard that the Licence command starts (and waits
    /// for) is ended by its process id.
    /// </summary>
    public class ExtensionHostTests
    {
        [Fact]
        public void LoadsInitialisedAndNotLicensedWithItsToolbarAndTheLicenceCommandStartsTheWizard()
        {
            var appData = TestFolder.Create("beldaza");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beldaza.xml"), Path.Combine(appData, "beldaza.xml"));
            var applicationData = new ApplicationDataFolder(appData);
            var answers = new ModalAnswers(DialogResult.OK);
            var messages = answers.Messages;
            try
            {
                var host = new MainForm();
                host.Show();
                AppRefClass application = host.ArcMapApplication;
                var extension = application.FindExtensionByCLSID(new UIDClass { Value = BeldazaExtension.PROG_ID });

                // State reads esriESDisabled until Startup has completed; the refusal stores NotLicensed.
                Assert.Empty(messages);
                Assert.Equal(esriExtensionState.esriESNotLicensed, ((IExtensionConfig)extension).State);
                Assert.False(((IBeldazaExtension)extension).License.IsLicensed());
                Assert.False(((IBeldazaExtension)extension).IsEnabled);

                var toolbar = ((CommandBarsClass)application.Document.CommandBars).Bars.Single(b => b.Definition is BeldazaMainToolbar);
                var items = Enumerable.Range(0, toolbar.Count).Select(i => toolbar[i]).ToList();
                Assert.Equal(
                    new[]
                    {
                        typeof(BeldazaMainMenu), typeof(BeldazaCreateProjectCommand), typeof(BeldazaOpenProjectCommand),
                        typeof(BeldazaChangeVisualizationModeCommand), typeof(BeldazaSettingsCommand),
                        typeof(BeldazaRasterDataSourceCombobox), typeof(BeldazaStartAnimationCommand), typeof(BeldazaLicenseCommand)
                    },
                    items.Select(i => i is CommandBarClass ? ((CommandBarClass)i).Definition.GetType() : i.Command.GetType()));
                Assert.False(items[1].Command.Enabled);
                Assert.True(items[7].Command.Enabled);

                Task<bool> wizardEnded = Task.Run(() => EndChildProcess("FenbeFen.exe"));
                items[7].Execute();
                Assert.True(wizardEnded.Result);
                Assert.Empty(messages);
                Assert.False(((IBeldazaExtension)extension).License.IsLicensed());

                host.Close();
                Assert.True(host.IsDisposed);
                Assert.Null(((IBeldazaExtension)extension).Application);
            }
            finally
            {
                answers.Dispose();
                applicationData.Dispose();
                TestFolder.Delete(appData);
            }
        }

        /// <summary>
        /// Waits up to a minute for a process of this one whose command line names the file, and ends it.
        /// </summary>
        private static bool EndChildProcess(string fileName)
        {
            var self = Process.GetCurrentProcess().Id.ToString();
            for (var waited = Stopwatch.StartNew(); waited.Elapsed < TimeSpan.FromMinutes(1); System.Threading.Thread.Sleep(200))
            {
                foreach (var folder in Directory.GetDirectories("/proc"))
                {
                    int id;
                    if (!int.TryParse(Path.GetFileName(folder), out id)) continue;
                    try
                    {
                        var stat = File.ReadAllText(Path.Combine(folder, "stat"));
                        var parent = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1];
                        if (parent != self || !File.ReadAllText(Path.Combine(folder, "cmdline")).Contains(fileName)) continue;
                        Process.GetProcessById(id).Kill();
                        return true;
                    }
                    catch (IOException)
                    {
                    }
                }
            }
            return false;
        }
    }
}
