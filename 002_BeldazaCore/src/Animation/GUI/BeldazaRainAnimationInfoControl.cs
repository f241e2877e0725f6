/*
 * Info panel for a rain animation progressor. It shows the animation type, UTC system time, the
 * current frame's start, end and current time, a raster legend and a play/pause button. The legend
 * is built once in OnCreated from the classified renderer for the progressor's animation mode.
 * UpdateGui refreshes the labels from the visual animation's current frame and keeps the button
 * image in step with the paused state. In forecast mode the current time is shown as a signed
 * offset from the present instead of a date.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Beldaza.Core.Properties;
using Beldaza.Core.Raster.Rendering;
using FenteLio;

namespace Beldaza.Core.Animation.GUI
{
    public class BeldazaRainAnimationInfoControl : BeldazaAnimationInfoControl
    {

        /// <summary>
        /// Keys into imageList1; they must match the names set with SetKeyName in
        /// InitializeComponent.
        /// </summary>
        private const string PAUSE_IMAGE_NAME = "pause";
        private const string PLAY_IMAGE_NAME = "play";

        private IContainer components = null;
        private Label lblAnimation;
        private Label lblStart;
        private Label lblEnd;
        private Label lblCurrentTime;
        private Label lblSystemTime;
        private Button btnStartAnimation;
        private ImageList imageList1;
        private Label lblAnimationType;
        private BeldazaRasterLegendControl ctrlRasterLegend;

        public BeldazaRainAnimationInfoControl()
        {
            InitializeComponent();
            SubscribeOnKeyDown(this);
        }

        /// <summary>
        /// Same as the base property but cast to the rain interface; a progressor of another kind
        /// throws when read.
        /// </summary>
        protected new IBeldazaRainAnimatableProgressor Progressor
        {
            get { return (IBeldazaRainAnimatableProgressor)base.Progressor; }
            set { base.Progressor = value; }
        }

        protected IBeldazaVisualAnimation VisualAnimation
        {
            get
            {
                if (Progressor == null) return null;
                return Progressor.VisualAnimation;
            }
        }

        protected override void OnCreated()
        {
            base.OnCreated();
            UpdateLegend();
        }


        private void UpdateLegend()
        {
            if (Progressor == null) return;

            var factory = new BeldazaRasterRendererConstructorFactory();
            var constructor = factory.CreateConstructor(Progressor.AnimationMode, DataPresentation.Classified, String.Empty);
            // With no constructor for this mode the legend is left as it was.
            if (constructor == null) return;
            // The cast expects the factory to return a pregenerated class constructor for this
            // mode; any other constructor type throws here.
            var definition = ((BeldazaPregeneratedClassRendererConstructor) constructor).CreateRendererDefinition();

            ctrlRasterLegend.LegendDefinition = definition;
        }

        private void btnStartAnimation_Click(object sender, EventArgs e)
        {
            if (VisualAnimation == null) return;
            // The button shows the action it will take next: the pause image while playing, the
            // play image while paused.
            if (VisualAnimation.IsAnimationPaused)
            {
                VisualAnimation.Play();
                btnStartAnimation.ImageKey = PAUSE_IMAGE_NAME;
            }
            else
            {
                VisualAnimation.Pause();
                btnStartAnimation.ImageKey = PLAY_IMAGE_NAME;
            }
        }

        protected override void UpdateGui()
        {
            lblAnimationType.Text = Progressor.GetAnimationTypeName();
            var utc = DateTime.UtcNow;

            lblSystemTime.Text = String.Format(Properties.Resources.SYSTEM_TIME_TEMPLATE, utc.ToString(SYSTEM_TIME_FORMAT));

            var frame = VisualAnimation != null ? VisualAnimation.GetCurrentAnimationFrame() : null;
            // A missing frame, an unset start (MinValue) or a zero-length frame shows the no-date
            // text in all three time labels and leaves the button image unchanged.
            if (frame == null || frame.AnimationStart == DateTime.MinValue || frame.AnimationStart == frame.AnimationEnd)
            {
                lblStart.Text = String.Format(Properties.Resources.START_TIME_TEMPLATE, Properties.Resources.NO_DATE);
                lblEnd.Text = String.Format(Properties.Resources.END_TIME_TEMPLATE, Properties.Resources.NO_DATE);
                lblCurrentTime.Text = String.Format(Properties.Resources.CURRENT_ANIMATION_TIME_TEMPLATE, Properties.Resources.NO_DATE);
            }
            else
            {
                lblStart.Text = String.Format(Properties.Resources.START_TIME_TEMPLATE, FormatAnimationTime(frame.AnimationStart));
                lblEnd.Text = String.Format(Properties.Resources.END_TIME_TEMPLATE, FormatAnimationTime(frame.AnimationEnd));
                lblCurrentTime.Text = String.Format(Properties.Resources.CURRENT_ANIMATION_TIME_TEMPLATE, FormatCurrentAnimationTime(frame.AnimationCurrent, utc));
                btnStartAnimation.ImageKey = VisualAnimation.IsAnimationPaused ? PLAY_IMAGE_NAME : PAUSE_IMAGE_NAME;
            }
        }

        private string FormatCurrentAnimationTime(DateTime time, DateTime utcNow)
        {
            if (Progressor.AnimationMode != AnimationMode.Forecast)
            {
                return FormatAnimationTime(time);
            }
            return FormatAnimationDeltaTime(time, utcNow);
        }

        private string FormatAnimationDeltaTime(DateTime time, DateTime utcNow)
        {
            // An unset time gives an empty offset.
            if (time == DateTime.MinValue) return String.Empty;

            var delta = time - utcNow;
            // Hours and minutes are made positive and the sign is added afterwards: a frame 90
            // minutes before now gives 1 and 30 with a minus prefix.
            var result = String.Format(Properties.Resources.FORECAST_TIME_FORMAT, (int) Math.Abs(delta.TotalHours), Math.Abs(delta.Minutes));
            // A zero offset is not negative, so it gets a plus sign.
            if (delta.TotalDays < 0)
            {
                result = @"- " + result;
            }
            else
            {
                result = @"+ " + result;
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            // DeactivateUpdating from the base class runs on both dispose paths, before components
            // are released.
            DeactivateUpdating();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaRainAnimationInfoControl));
            this.lblAnimation = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblEnd = new System.Windows.Forms.Label();
            this.lblCurrentTime = new System.Windows.Forms.Label();
            this.lblSystemTime = new System.Windows.Forms.Label();
            this.btnStartAnimation = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblAnimationType = new System.Windows.Forms.Label();
            this.ctrlRasterLegend = new Beldaza.Core.Animation.GUI.BeldazaRasterLegendControl();
            this.SuspendLayout();
            // 
            // lblAnimation
            // 
            resources.ApplyResources(this.lblAnimation, "lblAnimation");
            this.lblAnimation.Name = "lblAnimation";
            // 
            // lblStart
            // 
            resources.ApplyResources(this.lblStart, "lblStart");
            this.lblStart.Name = "lblStart";
            // 
            // lblEnd
            // 
            resources.ApplyResources(this.lblEnd, "lblEnd");
            this.lblEnd.Name = "lblEnd";
            // 
            // lblCurrentTime
            // 
            resources.ApplyResources(this.lblCurrentTime, "lblCurrentTime");
            this.lblCurrentTime.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblCurrentTime.Name = "lblCurrentTime";
            // 
            // lblSystemTime
            // 
            resources.ApplyResources(this.lblSystemTime, "lblSystemTime");
            this.lblSystemTime.Name = "lblSystemTime";
            // 
            // btnStartAnimation
            // 
            resources.ApplyResources(this.btnStartAnimation, "btnStartAnimation");
            this.btnStartAnimation.ImageList = this.imageList1;
            this.btnStartAnimation.Name = "btnStartAnimation";
            this.btnStartAnimation.UseVisualStyleBackColor = true;
            this.btnStartAnimation.Click += new System.EventHandler(this.btnStartAnimation_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "pause");
            this.imageList1.Images.SetKeyName(1, "play");
            // 
            // lblAnimationType
            // 
            resources.ApplyResources(this.lblAnimationType, "lblAnimationType");
            this.lblAnimationType.Name = "lblAnimationType";
            // 
            // ctrlRasterLegend
            // 
            resources.ApplyResources(this.ctrlRasterLegend, "ctrlRasterLegend");
            this.ctrlRasterLegend.Name = "ctrlRasterLegend";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctrlRasterLegend);
            this.Controls.Add(this.lblAnimationType);
            this.Controls.Add(this.btnStartAnimation);
            this.Controls.Add(this.lblSystemTime);
            this.Controls.Add(this.lblCurrentTime);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.lblAnimation);
            this.Name = "BeldazaRainAnimationInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
