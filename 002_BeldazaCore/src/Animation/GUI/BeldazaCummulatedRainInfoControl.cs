/*
 * Info panel for a cumulative rain progressor, refreshed through UpdateGui from the base class.
 * Each refresh shows the animation type name and the current UTC system time. It also shows the
 * start and latest registered file timestamps, or the no-date text when either is unset, and the
 * accumulated duration.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FenteLio;

namespace Beldaza.Core.Animation.GUI
{
    public class BeldazaCummulatedRainInfoControl : BeldazaAnimationInfoControl
    {
        private IContainer components = null;
        private Label lblAnimationType;
        private Label lblSystemTime;
        private Label lblDuration;
        private Label lblStart;
        private Label lblAnimation;
        private Label lblLatestFileTime;

        /// <summary>
        /// Hides the base property behind a cast; a progressor that does not implement the
        /// cumulative interface throws InvalidCastException when read.
        /// </summary>
        protected new IBeldazaCommulativeRainAnimatableProgressor Progressor
        {
            get { return (IBeldazaCommulativeRainAnimatableProgressor)base.Progressor; }
            set { base.Progressor = value; }
        }

        private void UpdateIntervalParameters()
        {
            lblStart.Text = String.Format(Properties.Resources.START_TIME_TEMPLATE,
                                          Progressor.StartTimestamp.HasValue
                                              ? FormatAnimationTime(Progressor.StartTimestamp.Value)
                                              : Properties.Resources.NO_DATE);
            lblLatestFileTime.Text = String.Format(Properties.Resources.TIME_OF_LATEST_FILE_TEMPLATE,
                                                   Progressor.LastRegisteredTimeStamp.HasValue
                                                       ? FormatAnimationTime(Progressor.LastRegisteredTimeStamp.Value)
                                                       : Properties.Resources.NO_DATE);
            // Whole hours and leftover minutes, both made positive: a duration of -2 h 30 min
            // shows 2 and 30.
            lblDuration.Text = String.Format(Properties.Resources.ACCUMULATED_DURATION_TEMPLATE,
                                             (int) Math.Abs(Progressor.Duration.TotalHours),
                                             Math.Abs(Progressor.Duration.Minutes));
        }

        protected override void UpdateGui()
        {
            lblAnimationType.Text = ((IBeldazaAnimatableProgressor) Progressor).GetAnimationTypeName();
            var utc = DateTime.UtcNow;
            
            // The system time is always UTC, formatted with the base class SYSTEM_TIME_FORMAT,
            // whatever the local time zone.
            lblSystemTime.Text = String.Format(Properties.Resources.SYSTEM_TIME_TEMPLATE, utc.ToString(SYSTEM_TIME_FORMAT));

            UpdateIntervalParameters();
        }

        public BeldazaCummulatedRainInfoControl()
        {
            InitializeComponent();
            SubscribeOnKeyDown(this);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaCummulatedRainInfoControl));
            this.lblAnimationType = new System.Windows.Forms.Label();
            this.lblSystemTime = new System.Windows.Forms.Label();
            this.lblDuration = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblAnimation = new System.Windows.Forms.Label();
            this.lblLatestFileTime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAnimationType
            // 
            resources.ApplyResources(this.lblAnimationType, "lblAnimationType");
            this.lblAnimationType.Name = "lblAnimationType";
            // 
            // lblSystemTime
            // 
            resources.ApplyResources(this.lblSystemTime, "lblSystemTime");
            this.lblSystemTime.Name = "lblSystemTime";
            // 
            // lblDuration
            // 
            resources.ApplyResources(this.lblDuration, "lblDuration");
            this.lblDuration.Name = "lblDuration";
            // 
            // lblStart
            // 
            resources.ApplyResources(this.lblStart, "lblStart");
            this.lblStart.Name = "lblStart";
            // 
            // lblAnimation
            // 
            resources.ApplyResources(this.lblAnimation, "lblAnimation");
            this.lblAnimation.Name = "lblAnimation";
            // 
            // lblLatestFileTime
            // 
            resources.ApplyResources(this.lblLatestFileTime, "lblLatestFileTime");
            this.lblLatestFileTime.Name = "lblLatestFileTime";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblLatestFileTime);
            this.Controls.Add(this.lblAnimationType);
            this.Controls.Add(this.lblSystemTime);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.lblAnimation);
            this.Name = "BeldazaCummulatedRainInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
