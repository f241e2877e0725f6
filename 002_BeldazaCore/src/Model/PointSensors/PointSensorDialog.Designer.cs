namespace Beldaza.Core.Model.PointSensors
{
	partial class PointSensorDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointSensorDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.gbGroundSensor = new System.Windows.Forms.GroupBox();
			this.ctrlGroundSensor = new Beldaza.Core.Model.PointSensors.GroundObservationSensorControl();
			this.btnAddGroundSensor = new System.Windows.Forms.Button();
			this.gbRemoteSensor = new System.Windows.Forms.GroupBox();
			this.ctrlRemoteSensor = new Beldaza.Core.Model.PointSensors.RemoteSensorControl();
			this.btnAddRemoteSensor = new System.Windows.Forms.Button();
			this.gbSensors = new System.Windows.Forms.GroupBox();
			this.pnlListToolbar = new System.Windows.Forms.Panel();
			this.btnDelete = new System.Windows.Forms.Button();
			this.lbItems = new System.Windows.Forms.ListBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pnlAddControls = new System.Windows.Forms.Panel();
			this.btnAddBoth = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.gbGroundSensor.SuspendLayout();
			this.gbRemoteSensor.SuspendLayout();
			this.gbSensors.SuspendLayout();
			this.pnlListToolbar.SuspendLayout();
			this.pnlAddControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.toolTip.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.toolTip.SetToolTip(this.btnOk, resources.GetString("btnOk.ToolTip"));
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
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
			// gbGroundSensor
			// 
			resources.ApplyResources(this.gbGroundSensor, "gbGroundSensor");
			this.gbGroundSensor.Controls.Add(this.ctrlGroundSensor);
			this.gbGroundSensor.Controls.Add(this.btnAddGroundSensor);
			this.gbGroundSensor.Name = "gbGroundSensor";
			this.gbGroundSensor.TabStop = false;
			this.toolTip.SetToolTip(this.gbGroundSensor, resources.GetString("gbGroundSensor.ToolTip"));
			// 
			// ctrlGroundSensor
			// 
			resources.ApplyResources(this.ctrlGroundSensor, "ctrlGroundSensor");
			this.ctrlGroundSensor.ApplicationContext = null;
			this.ctrlGroundSensor.CurrentItem = null;
			this.ctrlGroundSensor.DataDomain = null;
			this.ctrlGroundSensor.Name = "ctrlGroundSensor";
			this.toolTip.SetToolTip(this.ctrlGroundSensor, resources.GetString("ctrlGroundSensor.ToolTip"));
			// 
			// btnAddGroundSensor
			// 
			resources.ApplyResources(this.btnAddGroundSensor, "btnAddGroundSensor");
			this.btnAddGroundSensor.Name = "btnAddGroundSensor";
			this.toolTip.SetToolTip(this.btnAddGroundSensor, resources.GetString("btnAddGroundSensor.ToolTip"));
			this.btnAddGroundSensor.UseVisualStyleBackColor = true;
			// 
			// gbRemoteSensor
			// 
			resources.ApplyResources(this.gbRemoteSensor, "gbRemoteSensor");
			this.gbRemoteSensor.Controls.Add(this.ctrlRemoteSensor);
			this.gbRemoteSensor.Controls.Add(this.btnAddRemoteSensor);
			this.gbRemoteSensor.Name = "gbRemoteSensor";
			this.gbRemoteSensor.TabStop = false;
			this.toolTip.SetToolTip(this.gbRemoteSensor, resources.GetString("gbRemoteSensor.ToolTip"));
			// 
			// ctrlRemoteSensor
			// 
			resources.ApplyResources(this.ctrlRemoteSensor, "ctrlRemoteSensor");
			this.ctrlRemoteSensor.ApplicationContext = null;
			this.ctrlRemoteSensor.CurrentItem = null;
			this.ctrlRemoteSensor.DataDomain = null;
			this.ctrlRemoteSensor.Name = "ctrlRemoteSensor";
			this.toolTip.SetToolTip(this.ctrlRemoteSensor, resources.GetString("ctrlRemoteSensor.ToolTip"));
			// 
			// btnAddRemoteSensor
			// 
			resources.ApplyResources(this.btnAddRemoteSensor, "btnAddRemoteSensor");
			this.btnAddRemoteSensor.Name = "btnAddRemoteSensor";
			this.toolTip.SetToolTip(this.btnAddRemoteSensor, resources.GetString("btnAddRemoteSensor.ToolTip"));
			this.btnAddRemoteSensor.UseVisualStyleBackColor = true;
			// 
			// gbSensors
			// 
			resources.ApplyResources(this.gbSensors, "gbSensors");
			this.gbSensors.Controls.Add(this.pnlListToolbar);
			this.gbSensors.Controls.Add(this.lbItems);
			this.gbSensors.Name = "gbSensors";
			this.gbSensors.TabStop = false;
			this.toolTip.SetToolTip(this.gbSensors, resources.GetString("gbSensors.ToolTip"));
			// 
			// pnlListToolbar
			// 
			resources.ApplyResources(this.pnlListToolbar, "pnlListToolbar");
			this.pnlListToolbar.Controls.Add(this.btnDelete);
			this.pnlListToolbar.Name = "pnlListToolbar";
			this.toolTip.SetToolTip(this.pnlListToolbar, resources.GetString("pnlListToolbar.ToolTip"));
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.ImageList = this.imageList;
			this.btnDelete.Name = "btnDelete";
			this.toolTip.SetToolTip(this.btnDelete, resources.GetString("btnDelete.ToolTip"));
			this.btnDelete.UseVisualStyleBackColor = true;
			// 
			// lbItems
			// 
			resources.ApplyResources(this.lbItems, "lbItems");
			this.lbItems.FormattingEnabled = true;
			this.lbItems.Name = "lbItems";
			this.lbItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbItems.Sorted = true;
			this.toolTip.SetToolTip(this.lbItems, resources.GetString("lbItems.ToolTip"));
			// 
			// pnlAddControls
			// 
			resources.ApplyResources(this.pnlAddControls, "pnlAddControls");
			this.pnlAddControls.Controls.Add(this.btnAddBoth);
			this.pnlAddControls.Controls.Add(this.gbRemoteSensor);
			this.pnlAddControls.Controls.Add(this.gbGroundSensor);
			this.pnlAddControls.Name = "pnlAddControls";
			this.toolTip.SetToolTip(this.pnlAddControls, resources.GetString("pnlAddControls.ToolTip"));
			// 
			// btnAddBoth
			// 
			resources.ApplyResources(this.btnAddBoth, "btnAddBoth");
			this.btnAddBoth.Name = "btnAddBoth";
			this.toolTip.SetToolTip(this.btnAddBoth, resources.GetString("btnAddBoth.ToolTip"));
			this.btnAddBoth.UseVisualStyleBackColor = true;
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.toolTip.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// PointSensorDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.pnlAddControls);
			this.Controls.Add(this.gbSensors);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "PointSensorDialog";
			this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.DialogLoad);
			this.gbGroundSensor.ResumeLayout(false);
			this.gbRemoteSensor.ResumeLayout(false);
			this.gbSensors.ResumeLayout(false);
			this.pnlListToolbar.ResumeLayout(false);
			this.pnlAddControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.GroupBox gbGroundSensor;
		private System.Windows.Forms.Button btnAddGroundSensor;
		private System.Windows.Forms.GroupBox gbRemoteSensor;
		private System.Windows.Forms.Button btnAddRemoteSensor;
		private System.Windows.Forms.GroupBox gbSensors;
		private System.Windows.Forms.Panel pnlListToolbar;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ListBox lbItems;
		private GroundObservationSensorControl ctrlGroundSensor;
		private RemoteSensorControl ctrlRemoteSensor;
		private System.Windows.Forms.Panel pnlAddControls;
		private System.Windows.Forms.Button btnAddBoth;
		private System.Windows.Forms.Button btnHelp;
	}
}
