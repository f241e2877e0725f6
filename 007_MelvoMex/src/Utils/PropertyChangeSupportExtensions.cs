#region Using

using System;
using System.ComponentModel;
using System.Linq.Expressions;

#endregion



namespace MelvoMex.Utils
{
    public static class PropertyChangeSupportExtensions
    {
        /// <summary>
        /// Sets the new value by calling setter in case new value is differ than old and calls pre- and 
        /// post- change handlers
        /// </summary>
        /// <remarks>
        /// Uses System.Linq.Expressions.Expression parsing to determine the name of the property to raise the changed event
        /// </remarks>
        /// <typeparam name="T">Type of the old value</typeparam>
        /// <param name="newValue">New property value</param>
        /// <param name="postHandler"><see cref="PropertyChangedEventHandler"/></param>
        /// <param name="preHandler"><see cref="PropertyChangingEventHandler"/></param>
        /// <param name="oldValueExpression">
        /// Expression type, used for retrieve the name of the property, needed for 
        /// <see cref="PropertyChangingEventHandler"/> and <see cref="PropertyChangedEventHandler"/> handlers, 
        /// expression should only represent a member access in the form of:
        /// () =>MemberExpression.Member
        /// and to be compiled correctly should close over the old value.
        /// </param>
        /// <param name="setter">Setter delegate</param>
        /// <exception cref="InvalidOperationException">Throws when 
        /// argument oldValueExpression is not a member access on a constant expression</exception>
        public static void SetPropertyValue<T>(this PropertyChangedEventHandler postHandler,
                                               PropertyChangingEventHandler preHandler,
                                               T newValue,
                                               Expression<Func<T>> oldValueExpression,
                                               Action<T> setter)
        {
            // The expression is compiled and run once just to read the old value, before any
            // comparison.
            T oldValue = oldValueExpression.Compile().Invoke();

            // Two default values count as equal even for types whose Equals would say otherwise,
            // so nothing is raised and the setter is not called.
            if ((object.Equals(oldValue, default(T)) && (object.Equals(newValue, default(T))))
                || (Equals(oldValue, newValue)))
            {
                return;
            }

            // Only a direct member access such as () => m_field works; anything else throws only
            // after the values were found to differ.
            var memberExpression = oldValueExpression.Body as MemberExpression;

            if (memberExpression == null)
            {
                throw new InvalidOperationException(
                    "oldValueExpression is not a member expression (MemberExpression) container");
            }

            string name = memberExpression.Member.Name;

            // The member must be read off a constant, which is what a closure over the owning
            // object produces; that constant becomes the event sender.
            var constantExpression = memberExpression.Expression as ConstantExpression;

            if (constantExpression == null)
            {
                throw new InvalidOperationException("oldValueExpression body contains not ConstantExpression");
            }

            object source = constantExpression.Value;

            // Handlers are copied to locals before the null check so that a handler removed
            // meanwhile is not invoked as null.
            var changingHandler = preHandler;

            if (changingHandler != null)
            {
                changingHandler(source, new PropertyChangingEventArgs(name));
            }

            // The setter runs between the changing and changed events, so changing handlers still
            // see the old value.
            setter(newValue);

            var changedHandler = postHandler;

            if (changedHandler != null)
            {
                changedHandler(source, new PropertyChangedEventArgs(name));
            }
        }
    }
}
