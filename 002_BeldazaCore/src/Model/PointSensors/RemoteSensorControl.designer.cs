using FenteLio;
using Beldaza.Core.Properties;
using MelvoMex.Controls;
using System.Windows.Forms;
using System.ComponentModel;

namespace Beldaza.Core.Model.PointSensors
{
	partial class RemoteSensorControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

        private Label lblStationCode;
		private GroupBox grbPosition;
		private CheckBox chbSelectOnMap;
		private SmartNumericControl nmY;
		private SmartNumericControl nmX;
		private TextBox txtStationCode;
		private ImageList imageList;

		public RemoteSensorControl()
		{			
			InitializeComponent();
			m_mediator.BindTextBoxToProperty(txtStationCode, (textbox, item) => textbox.Text = item.Station, (textbox, item) => item.Station = textbox.Text);
			m_mediator.BindNumericControlToProperty(nmX, (numericControl, item) => numericControl.Value = item.X, (numericControl, item) => item.X = (double?) numericControl.Value);
			m_mediator.BindNumericControlToProperty(nmY, (numericControl, item) => numericControl.Value = item.Y, (numericControl, item) => item.Y = (double?) numericControl.Value);
			m_coordinateReceiver = new MapCoordinateReciever(this) {ToolButton = chbSelectOnMap};
		}

		public override void Initialize()
		{
			base.Initialize();
			m_mediator.Initialize();
		}

		public void InitializeValuesByPrototype(IBeldazaPointSensor sensor)
		{
			if (CurrentItem == null)
				return;
			CurrentItem.Station = sensor.Station;
			CurrentItem.X = sensor.X;
			CurrentItem.Y = sensor.Y;
			m_mediator.UpdateControlValues();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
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
            System.Windows.Forms.Label lblXPosition;
            System.Windows.Forms.Label lblYPosition;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteSensorControl));
            this.lblStationCode = new System.Windows.Forms.Label();
            this.grbPosition = new System.Windows.Forms.GroupBox();
            this.chbSelectOnMap = new System.Windows.Forms.CheckBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.nmY = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.nmX = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.txtStationCode = new System.Windows.Forms.TextBox();
            lblYPosition = new System.Windows.Forms.Label();
            lblXPosition = new System.Windows.Forms.Label();
            this.grbPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblYPosition
            // 
            resources.ApplyResources(lblYPosition, "lblYPosition");
            lblYPosition.Name = "lblYPosition";
            //
            // lblXPosition
            // 
            resources.ApplyResources(lblXPosition, "lblXPosition");
            lblXPosition.Name = "lblXPosition";
            // 
            // lblStationCode
            // 
            resources.ApplyResources(this.lblStationCode, "lblStationCode");
            this.lblStationCode.Name = "lblStationCode";
            // 
            // grbPosition
            // 
            resources.ApplyResources(this.grbPosition, "grbPosition");
            this.grbPosition.Controls.Add(this.chbSelectOnMap);
            this.grbPosition.Controls.Add(lblYPosition);
            this.grbPosition.Controls.Add(lblXPosition);
            this.grbPosition.Controls.Add(this.nmY);
            this.grbPosition.Controls.Add(this.nmX);
            this.grbPosition.Name = "grbPosition";
            this.grbPosition.TabStop = false;
            // 
            // chbSelectOnMap
            // 
            resources.ApplyResources(this.chbSelectOnMap, "chbSelectOnMap");
            this.chbSelectOnMap.ImageList = this.imageList;
            this.chbSelectOnMap.Name = "chbSelectOnMap";
            this.chbSelectOnMap.UseVisualStyleBackColor = true;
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
            // nmY
            // 
            resources.ApplyResources(this.nmY, "nmY");
            this.nmY.Max = 1.7976931348623157E+308D;
            this.nmY.Min = -1.7976931348623157E+308D;
            this.nmY.Name = "nmY";
            this.nmY.Precision = -1;
            this.nmY.Value = null;
            // 
            // nmX
            // 
            resources.ApplyResources(this.nmX, "nmX");
            this.nmX.Max = 1.7976931348623157E+308D;
            this.nmX.Min = -1.7976931348623157E+308D;
            this.nmX.Name = "nmX";
            this.nmX.Precision = -1;
            this.nmX.Value = null;
            // 
            // txtStationCode
            // 
            resources.ApplyResources(this.txtStationCode, "txtStationCode");
            this.txtStationCode.Name = "txtStationCode";
            // 
            // RemoteSensorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lblStationCode);
            this.Controls.Add(this.grbPosition);
            this.Controls.Add(this.txtStationCode);
            this.Name = "RemoteSensorControl";
            resources.ApplyResources(this, "$this");
            this.grbPosition.ResumeLayout(false);
            this.grbPosition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
