using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Beldaza.Extension.Properties;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Extension.Utils
{
    /// <summary>Class responsible for starting Beldaza process</summary>
    public class ProcessStarter
    {
        /// <summary>beldaza application context</summary>
        private readonly IBeldazaApplicationContext applicationContext;

        /// <summary>Name of the process that is going to be started</summary>
        protected string ProgramName { get; private set; }

        /// <summary>Arguments of the process that is going to be started</summary>
        protected string ProgramArgs { get; private set; }

        /// <summary>Process</summary>
        private readonly Process process = new Process();

        /// <summary>
        /// programArgs defaults to an empty string, so the process starts with no arguments.
        /// </summary>
        public ProcessStarter(IBeldazaApplicationContext appContext, string programName, string programArgs = "")
        {
            applicationContext = appContext;
            ProgramName = programName;
            ProgramArgs = programArgs;
        }

        /// <summary>
        /// Start process
        /// </summary>
        public void Start()
        {
            try
            {
                // A running process is matched by file name without extension, so any process of
                // that name counts, wherever it was started from.
                if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ProgramName)).Length > 0)
                {
                    applicationContext.ShowInfoMessage(string.Format(Resources.PROCESS_ALREADY_RUNNING, ProgramName));
                    return;
                }

                // The program is resolved next to the assembly that called Start, not the working
                // directory.
                var location = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);

                process.StartInfo.Arguments = ProgramArgs;
                process.StartInfo.FileName = Path.Combine(location, ProgramName);
                // No handler is attached to Exited here, so ProcessExited is not reached through
                // this method.
                process.EnableRaisingEvents = true;
                process.Start();
            }
            catch (Exception exception)
            {
                applicationContext.ShowErrorMessage(exception.Message);
            }
        }

        /// <summary>
        /// Process exited handling method
        /// </summary>
        /// <param name="sender">Process</param>
        /// <param name="e">Arguments</param>
        private void ProcessExited(object sender, EventArgs e)
        {
            applicationContext.ShowInfoMessage(string.Format(Resources.PROCESS_EXITED, ProgramName));
        }
    }
}
