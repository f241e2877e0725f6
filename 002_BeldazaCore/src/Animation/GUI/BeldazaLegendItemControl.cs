/*
 * One legend row: a colored panel beside a caption label. Color and Label read and write the
 * panel's back color and the label's text directly, so they keep no state of their own. Layout
 * comes from the resources applied in InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenteLio;

namespace Beldaza.Core.Animation.GUI
{
    public class BeldazaLegendItemControl : UserControl
    {
        private IContainer components = null;
        private Label lblCaption;
        private Panel pnlColor;

        public BeldazaLegendItemControl()
        {
            InitializeComponent();
        }

        public Color Color
        {
            get { return pnlColor.BackColor; }
            set { pnlColor.BackColor = value; }
        }

        public string Label
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaLegendItemControl));
            this.lblCaption = new System.Windows.Forms.Label();
            this.pnlColor = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // pnlColor
            // 
            resources.ApplyResources(this.pnlColor, "pnlColor");
            this.pnlColor.Name = "pnlColor";
            // 
            // $this
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlColor);
            this.Controls.Add(this.lblCaption);
            this.Name = "BeldazaLegendItemControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
