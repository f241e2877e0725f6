/*
 * Base for two-way bindings between one WinForms control and a property of an item of type T.
 * ControlSetter copies item to control and ControlGetter copies control to item; both are
 * caller-supplied delegates. OnItemChanged loads a new item, or resets the control through
 * SetControlToDefault when the item is null, and keeps the control enabled only while an item is
 * present. A change event, Validated unless a subclass overrides it, writes the control back
 * through UpdateItemByControl. Dispose detaches that event and drops every reference.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows.Forms;
using FenteLio.MelvoMex;
using MelvoMex.Properties;
using MelvoMex.Utils;
using System.Collections.Generic;

namespace MelvoMex.Gui
{
    public abstract class SingleControlBinding<TControl, T> : ISmartControlBinding<T>, ISmartControlBindingImpl
        where TControl : Control
        where T : class
    {
        #region Constructor

        protected SingleControlBinding(TControl control)
        {
            Control = control;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Called with the control and the item each time a non-null item arrives.
        /// </summary>
        public Action<TControl, T> ControlSetter { get; set; }
        /// <summary>
        /// Called with the control and the current item after each change event and right after
        /// ControlSetter, to move the control's value into the item.
        /// </summary>
        public Action<TControl, T> ControlGetter { get; set; }
        protected TControl Control { get; private set; }
        private T Item { get; set; }

        /// <summary>
        /// Shown when there is no item. Each subclass sets its own starting value and casts it as
        /// its control needs.
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        /// Only the property name is kept: x =&gt; x.Name records "Name", while a body that is not
        /// a member access, such as a method call, throws ArgumentException.
        /// </summary>
        public void SetSourcePropertyExpression<TProperty>(Expression<Func<T, TProperty>> expression)
        {
            MemberExpression memberExpression = expression.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException(Resources.EXPRESSION_IS_NOT_MEMBER_EXPRESSION, "expression");
            }

            SourcePropertyName = memberExpression.Member.Name;
        }

        private string SourcePropertyName { get; set; }

        /// <summary>
        /// Always exactly one name, that of the bound control.
        /// </summary>
        public IEnumerable<string> ControlNames { get { return new[] { Control.Name }; } }

        #endregion

        #region Public methods

        public bool DependsOnControl(Control control)
        {
            return control == Control;
        }

        /// <summary>
        /// Call after the delegates are set. The control stays disabled unless OnItemChanged has
        /// already supplied an item.
        /// </summary>
        public void Initialize()
        {
            SubscribeChangeEvent();
            Control.Enabled = Item != null;
        }

        protected virtual void SubscribeChangeEvent()
        {
            Control.Validated += OnControlValidated;
        }

        protected virtual void UnsubscribeChangeEvent()
        {
            if (Control != null)
            {
                Control.Validated -= OnControlValidated;
            }
        }

        protected void OnControlValidated(object sender, EventArgs e)
        {
            UpdateItemByControl();
        }

        /// <summary>
        /// With no item the control's value is ignored, but a missing getter is reported even then.
        /// Any exception, including one from the getter, is shown to the user rather than thrown
        /// back into the event that triggered it.
        /// </summary>
        public void UpdateItemByControl()
        {
            try
            {
                if (Item == null && ControlGetter != null)
                {
                    return;
                }

                if (ControlGetter == null)
                {
                    throw new Exception("Control getter is not specified");
                }

                ControlGetter(Control, Item);
            }
            catch (Exception e)
            {
                CommonUtils.ShowErrorMessage(Control, e.ToString());
            }
        }

        /// <summary>
        /// A null item resets the control. A non-null item is pushed in by ControlSetter and read
        /// straight back by ControlGetter, so the item ends up holding whatever the control
        /// actually kept, for instance if the control reformats or rounds the value. Without a
        /// setter the control is left as it was.
        /// </summary>
        public void OnItemChanged(T item)
        {
            Item = item;

            if (Item == null)
            {
                SetControlToDefault();
            }
            else
            {
                if (ControlSetter != null)
                {
                    ControlSetter(Control, Item);
                    if (ControlGetter != null)
                    {
                        ControlGetter(Control, Item);
                    }
                }
            }
            Control.Enabled = Item != null;
        }
        #endregion

        #region IDisposable, destructor

        public void Dispose()
        {
            Dispose(true);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "Control", Justification = "Properties can be disposable and we shouldn't worry about it")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "Item", Justification = "Properties can be disposable and we shouldn't worry about it")]
        public void Dispose(bool disposing)
        {
            // Unsubscribing touches another managed object, so it is done only on explicit
            // disposal, not from the finalizer.
            if (disposing)
            {
                UnsubscribeChangeEvent();
                GC.SuppressFinalize(this);
            }

            // References are dropped on both paths, so the binding no longer holds the control,
            // the item or the delegates.
            Control = null;
            Item = null;
            ControlSetter = null;
            ControlGetter = null;
        }

        ~SingleControlBinding()
        {
            Dispose(false);
        }
        #endregion

        
        /// <summary>
        /// Puts DefaultValue into the control; each subclass converts it to the type its control
        /// needs.
        /// </summary>
        protected abstract void SetControlToDefault();
    }
}
