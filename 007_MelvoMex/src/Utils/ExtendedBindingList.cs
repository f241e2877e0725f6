/*
 * Exposes a BindingList whose data-binding schema is built once, when the list is constructed, and
 * then returned for every binding request: the property descriptors of T plus those found by
 * walking its base classes or inherited interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace MelvoMex.Utils {

	public class ExtendedBindingList<T> : BindingList<T>, ITypedList {
		[NonSerialized]
		private readonly PropertyDescriptorCollection m_properties;

		public ExtendedBindingList() {
			IEnumerable<PropertyDescriptor> propertyDescriptors = GetPropertiesRecursive(typeof(T));
			m_properties = new PropertyDescriptorCollection(propertyDescriptors.ToArray());
		}

		public ExtendedBindingList(IEnumerable<T> items)
			: this() {
			foreach (T item in items) {
				Add(item);
			}
		}

		/// <summary>
		/// Yields t's own descriptors first; for a class it then adds base-class descriptors whose
		/// names t lacks, and for an interface it adds the descriptors of each interface it
		/// extends.
		/// </summary>
		IEnumerable<PropertyDescriptor> GetPropertiesRecursive(Type t) {

			foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(t)) {
				yield return prop;
			}

			if (t.IsClass && t.BaseType != null && t.BaseType != t) {
				foreach (PropertyDescriptor prop in GetPropertiesRecursive(t.BaseType)) {
					if (TypeDescriptor.GetProperties(t).Find(prop.Name, false) == null) {
						yield return prop;
					}
				}
			} else if (t.IsInterface) {
				foreach (Type intf in t.GetInterfaces()) {
					foreach (PropertyDescriptor prop in GetPropertiesRecursive(intf)) {
						yield return prop;
					}
				}
			}
		}

		#region ITypedList Members

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) {
			return m_properties;
		}

		public string GetListName(PropertyDescriptor[] listAccessors) {
			return typeof(T).Name;
		}

		#endregion
	}
}
