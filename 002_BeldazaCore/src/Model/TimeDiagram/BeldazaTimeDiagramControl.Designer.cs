namespace Beldaza.Core.Model.TimeDiagram
{
	partial class BeldazaTimeDiagramControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaTimeDiagramControl));
			this.txtDiagramId = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.txtDiagramTitle = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.gbCatchments = new System.Windows.Forms.GroupBox();
			this.ctrlCatchmentIds = new MelvoMex.Controls.ItemSelectionControl();
			this.gbPointSensors = new System.Windows.Forms.GroupBox();
			this.ctrlPointSensorIds = new MelvoMex.Controls.ItemSelectionControl();
			this.gbCatchments.SuspendLayout();
			this.gbPointSensors.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtDiagramId
			// 
			resources.ApplyResources(this.txtDiagramId, "txtDiagramId");
			this.txtDiagramId.Name = "txtDiagramId";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.imageList.Images.SetKeyName(0, "add.bmp");
			this.imageList.Images.SetKeyName(1, "delete.bmp");
			this.imageList.Images.SetKeyName(2, "movedown.bmp");
			this.imageList.Images.SetKeyName(3, "moveup.bmp");
			this.imageList.Images.SetKeyName(4, "select.bmp");
			this.imageList.Images.SetKeyName(5, "unselect.bmp");
			this.imageList.Images.SetKeyName(6, "Rename.bmp");
			this.imageList.Images.SetKeyName(7, "FindOnMap.bmp");
			this.imageList.Images.SetKeyName(8, "SelectOnMap.bmp");
			// 
			// txtDiagramTitle
			// 
			resources.ApplyResources(this.txtDiagramTitle, "txtDiagramTitle");
			this.txtDiagramTitle.Name = "txtDiagramTitle";
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// gbCatchments
			// 
			resources.ApplyResources(this.gbCatchments, "gbCatchments");
			this.gbCatchments.Controls.Add(this.ctrlCatchmentIds);
			this.gbCatchments.Name = "gbCatchments";
			this.gbCatchments.TabStop = false;
			// 
			// ctrlCatchmentIds
			// 
			this.ctrlCatchmentIds.CaptionFieldName = null;
			this.ctrlCatchmentIds.Element = null;
			resources.ApplyResources(this.ctrlCatchmentIds, "ctrlCatchmentIds");
			this.ctrlCatchmentIds.Name = "ctrlCatchmentIds";
			this.ctrlCatchmentIds.SelectedItems = null;
			this.ctrlCatchmentIds.ValueFieldName = null;
			// 
			// gbPointSensors
			// 
			resources.ApplyResources(this.gbPointSensors, "gbPointSensors");
			this.gbPointSensors.Controls.Add(this.ctrlPointSensorIds);
			this.gbPointSensors.Name = "gbPointSensors";
			this.gbPointSensors.TabStop = false;
			// 
			// ctrlPointSensorIds
			// 
			this.ctrlPointSensorIds.CaptionFieldName = null;
			this.ctrlPointSensorIds.Element = null;
			resources.ApplyResources(this.ctrlPointSensorIds, "ctrlPointSensorIds");
			this.ctrlPointSensorIds.Name = "ctrlPointSensorIds";
			this.ctrlPointSensorIds.SelectedItems = null;
			this.ctrlPointSensorIds.ValueFieldName = null;
			// 
			// BeldazaTimeDiagramControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.gbPointSensors);
			this.Controls.Add(this.gbCatchments);
			this.Controls.Add(this.txtDiagramTitle);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.txtDiagramId);
			this.Controls.Add(this.lblName);
			this.Name = "BeldazaTimeDiagramControl";
			resources.ApplyResources(this, "$this");
			this.gbCatchments.ResumeLayout(false);
			this.gbPointSensors.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox txtDiagramId;
		private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.TextBox txtDiagramTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.GroupBox gbCatchments;
		private MelvoMex.Controls.ItemSelectionControl ctrlCatchmentIds;
		private System.Windows.Forms.GroupBox gbPointSensors;
		private MelvoMex.Controls.ItemSelectionControl ctrlPointSensorIds;
	}
}
