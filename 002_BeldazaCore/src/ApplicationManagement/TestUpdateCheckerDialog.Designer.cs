using System.Windows.Forms;

namespace Beldaza.Core.ApplicationManagement
{
    partial class TestUpdateCheckerDialog
    {
        private System.ComponentModel.IContainer components;
        private TextBox txtTargetUrl;
        private Label lblUrlPath;
        private Button btnCancel;
        private Button btnStart;
        private Label lblIntroduction;
        private Label lblConditionPrompt;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtTargetUrl = new System.Windows.Forms.TextBox();
            this.lblUrlPath = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.lblIntroduction = new System.Windows.Forms.Label();
            this.lblConditionPrompt = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtTargetUrl
            // 
            this.txtTargetUrl.Location = new System.Drawing.Point(75, 83);
            this.txtTargetUrl.Name = "txtTargetUrl";
            this.txtTargetUrl.Size = new System.Drawing.Size(298, 20);
            this.txtTargetUrl.TabIndex = 0;
            // 
            // lblUrlPath
            // 
            this.lblUrlPath.AutoSize = true;
            this.lblUrlPath.Location = new System.Drawing.Point(13, 84);
            this.lblUrlPath.Name = "lblUrlPath";
            this.lblUrlPath.Size = new System.Drawing.Size(56, 13);
            this.lblUrlPath.TabIndex = 1;
            this.lblUrlPath.Text = "Test URL:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(298, 119);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStart.Location = new System.Drawing.Point(217, 119);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblIntroduction
            // 
            this.lblIntroduction.AutoSize = true;
            this.lblIntroduction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIntroduction.Location = new System.Drawing.Point(12, 9);
            this.lblIntroduction.Name = "lblIntroduction";
            this.lblIntroduction.Size = new System.Drawing.Size(348, 13);
            this.lblIntroduction.TabIndex = 4;
            this.lblIntroduction.Text = "Use this dialog for testing the Example update checker function.";
            // 
            // lblConditionPrompt
            // 
            this.lblConditionPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConditionPrompt.Location = new System.Drawing.Point(12, 31);
            this.lblConditionPrompt.Name = "lblConditionPrompt";
            this.lblConditionPrompt.Size = new System.Drawing.Size(361, 39);
            this.lblConditionPrompt.TabIndex = 5;
            this.lblConditionPrompt.Text = "This dialog can only be reached by setting a environment variable \"HE7intern = 1\".";
            // 
            // TestUpdateCheckerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 154);
            this.Controls.Add(this.lblConditionPrompt);
            this.Controls.Add(this.lblIntroduction);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblUrlPath);
            this.Controls.Add(this.txtTargetUrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestUpdateCheckerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test Update Checker";
            this.Load += new System.EventHandler(this.TestUpdateChecker_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
