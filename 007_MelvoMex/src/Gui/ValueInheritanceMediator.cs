/*
 * Collects source-to-target value links between form controls and relays their updates through a
 * single ControlUpdated event. Links are registered with Bind or with the text and date helpers.
 * Initialize then checks the whole set for circular chains before starting any link, so a cycle is
 * rejected before any value is copied. Disposal detaches from each link and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
    public class ValueInheritanceMediator : IDisposable
    {
        #region Members

        /// <summary>
        /// Owned by the mediator: each link is disposed along with it.
        /// </summary>
        private readonly List<IValueInheritanceBinding> m_controlBindings = new List<IValueInheritanceBinding>();
        /// <summary>
        /// Receives the current link list on each validation.
        /// </summary>
        private readonly ValueInheritanceMediatorValidator m_validator = new ValueInheritanceMediatorValidator();

        #endregion

        #region Public methods

        /// <summary>
        /// Call once after all Bind calls. A cycle throws InvalidOperationException before any link
        /// is initialized, and links added afterwards are not started.
        /// </summary>
        public void Initialize()
        {
            Validate();
            foreach(IValueInheritanceBinding controlBinding in m_controlBindings)
            {
                controlBinding.Initialize();
            }
        }

        private void Validate()
        {
            m_validator.Bindings = m_controlBindings;
            m_validator.Validate();
        }
        #endregion

        #region Events
        public event EventHandler ControlUpdated;

        private void OnControlUpdated(Control control)
        {
            if (ControlUpdated != null)
            {
                ControlUpdated.Invoke(control, EventArgs.Empty);
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// The created link copies on every TextChanged of the source, not only on validation.
        /// </summary>
        public void BindTextControl(Control sourceControl, Control targetControl, Action<Control, Control> transferFunction)
        {
            Bind(new TextValueInheritance
                {
                    SourceControl = sourceControl, 
                    TargetControl = targetControl, 
                    TransferFunction = transferFunction
                });
        }

        /// <summary>
        /// The created link copies on every ValueChanged of the source picker.
        /// </summary>
        public void BindDateTimeControl(DateTimePicker sourceControl, DateTimePicker targetControl, Action<DateTimePicker, DateTimePicker> transferFunction)
        {
            Bind(new DateTimeValueInheritance
            {
                SourceControl = sourceControl,
                TargetControl = targetControl,
                TransferFunction = transferFunction
            });
        }
        /// <summary>
        /// The link's ControlUpdated is subscribed immediately, but the link copies nothing until
        /// Initialize.
        /// </summary>
        public void Bind(IValueInheritanceBinding binding)
        {
            m_controlBindings.Add(binding);
            binding.ControlUpdated += BindingOnControlUpdated;
        }

        /// <summary>
        /// The sender is the target control of the link that was updated.
        /// </summary>
        private void BindingOnControlUpdated(object sender, EventArgs eventArgs)
        {
            OnControlUpdated((Control) sender);
        }

        #endregion

        #region IDisposable members

        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.IDisposable.Dispose", Justification = "False negative for IDisposable.Dispose method")]
        public void Dispose()
        {
            Dispose(true);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "ControlBindings", Justification = "Properties can be disposable and we shouldn't worry about it")]
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each link is unsubscribed before it is disposed, so it can no longer call back
                // here.
                foreach (IValueInheritanceBinding controlBinding in m_controlBindings)
                {
                    controlBinding.ControlUpdated -= BindingOnControlUpdated;
                    controlBinding.Dispose();
                }

                GC.SuppressFinalize(this);
            }
            // The list is emptied on both paths, leaving the mediator with no links.
            m_controlBindings.Clear();
        }

        ~ValueInheritanceMediator()
        {
            Dispose(false);
        }

        #endregion
    }
}
