using System;
using System.ComponentModel;
using MelvoMex.Dialogs;

namespace Beldaza.Core.Project
{
    partial class NewProjectDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewProjectDialog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnOpenFromDialog = new System.Windows.Forms.Button();
            this.txtDatabaseFilePath = new System.Windows.Forms.TextBox();
            this.lblDatabaseFilePath = new System.Windows.Forms.Label();
            this.SuspendLayout();

            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.btnOpenFromDialog, "btnOpenFromDialog");
            this.btnOpenFromDialog.Name = "btnOpenFromDialog";
            this.btnOpenFromDialog.UseVisualStyleBackColor = true;
            this.btnOpenFromDialog.Click += new System.EventHandler(this.BtnOpenFromDialogClick);

            resources.ApplyResources(this.txtDatabaseFilePath, "txtDatabaseFilePath");
            this.txtDatabaseFilePath.Name = "txtDatabaseFilePath";
            this.txtDatabaseFilePath.ReadOnly = true;

            resources.ApplyResources(this.lblDatabaseFilePath, "lblDatabaseFilePath");
            this.lblDatabaseFilePath.Name = "lblDatabaseFilePath";

            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOpenFromDialog);
            this.Controls.Add(this.txtDatabaseFilePath);
            this.Controls.Add(this.lblDatabaseFilePath);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "NewProjectDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnOpenFromDialog;
        private System.Windows.Forms.TextBox txtDatabaseFilePath;
        private System.Windows.Forms.Label lblDatabaseFilePath;
    }
}
