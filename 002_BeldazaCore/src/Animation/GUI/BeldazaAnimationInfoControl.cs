/*
 * A base user control for showing animation progress. While a progressor is attached and the
 * control is visible, a thread-pool timer fires every GUI_UPDATE_PERIOD milliseconds and marshals
 * UpdateGui to the UI thread. The timer is started and stopped as visibility changes, and also
 * when the control is destroyed or disposed. Subclasses hook OnCreated, OnDestroying and
 * UpdateGui.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Beldaza.Core.Controls;
using FenteLio;
using Control = System.Windows.Forms.Control;
using Timer = System.Threading.Timer;

namespace Beldaza.Core.Animation.GUI
{
    public class BeldazaAnimationInfoControl : IndependentLocalizableControl, IBeldazaAnimationProgressControl
    {
        protected const string SYSTEM_TIME_FORMAT = "dd.MM.yyyy, HH:mm:ss UTC";
        protected const string ANIMATION_TIME_FORMAT = "dd.MM.yyyy, HH:mm UTC";
        /// <summary>
        /// Milliseconds, used as both the first delay and the period of the timer.
        /// </summary>
        private const int GUI_UPDATE_PERIOD = 100;

        private IContainer components;

        public BeldazaAnimationInfoControl()
        {
            InitializeComponent();
        }

        protected IBeldazaAnimatableProgressor Progressor { get; set; }

        private Timer GuiUpdateTimer { get; set; }
        private bool IsGuiUpdateRunning
        {
            get { return GuiUpdateTimer != null; }
        }

        /// <summary>
        /// A null progressor is ignored, leaving any earlier one in place.
        /// </summary>
        public void OnCreate(IBeldazaAnimatableProgressor progressor)
        {
            if (progressor == null)
                return;
            Progressor = progressor;
            OnCreated();
        }

        protected virtual void OnCreated()
        {
            ManageGuiUpdate();
        }

        public void OnDestroy()
        {
            // Subclasses are notified while Progressor is still set.
            OnDestroying();
            DeactivateUpdating();
            Progressor = null;
        }

        protected virtual void OnDestroying()
        {
        }

        public Control Control
        {
            get { return this; }
        }

        private void BeldazaAnimationInfoControl_VisibleChanged(object sender , EventArgs e)
        {
           ManageGuiUpdate();
        }

        protected string FormatAnimationTime(DateTime time)
        {
            // DateTime.MinValue is shown as empty text.
            if(time==DateTime.MinValue)
                return string.Empty;
            return time.ToString(ANIMATION_TIME_FORMAT);
        }

        private void ManageGuiUpdate()
        {
            if (Progressor == null)
                return;
            // Already in the state visibility requires: the timer runs exactly when the control is
            // visible.
            if (Visible == IsGuiUpdateRunning)
                return;
            if (!Visible)
            {
                DeactivateUpdating();
                return;
            }
            ActivateUpdating();
        }

        protected void DeactivateUpdating()
        {
            if (GuiUpdateTimer != null)
            {
                // The property is cleared before disposal, so a callback already in flight sees
                // the update as stopped and returns.
                var timer = GuiUpdateTimer;
                GuiUpdateTimer = null;
                timer.Dispose();
            }
            GuiUpdateTimer = null;
        }

        private void ActivateUpdating()
        {
            // Starting twice is treated as an error rather than replacing the timer.
            if (GuiUpdateTimer != null)
                throw new Exception("Double timer initialization");
            GuiUpdateTimer = new Timer(OnGuiUpdateTimerElapsed, null, GUI_UPDATE_PERIOD, GUI_UPDATE_PERIOD);
        }

        private void OnGuiUpdateTimerElapsed(object state)
        {
            try
            {
                // Invoke blocks this timer thread until UpdateGui finishes on the UI thread.
                if (!IsHandleCreated || !IsGuiUpdateRunning)
                    return;
                Invoke(new Action(UpdateGui));
            }
            catch (Exception)
            {
                //can throw if the dialog is closed before
            }
        }

        protected virtual void UpdateGui()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is stopped before the components and base are disposed.
            DeactivateUpdating();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(BeldazaAnimationInfoControl));
            SuspendLayout();
            // 
            // BeldazaAnimationInfoControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "BeldazaAnimationInfoControl";
            VisibleChanged += BeldazaAnimationInfoControl_VisibleChanged;
            ResumeLayout(false);

        }
    }
}
