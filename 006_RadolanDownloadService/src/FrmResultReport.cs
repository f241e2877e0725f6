/*
 * A fixed-size report window listing missing files for a time range. The constructor fills the
 * range labels, the error count and a read-only text box with one numbered line per entry. The
 * buttons copy that text to the clipboard or close the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RadolanDownloadService
{
	public class FrmResultReport : Form
	{
		/// <summary>
		/// Messages for failure codes 1 to 4. The constructor looks up code n at index n - 1, so
		/// any other code throws IndexOutOfRangeException.
		/// </summary>
		readonly string[] m_errors = {"Radolan Datei ist nicht verfügbar (auf dem FTP Server des DWD).",
									  "Radolan Datei beschädigt.",
									  "Radolan Datei ist nicht verfügbar (Nicht heruntergeladen)",
									  "Fehler während des Downloads der Datei."};
		private IContainer components;
		private RichTextBox rtxtReport;
		private Button btnCopyTextToClipboard;
		private Button btnClose;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label lblStartOfDateTimeRange;
		private Label lblEndOfDateTimeRange;
		private Label label4;
		private Label lblErrorCount;

		public FrmResultReport()
		{
			InitializeComponent();
		}

		public FrmResultReport(DateTime start, DateTime stop, Dictionary<DateTime, int> missingDateTimes)
		{
			InitializeComponent();

			lblStartOfDateTimeRange.Text = start.ToShortDateString() + "   " + start.ToShortTimeString();
			lblEndOfDateTimeRange.Text = stop.ToShortDateString() + "   " + stop.ToShortTimeString();
			int errors = missingDateTimes.Count;
			lblErrorCount.Text = errors.ToString();

			// With no entries the report shows a single message, the count turns dark green, and
			// the loop below is skipped.
			if (errors == 0)
			{
				rtxtReport.Text = "Keine Fehler";
				lblErrorCount.ForeColor = Color.DarkGreen;
				return;
			}

			int i = 1;
			foreach (var missedFile in missingDateTimes)
			{
				// An entry with hour 7 and code 2 becomes "1:\t<short date>, 07 Uhr\t\t" followed
				// by the second message. Lines follow the dictionary's enumeration order.
				string time = missedFile.Key.ToShortDateString() + ", " + missedFile.Key.Hour.ToString("00") + " Uhr";
				string err = m_errors[missedFile.Value - 1];
				rtxtReport.Text += (i++) + ":\t" + time + "\t\t" + err + "\n";
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnCopyTextToClipboard_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(rtxtReport.Text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows-Formular-Designercode

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadolanDownloadService.FrmResultReport));
			this.rtxtReport = new System.Windows.Forms.RichTextBox();
			this.btnCopyTextToClipboard = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblStartOfDateTimeRange = new System.Windows.Forms.Label();
			this.lblEndOfDateTimeRange = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblErrorCount = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// rtxtReport
			// 
			this.rtxtReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.rtxtReport.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rtxtReport.Location = new System.Drawing.Point(12, 78);
			this.rtxtReport.Name = "rtxtReport";
			this.rtxtReport.ReadOnly = true;
			this.rtxtReport.Size = new System.Drawing.Size(804, 249);
			this.rtxtReport.TabIndex = 0;
			this.rtxtReport.Text = "";
			// 
			// btnCopyTextToClipboard
			// 
			this.btnCopyTextToClipboard.Location = new System.Drawing.Point(547, 333);
			this.btnCopyTextToClipboard.Name = "btnCopyTextToClipboard";
			this.btnCopyTextToClipboard.Size = new System.Drawing.Size(163, 23);
			this.btnCopyTextToClipboard.TabIndex = 1;
			this.btnCopyTextToClipboard.Text = "In Zwischenablage kopieren";
			this.btnCopyTextToClipboard.UseVisualStyleBackColor = true;
			this.btnCopyTextToClipboard.Click += new System.EventHandler(this.btnCopyTextToClipboard_Click);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.Color.Maroon;
			this.btnClose.ForeColor = System.Drawing.Color.White;
			this.btnClose.Location = new System.Drawing.Point(716, 333);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(99, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "Schließen";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Maroon;
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(225, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "RADOLAN Ergebnisbericht";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(17, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Start:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(17, 55);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Ende:";
			// 
			// lblStartOfDateTimeRange
			// 
			this.lblStartOfDateTimeRange.AutoSize = true;
			this.lblStartOfDateTimeRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStartOfDateTimeRange.ForeColor = System.Drawing.Color.Green;
			this.lblStartOfDateTimeRange.Location = new System.Drawing.Point(56, 37);
			this.lblStartOfDateTimeRange.Name = "lblStartOfDateTimeRange";
			this.lblStartOfDateTimeRange.Size = new System.Drawing.Size(19, 13);
			this.lblStartOfDateTimeRange.TabIndex = 6;
			this.lblStartOfDateTimeRange.Text = "...";
			// 
			// lblEndOfDateTimeRange
			// 
			this.lblEndOfDateTimeRange.AutoSize = true;
			this.lblEndOfDateTimeRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblEndOfDateTimeRange.ForeColor = System.Drawing.Color.Green;
			this.lblEndOfDateTimeRange.Location = new System.Drawing.Point(56, 55);
			this.lblEndOfDateTimeRange.Name = "lblEndOfDateTimeRange";
			this.lblEndOfDateTimeRange.Size = new System.Drawing.Size(19, 13);
			this.lblEndOfDateTimeRange.TabIndex = 7;
			this.lblEndOfDateTimeRange.Text = "...";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(707, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(95, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Anzahl der Fehler: ";
			// 
			// lblErrorCount
			// 
			this.lblErrorCount.AutoSize = true;
			this.lblErrorCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblErrorCount.ForeColor = System.Drawing.Color.Maroon;
			this.lblErrorCount.Location = new System.Drawing.Point(798, 55);
			this.lblErrorCount.Name = "lblErrorCount";
			this.lblErrorCount.Size = new System.Drawing.Size(14, 13);
			this.lblErrorCount.TabIndex = 9;
			this.lblErrorCount.Text = "0";
			// 
			// FrmResultReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(831, 368);
			this.Controls.Add(this.lblErrorCount);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblEndOfDateTimeRange);
			this.Controls.Add(this.lblStartOfDateTimeRange);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnCopyTextToClipboard);
			this.Controls.Add(this.rtxtReport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmResultReport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Radolan Ergebnisbericht";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Ende des Windows-Formular-Designercodes

	}
}
