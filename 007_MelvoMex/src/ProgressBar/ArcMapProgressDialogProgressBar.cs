/*
 * Shows progress in an ArcObjects progress dialog owned by a given window and learns of user
 * cancellation through a COM CancelTracker. Initialize creates the tracker and dialog the first
 * time it runs, skips everything when the handle is zero, and then sets the dialog range. Every
 * write to Current pushes the rounded value into the dialog. ValidateCanceled polls the tracker
 * and throws OperationAbortedException once per dialog. Hide and Dispose release both COM objects
 * and clear the fields, so a later Initialize builds new ones.
 */
using System;
using System.Threading;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ProgressDialogFactoryClass = ESRI.ArcGIS.Framework.ProgressDialogFactoryClass;
using MelvoMex.Utils;

namespace MelvoMex.ProgressBar
{
    public class ArcMapProgressDialogProgressBar : SmartProgressBar
    {
        #region Fields
        
        private ITrackCancel m_trackCancel;
        private IStepProgressor m_stepProgressDialog;

        /// <summary>
        /// When this is zero, Initialize returns before creating a dialog or calling the base.
        /// Message and the Current setter then throw InvalidOperationException.
        /// </summary>
        private readonly int m_parentWindowHandle;

        /// <summary>
        /// Makes ValidateCanceled throw only once per dialog. It is cleared only when Initialize
        /// creates a new tracker and dialog.
        /// </summary>
        private bool m_wasCanceled;

        #endregion

        #region Constructors

        public ArcMapProgressDialogProgressBar(int parentWindowHandle)
        {
            m_parentWindowHandle = parentWindowHandle;
        }

        #endregion

        #region Properties

        public override string Message
        {
            get
            {
                ValidateStatusBar();

                return m_stepProgressDialog.Message;
            }

            set
            {
                ValidateStatusBar();

                m_stepProgressDialog.Message = value;
            }
        }

        protected override double Current
        {
            get
            {
                return m_current;
            }

            set
            {
                ValidateStatusBar();

                // NaN is rejected before it can reach the stored value or the integer dialog
                // position.
                if (double.IsNaN(value))
                {
                    throw new InvalidOperationException("Invalid value");
                }

                m_current = value;

                SynchronizeDialogPositionWithCurrent();
            }
        }

        #endregion

        #region Public Methods

        private void SynchronizeDialogPositionWithCurrent()
        {
            // Math.Round rounds half to even, so 2.5 shows as 2 and 3.5 shows as 4.
            m_stepProgressDialog.Position = (int) Math.Round(m_current);

            // Workaround to be able to get progress position updates within Migration Workbench toolbox.
            // See http://support.esri.com/en/knowledgebase/techarticles/detail/28972
            m_stepProgressDialog.StepValue = 0;
            // StepValue stays at zero after this until SetDialogMaxValue sets it back to one.
            m_stepProgressDialog.Step();
        }

        private void ValidateStatusBar()
        {
            if (m_stepProgressDialog == null)
            {
                throw new InvalidOperationException("Not initialized progress dialog");
            }
        }

        #endregion

        #region SmartProgressBar implementation

        public override void Hide()
        {
            if (m_stepProgressDialog == null)
            {
                return;
            }

            // Blocks the calling thread for half a second before the dialog is closed.
            Thread.Sleep(500);

            // Both fields are cleared before HideDialog runs, so the instance counts as
            // uninitialized even if hiding fails.
            m_trackCancel.ReleaseComObject();
            m_trackCancel = null;
            
            Object progressDialogComObject = m_stepProgressDialog;

            m_stepProgressDialog = null;

            // The step progressor returned by the factory is the same COM object as the dialog, so
            // this cast reaches its IProgressDialog2 interface.
            var progressDialog2 = (IProgressDialog2) progressDialogComObject;

            progressDialog2.HideDialog();
            progressDialog2.ReleaseComObject();
        }

        public override void Initialize(string message, double max)
        {
            if (m_parentWindowHandle == 0)
            {
                return;
            }

            // The tracker and dialog are created together, so later Initialize calls reuse the
            // open dialog and only reset its range and the base state.
            if (m_trackCancel == null && m_stepProgressDialog == null)
            {
                m_trackCancel = new CancelTracker();
                m_wasCanceled = false;

                IProgressDialogFactory progressDialogFactory = new ProgressDialogFactoryClass();

                m_stepProgressDialog = progressDialogFactory.Create(m_trackCancel, m_parentWindowHandle);

                var progressDialog2 = (IProgressDialog2) m_stepProgressDialog;

                progressDialog2.Title = string.Empty;
                progressDialog2.Animation = esriProgressAnimationTypes.esriProgressSpiral;
            }

            // The range is set before base.Initialize because the base then assigns Message and
            // Current, whose setters need the dialog.
            SetDialogMaxValue(max);

            base.Initialize(message, max);
        }

        private void SetDialogMaxValue(double max)
        {
            m_stepProgressDialog.MinRange = MIN_VALUE;
            // Ceiling makes sure a fractional maximum fits, so 10.2 gives a range of 0 to 11.
            // Resetting StepValue to one undoes the zero left by the position sync.
            m_stepProgressDialog.MaxRange = (int)Math.Ceiling(max);
            m_stepProgressDialog.StepValue = 1;
        }

        public override void Update(string message, double max)
        {
            // Expects Initialize to have created the dialog already; this method does not check
            // the window handle.
            SetDialogMaxValue(max);

            base.Update(message, max);
        }

        public override void ValidateCanceled()
        {
            if (m_trackCancel == null || m_wasCanceled)
            {
                return;
            }

            // Continue returning false means the user cancelled. Cancel records this on the
            // tracker before the exception is thrown.
            if (!m_trackCancel.Continue())
            {
                m_trackCancel.Cancel();

                m_wasCanceled = true;

                throw new OperationAbortedException();
            }

            // When nothing was cancelled, the position is pushed again, so the dialog refreshes on
            // each check.
            SynchronizeDialogPositionWithCurrent();
        }

        #endregion

        #region ProgressBarBase implementation

        protected override void Dispose(bool disposing)
        {
            // With disposing true, base.Dispose runs CoverRest and Hide, and Hide already releases
            // and clears both fields. The releases below matter when the finalizer calls
            // Dispose(false).
            base.Dispose(disposing);

            if (m_stepProgressDialog != null)
            {
                m_stepProgressDialog.ReleaseComObject();
            }

            if (m_trackCancel != null)
            {
                m_trackCancel.ReleaseComObject();
            }

            m_stepProgressDialog = null;
            m_trackCancel = null;
        }

        #endregion
    }
}
