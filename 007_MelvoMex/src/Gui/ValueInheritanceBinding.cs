/*
 * Base for one-way links that copy a value from a source control to a target control of the same
 * type through a caller-supplied TransferFunction. Initialize subscribes to the source's change
 * event and runs one transfer at once, so the target starts in sync. Every later change transfers
 * again and raises ControlUpdated with the target as sender. The non-generic interface view lets a
 * mediator hold links of any control type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
    public abstract class ValueInheritanceBinding<T> : IValueInheritanceBinding where T : Control
    {
        public T SourceControl { get; set; }
        public T TargetControl { get; set; }

        public Action<T, T> TransferFunction { get; set; }

        /// <summary>
        /// The interface setters cast, so assigning a control of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        Control IValueInheritanceBinding.SourceControl
        {
            get
            {
                return SourceControl;
            }
            set
            {
                SourceControl = (T) value;
            }
        }

        Control IValueInheritanceBinding.TargetControl
        {
            get
            {
                return TargetControl;
            }
            set
            {
                TargetControl = (T)value;
            }
        }

        #region Events

        public event EventHandler ControlUpdated;

        protected void OnTargetControlUpdated()
        {
            if (ControlUpdated != null)
            {
                ControlUpdated.Invoke(TargetControl, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// SourceControl, TargetControl and TransferFunction must all be set. The initial copy runs
        /// after subscribing.
        /// </summary>
        public void Initialize()
        {
            SubscribeChangeEvent();
            TransferFunction(SourceControl, TargetControl);
        }

        protected virtual void SubscribeChangeEvent()
        {
            SourceControl.Validated += OnControlValidated;
        }

        protected virtual void UnsubscribeChangeEvent()
        {
            if (SourceControl != null)
            {
                SourceControl.Validated -= OnControlValidated;
            }
        }

        /// <summary>
        /// Runs on the source's change event and then tells ControlUpdated listeners that the
        /// target was rewritten.
        /// </summary>
        protected void OnControlValidated(object sender, EventArgs e)
        {
            TransferFunction(SourceControl, TargetControl);
            OnTargetControlUpdated();
        }

        #region IDisposable members

        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.IDisposable.Dispose", Justification = "False negative for IDisposable.Dispose method")]
        public void Dispose()
        {
            Dispose(true);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "SourceControl", Justification = "Properties can be disposable and we shouldn't worry about it")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "TargetControl", Justification = "Properties can be disposable and we shouldn't worry about it")]
        public void Dispose(bool disposing)
        {
            // Events are unsubscribed only on explicit disposal; the finalizer just drops the
            // references.
            if (disposing)
            {
                UnsubscribeChangeEvent();
                GC.SuppressFinalize(this);
            }

            SourceControl = null;
            TargetControl = null;
            TransferFunction = null;
        }

        ~ValueInheritanceBinding()
        {
            Dispose(false);
        }

        #endregion
    }
}
