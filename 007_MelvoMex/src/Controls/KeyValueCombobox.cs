/*
 * Lets a combo box show a name while carrying a separate value: AddNamedItem wraps each pair in
 * ValueInfo, whose ToString supplies the displayed text. Selection can then be read or set by
 * value.
 */
using System;

namespace MelvoMex.Controls
{
    public class KeyValueCombobox : SmartCombobox
    {
        public void AddNamedItem(string name, object value)
        {
            Items.Add(new ValueInfo(name, value));
        }

        /// <summary>
        /// Returns the wrapped value for ValueInfo items, otherwise the raw item; with nothing
        /// selected SelectedItem is null and so is the result.
        /// </summary>
        public object GetSelectedValue()
        {
            if (SelectedItem is ValueInfo)
            {
                return ((ValueInfo)SelectedItem).Value;
            }
            return SelectedItem;
        }

        /// <summary>
        /// Compares with value.Equals, so a boxed int 3 matches an item added with 3. A null value
        /// or no match selects the first item instead. Every item must have come from AddNamedItem,
        /// since the loop casts each one to ValueInfo.
        /// </summary>
        public void SelectItemByValue(object value)
        {
            if (value != null)
            {
                foreach (ValueInfo valueInfo in Items)
                {
                    if (value.Equals(valueInfo.Value))
                    {
                        SelectedItem = valueInfo;
                        return;
                    }
                }
            }
            SelectFirstItem();
        }

        private class ValueInfo
        {
            public object Value
            {
                get;
                private set;
            }

            public string Name
            {
                get;
                private set;
            }


            public ValueInfo(string name, object value)
            {
                Value = value;
                Name = name;
            }

            public override String ToString()
            {
                return Name;
            }
        }
    }
}
