/*
 * Hosts the progress control of whichever progressor is currently assigned. Setting Progressor
 * asks it for a new control through CreateControl. Assigning that control first tears down the
 * previous one by calling OnDestroy, removing it and disposing it. It then fills the container
 * with the new control and calls its OnCreate with the progressor. Setting Progressor to null only
 * tears down the old control, which is what OnDestroy does.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Beldaza.Core.Controls;
using FenteLio;

namespace Beldaza.Core.Animation.GUI
{
    public class BeldazaAnimationInfoControlContainer : IndependentLocalizableControl
    {
        private IBeldazaAnimatableProgressor m_progressor;
        private IBeldazaAnimationProgressControl m_containedControl;
        private IContainer components = null;

        public BeldazaAnimationInfoControlContainer()
        {
            InitializeComponent();
        }

        public IBeldazaApplication Application { get; set; }

        public IBeldazaAnimatableProgressor Progressor
        {
            get { return m_progressor; }
            set
            {
                m_progressor = value;
                ContainedControl = m_progressor != null ? m_progressor.CreateControl() : null;
            }
        }

        private IBeldazaAnimationProgressControl ContainedControl
        {
            get { return m_containedControl; }
            set
            {
                if (m_containedControl != null)
                    DisposeCurrentControl();
                m_containedControl = value;
                if (m_containedControl == null)
                    return;

                Control control = m_containedControl.Control;
                control.Location = new Point(0, 0);
                control.Size = ClientSize;
                control.Dock = DockStyle.Fill;
                control.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                Controls.Add(control);
                
                // This runs after the control is added, and Progressor already returns the new
                // value because the setter stores it before creating the control.
                m_containedControl.OnCreate(Progressor);
            }
        }
        

        private void DisposeCurrentControl()
        {
            // Called before the field is replaced, so ContainedControl still returns the old
            // control here.
            ContainedControl.OnDestroy();
            Controls.Remove(ContainedControl.Control);
            ContainedControl.Control.Dispose();
        }
       
        public void OnCreate(IBeldazaApplication application)
        {
        }

        public void OnDestroy()
        {
            Progressor = null;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaAnimationInfoControlContainer));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BeldazaAnimationInfoControlContainer";
            this.ResumeLayout(false);

        }
    }
}
