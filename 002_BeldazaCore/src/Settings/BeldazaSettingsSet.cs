/*
 * Base class for settings groups that declare cloning and copying and raise change events. Derived
 * classes route property writes through ChangePropertyWithNotifications, which hands both events,
 * the new value, an expression reading the old value and a setter to a shared helper.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Settings
{
    public abstract class BeldazaSettingsSet: IBeldazaSettingsSet
    {
        public abstract IBeldazaSettingsSet Clone();

        public abstract void AssignFrom(IBeldazaSettingsSet other);

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        protected void ChangePropertyWithNotifications<T>(T newValue, Expression<System.Func<T>> oldValueExpression, System.Action<T> setter)
        {
            PropertyChangeSupportExtensions.SetPropertyValue(PropertyChanged, PropertyChanging, newValue, oldValueExpression, setter);
        }
    }
}
