/*
 * A top-most progress dialog with a title, a message, an optional percentage label and a progress
 * bar. Callers report steps through changeMessage, which moves to the UI thread, updates the
 * labels and the bar, and closes the form once the step equals the total passed to the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RadolanDownloadService
{
	public class FrmCustomLoader : Form
	{
		private int m_TotalStepCount;

		private ControlUpdater m_ControlUpdater = new ControlUpdater();

		private IContainer components;
		private Label lblMessage;
		private ProgressBar progressBar1;
		private Label lblTitle;
		private Panel pnlBorder;
		private Panel pnlContent;
		private Button btnShowHideSpoiler;
		private Label lblPercent;

		public FrmCustomLoader(string title, string message, bool showPercent, int totalStepCount)
		{
			InitializeComponent();

			Text                 = title;
			lblTitle.Text        = title;
			lblMessage.Text      = message;
			lblPercent.Visible   = showPercent;
			m_TotalStepCount     = totalStepCount;

			UPDATE();
		}

		/// <param name="message">message text</param>
		/// <param name="currentStep">current step... his value will be calculated to the percent</param>
		public void changeMessage(string message, int currentStep)
		{
			if (InvokeRequired)
			{
				Invoke(new Action<string, int>(changeMessage), message, currentStep);
				return;
			}

			m_ControlUpdater.Update_TEXT(this, ref lblMessage, message);
			m_ControlUpdater.Update_TEXT(this, ref lblPercent, calculatePercent(currentStep));
			UPDATE();

			// Only an exact match closes the form. With a total of 4, step 4 shows 100.00% and
			// closes, while a step that jumps past 4 leaves the form open.
			if (currentStep == m_TotalStepCount)
			{
				Close();
			}
		}

		private string calculatePercent(int currentStep)
		{
			try
			{
				// A total of 4 and step 1 give 25, which also sets the bar and is shown as
				// "25.00%". A total of 0 gives infinity or NaN, and a value above the bar's
				// default maximum of 100 is rejected, so either one throws and "ERROR %" is
				// returned.
				double p = (100.0 / m_TotalStepCount) * currentStep;
				progressBar1.Value = Convert.ToInt32(p);
				return string.Format("{0:F2}%", p);
			}
			catch
			{
				return "ERROR %";
			}
		}

		public void UPDATE()
		{
			Refresh();
		}

		public void Done()
		{
			Close();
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
			lblMessage = new Label();
			progressBar1 = new ProgressBar();
			lblTitle = new Label();
			pnlBorder = new Panel();
			pnlContent = new Panel();
			btnShowHideSpoiler = new Button();
			lblPercent = new Label();
			pnlBorder.SuspendLayout();
			SuspendLayout();
			// 
			// lblMessage
			// 
			lblMessage.AutoSize = true;
			lblMessage.Location = new Point(9, 41);
			lblMessage.Name = "lblMessage";
			lblMessage.Size = new Size(41, 13);
			lblMessage.TabIndex = 0;
			lblMessage.Text = "Prüfe...";
			// 
			// progressBar1
			// 
			progressBar1.Location = new Point(12, 57);
			progressBar1.Name = "progressBar1";
			progressBar1.Size = new Size(283, 23);
			progressBar1.TabIndex = 1;
			// 
			// lblTitle
			// 
			lblTitle.AutoSize = true;
			lblTitle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
			lblTitle.Location = new Point(8, 9);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(233, 16);
			lblTitle.TabIndex = 2;
			lblTitle.Text = "Initialisiere Radolan Prozessor...";
			// 
			// pnlBorder
			// 
			pnlBorder.BackColor = Color.LightGray;
			pnlBorder.Controls.Add(pnlContent);
			pnlBorder.Location = new Point(11, 146);
			pnlBorder.Name = "pnlBorder";
			pnlBorder.Size = new Size(282, 95);
			pnlBorder.TabIndex = 3;
			// 
			// pnlContent
			// 
			pnlContent.BackColor = Color.FromArgb(224, 224, 224);
			pnlContent.Location = new Point(1, 1);
			pnlContent.Name = "pnlContent";
			pnlContent.Size = new Size(280, 93);
			pnlContent.TabIndex = 4;
			// 
			// btnShowHideSpoiler
			// 
			btnShowHideSpoiler.Location = new Point(95, 117);
			btnShowHideSpoiler.Name = "btnShowHideSpoiler";
			btnShowHideSpoiler.Size = new Size(107, 23);
			btnShowHideSpoiler.TabIndex = 4;
			btnShowHideSpoiler.Text = "v";
			btnShowHideSpoiler.UseVisualStyleBackColor = true;
			// 
			// lblPercent
			// 
			lblPercent.AutoSize = true;
			lblPercent.Location = new Point(255, 41);
			lblPercent.Name = "lblPercent";
			lblPercent.Size = new Size(21, 13);
			lblPercent.TabIndex = 5;
			lblPercent.Text = "0%";
			// 
			// FrmCustomLoader
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(312, 97);
			Controls.Add(lblPercent);
			Controls.Add(btnShowHideSpoiler);
			Controls.Add(pnlBorder);
			Controls.Add(lblTitle);
			Controls.Add(progressBar1);
			Controls.Add(lblMessage);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "FrmCustomLoader";
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Initialisiere Radolan Prozessor...";
			TopMost = true;
			pnlBorder.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion

	}
}
