/*
 * Entry point that runs the main downloader form with the command-line arguments, and prints and
 * shows any exception that escapes it.
 */
using System;
using System.Windows.Forms;

namespace RadolanDownloadService
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new FrmRadolanDownloader(args));
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
				MessageBox.Show(e.ToString());
			}
		}
	}
}
