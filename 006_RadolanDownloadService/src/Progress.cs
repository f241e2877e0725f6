/*
 * Holds the state of a three-phase job (download, unzip and a last step) and tells subscribers
 * through OnProgressChanged whenever a status field or counter changes. Each phase has a count, a
 * total, a skipped count and an in-file percent. Setting any of them recomputes every phase total
 * and their plain average in Total_percentage. The PROGRESS_FINISHED methods force phases to 100,
 * RESET_PROGRESS zeroes most fields, and the CALL_ methods let the worker raise the completion
 * events.
 */
using System;
using System.Windows.Forms;

namespace RadolanDownloadService
{
	public class Progress
	{
		/// <summary>
		/// Raised by every setter except Total_percentage, by RESET_PROGRESS and by each
		/// PROGRESS_FINISHED method. Handlers run synchronously on the caller's thread.
		/// </summary>
		public event ProgressChanged OnProgressChanged;
		public event DownloadCompleted OnDownloadCompleted;
		public event UnzipCompleted OnUnzipCompleted;
		/// <summary>
		/// Uses the ConvertToEsriGridCompleted delegate type and is raised only through
		/// CALL_OnExecutingLastStepCompleted.
		/// </summary>
		public event ConvertToEsriGridCompleted OnExecutingLastStepCompleted;

		public delegate void ProgressChanged();
		public delegate void DownloadCompleted();
		public delegate void UnzipCompleted();
		public delegate void ConvertToEsriGridCompleted();

		public enum CurrentlyRunningProcess
		{
			Loading,
			Ready,
			Download,
			Unzip,
			ConvertToEsriGrid,
			GenerateRadolanRainSeries,
			StandbyMode,
			Busy,
			Done
		};

		private CurrentlyRunningProcess m_currentProcess;
		private string m_currentFileName;
		private DateTime m_currentDateTime;
		private double m_totalPercentage;

		private int m_downloadCurrentCount;
		private int m_downloadCurrentSkipped;
		private int m_downloadTotalCount;
		private double m_downloadCurrentPercent;
		private double m_downloadTotalPercent;

		private int m_unzipCurrentCount;
		private int m_unzipTotalCount;
		private int m_unzipCurrentSkipped;
		private double m_unzipCurrentPercent;
		private double m_unzipTotalPercent;

		private double m_readingRadolanToEsriMappingPercent;

		private int m_executingLastStepCurrentCount;
		private int m_executingLastStepCurrentSkipped;
		private int m_executingLastStepTotalCount;
		private double m_executingLastStepCurrentPercent;
		private double m_executingLastStepTotalPercent;

		public CurrentlyRunningProcess CurrentProcess
		{
			get { return m_currentProcess; }
			set { m_currentProcess = value; CALL_ON_PROGRESS_CHANGED(); }
		}
		/// <summary>
		/// Maps the current state to a German status text for display. Values outside the enum fall
		/// through to the default text.
		/// </summary>
		public string GetRunningProcessString()
		{
			switch (m_currentProcess)
			{
				case CurrentlyRunningProcess.Loading: return "Laden";
				case CurrentlyRunningProcess.Ready: return "Bereit.";
				case CurrentlyRunningProcess.Download: return "Lade Radolan Datei herunter.";
				case CurrentlyRunningProcess.Unzip: return "Entzippe / dekomprimiere Datei.";
				case CurrentlyRunningProcess.ConvertToEsriGrid: return "Transformiere Radolan zu BELDAZA-Raster Datei.";
				case CurrentlyRunningProcess.GenerateRadolanRainSeries: return "Erzeuge Radolan-Regenreihe... ";
				case CurrentlyRunningProcess.StandbyMode: return "Bereitschaftsmodus: Warte auf neue Radolan Daten...";
				case CurrentlyRunningProcess.Busy: return "Beschäftigt...";
				case CurrentlyRunningProcess.Done: return "Fertig.";
				default: return "Unbekannter Zustand";
			}
		}
		public string CurrentFileName
		{
			get { return m_currentFileName; }
			set { m_currentFileName = value; CALL_ON_PROGRESS_CHANGED(); }
		}
		public DateTime CurrentDateTime
		{
			get { return m_currentDateTime; }
			set { m_currentDateTime = value; CALL_ON_PROGRESS_CHANGED(); }
		}
		public double Total_percentage
		{
			get { return m_totalPercentage; } 
			// Unlike the other setters, this one raises no change event.
			private set { m_totalPercentage = value; }
		}

		public int DownloadCurrentCount
		{
			get { return m_downloadCurrentCount; }
			// Like every count and percent setter below, this recomputes all three phase totals
			// and the overall average, then notifies.
			set { m_downloadCurrentCount = value; CalculateNewPercentTotal(); }
		}
		public int DownloadCurrentSkipped
		{
			get { return m_downloadCurrentSkipped; }
			set { m_downloadCurrentSkipped = value; CalculateNewPercentTotal(); }
		}
		public int DownloadTotalCount
		{
			get { return m_downloadTotalCount; }
			set { m_downloadTotalCount = value; CalculateNewPercentTotal(); }
		}
		public double DownloadCurrentPercent
		{
			get { return m_downloadCurrentPercent; }
			set { m_downloadCurrentPercent = value; CalculateNewPercentTotal();	}
		}
		public double DownloadTotalPercent
		{
			get { return m_downloadTotalPercent; }
		}

		public int UnzipCurrentCount
		{
			get { return m_unzipCurrentCount; }
			set { m_unzipCurrentCount = value; CalculateNewPercentTotal(); }
		}
		public int UnzipTotalCount
		{
			get { return m_unzipTotalCount; }
			set { m_unzipTotalCount = value; CalculateNewPercentTotal(); }
		}
		public int UnzipCurrentSkipped
		{
			get { return m_unzipCurrentSkipped; }
			set { m_unzipCurrentSkipped = value; CalculateNewPercentTotal(); }
		}
		public double UnzipCurrentPercent
		{
			get { return m_unzipCurrentPercent; }
			set { m_unzipCurrentPercent = value; CalculateNewPercentTotal(); }
		}
		public double UnzipTotalPercent
		{
			get { return m_unzipTotalPercent; }
		}
		public double ReadingRadolanToEsriMappingPercent
		{
			get { return m_readingRadolanToEsriMappingPercent; }
			set { m_readingRadolanToEsriMappingPercent = value; CALL_ON_PROGRESS_CHANGED(); }
		}
		public int ExecutingLastStepCurrentCount
		{
			get { return m_executingLastStepCurrentCount; }
			set { m_executingLastStepCurrentCount = value; CalculateNewPercentTotal(); }
		}
		public int ExecutingLastStepCurrentSkipped
		{
			get { return m_executingLastStepCurrentSkipped; }
			set { m_executingLastStepCurrentSkipped = value; CalculateNewPercentTotal(); }
		}
		public int ExecutingLastStepTotalCount
		{
			get { return m_executingLastStepTotalCount; }
			set { m_executingLastStepTotalCount = value; CalculateNewPercentTotal(); }
		}
		public double ExecutingLastStepCurrentPercent
		{
			get { return m_executingLastStepCurrentPercent; }
			set { m_executingLastStepCurrentPercent = value; CalculateNewPercentTotal(); }
		}
		public double ExecutingLastStepTotalPercent
		{
			get { return m_executingLastStepTotalPercent; }
		}


		private void CalculateNewPercentTotal()
		{
			m_downloadTotalPercent = CalculatePercentTotal(m_downloadTotalCount, 
				m_downloadCurrentCount, 
				m_downloadCurrentSkipped, m_downloadCurrentPercent);
			m_unzipTotalPercent = CalculatePercentTotal(m_unzipTotalCount, 
				m_unzipCurrentCount, 
				m_unzipCurrentSkipped, m_unzipCurrentPercent);
			m_executingLastStepTotalPercent = CalculatePercentTotal(m_executingLastStepTotalCount,
				m_executingLastStepCurrentCount, 
				m_executingLastStepCurrentSkipped, m_executingLastStepCurrentPercent);
			// Each phase counts equally: download 100, unzip 50 and last step 0 give 50.
			m_totalPercentage = (m_downloadTotalPercent + m_unzipTotalPercent + m_executingLastStepTotalPercent) / 3;
			CALL_ON_PROGRESS_CHANGED();
		}

		private double CalculatePercentTotal(int totalCount, int currentCount, int skipped, double currentPercentage)
		{
			int workingCount = currentCount + skipped;

			// With fewer than two items, the phase progress is simply the in-file percent of the
			// single file.
			if (totalCount < 2) return currentPercentage;

			// For total 4, current 1, skipped 1 and in-file 50: countPercent = 25 * 2 = 50, and
			// currentPercent = 20 * 0.5 = 10.
			double countPercent = (100.0 / totalCount) * workingCount;

			double currentPercent = (100.0 / (totalCount + 1)) * (currentPercentage / 100);
			
			// The in-file share is used only for this cap, so the result is countPercent unless
			// the sum passes 100. With total 4, four done and 50 in-file, 100 + 10 > 100 gives
			// 100. In the example above the sum of 60 stays under the cap, so 50 is returned.
			if (countPercent + currentPercent > 100.0)
				return 100.0;
			
			return countPercent;
		}

		private void CALL_ON_PROGRESS_CHANGED()
		{
			if (null != OnProgressChanged) OnProgressChanged();
		}
		public void CALL_OnDownloadCompleted()
		{
			if (null != OnDownloadCompleted) OnDownloadCompleted();
		}
		public void CALL_OnUnzipCompleted()
		{
			if (null != OnUnzipCompleted) OnUnzipCompleted();
		}
		public void CALL_OnExecutingLastStepCompleted()
		{
			if (null != OnExecutingLastStepCompleted) OnExecutingLastStepCompleted();
		}



		/// <summary>
		/// Writes 100 into both caller fields through ref; the overall total is not recomputed
		/// here.
		/// </summary>
		private void PROGRESS_FINISHED(ref double currentPercent, ref double totalPercent)
		{
			currentPercent = 100.0;
			totalPercent = 100.0;
		}
		public void PROGRESS_FINISHED_DOWNLOAD()
		{
			// A later count or percent setter recomputes the phase totals from the counters, which
			// can replace this forced 100.
			PROGRESS_FINISHED(ref m_downloadCurrentPercent, ref m_downloadTotalPercent);
			CALL_ON_PROGRESS_CHANGED();
		}
		public void PROGRESS_FINISHED_UNZIP()
		{
			PROGRESS_FINISHED(ref m_unzipCurrentPercent, ref m_unzipTotalPercent);
			CALL_ON_PROGRESS_CHANGED();
		}
		public void PROGRESS_FINISHED_EXECUTING_LAST_STEP()
		{
			PROGRESS_FINISHED(ref m_executingLastStepCurrentPercent, ref m_executingLastStepTotalPercent);
			CALL_ON_PROGRESS_CHANGED();
		}
		public void PROGRESS_FINISHED_WHOLE()
		{
			PROGRESS_FINISHED_DOWNLOAD();
			PROGRESS_FINISHED_UNZIP();
			PROGRESS_FINISHED_EXECUTING_LAST_STEP();
			// This is set after the three change notifications and raises none itself, so handlers
			// called during them still read the previous overall total.
			Total_percentage = 100.0;
		}

		/// <summary>
		/// Clears the file name, the overall total, and each phase's counts, totals and percents.
		/// The skipped counters, process state, date/time and mapping percent keep their values.
		/// </summary>
		public void RESET_PROGRESS()
		{
			m_currentFileName = "";
			m_totalPercentage = 0;

			m_downloadCurrentCount = 0;
			m_downloadTotalCount = 0;
			m_downloadCurrentPercent = 0;
			m_downloadTotalPercent = 0;

			m_unzipCurrentCount = 0;
			m_unzipTotalCount = 0;
			m_unzipCurrentPercent = 0;
			m_unzipTotalPercent = 0;

			m_executingLastStepCurrentCount = 0;
			m_executingLastStepTotalCount = 0;
			m_executingLastStepCurrentPercent = 0;
			m_executingLastStepTotalPercent = 0;
			CALL_ON_PROGRESS_CHANGED();
		}

		public Progress()
		{
			// No handlers are attached yet, so the notification at the end of the reset has no
			// effect here.
			RESET_PROGRESS();
		}

	}
}
