/*
 * Extends ComboBox with layout helpers that widen the drop-down to fit the longest item, show the
 * whole list without scrolling, and select the first item. SelectFirstItem sets IsInternalChange
 * while it changes the selection, so SelectedIndexChanged handlers can tell code-driven selection
 * from a user pick.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace MelvoMex.Controls
{
    public class SmartCombobox : ComboBox
    {
        private bool m_internalChange;
        public void AutoAdjustControl(bool autosize, bool showWholeList, bool selectFirstItem)
        {
            if (autosize)
            {
                AutoAdjustSizeToFit();
            }
            if (showWholeList)
            {
                SetShowWholeList();
            }
            if (selectFirstItem)
            {
                SelectFirstItem();
            }
        }

        public void SetMainAttributes(string name, int x, int y, int width, int height, ComboBoxStyle style, bool visible)
        {
            Name = name;
            Location = new Point(x, y);
            Size = new Size(width, height);
            DropDownStyle = style;
            Visible = visible;
        }

        public void AutoAdjustSizeToFit()
        {
            int width = DropDownWidth;
            using (Graphics g = CreateGraphics())
            {
                Font font = Font;

                // Appending the current DropDownWidth means the width never shrinks and Max has a
                // value even when Items is empty.
                width = (from object item in Items select (int)g.MeasureString(GetItemText(item), font).Width)
                    .Concat(new[] { width })
                    .Max();
            }
            // More items than MaxDropDownItems means a scrollbar will appear, so its width is
            // added.
            if (Items.Count > MaxDropDownItems)
            {
                width += SystemInformation.VerticalScrollBarWidth;
            }
            // Adds a 5% margin: a measured width of 200 becomes 210.
            DropDownWidth = (int)Math.Round(width * 1.05);
        }

        public void SetShowWholeList()
        {
            // ComboBox accepts only 1 to 100 here, so the count is kept within that range.
            MaxDropDownItems = Math.Max(1, Math.Min(100, Items.Count));
        }

        public bool IsInternalChange
        {
            get
            {
                return m_internalChange;
            }
        }

        public void SelectFirstItem()
        {
            // The flag is true only while SelectedIndex is assigned, which raises
            // SelectedIndexChanged synchronously; with no items nothing is selected.
            m_internalChange = true;
            if (Items.Count > 0)
            {
                SelectedIndex = 0;
            }
            m_internalChange = false;
        }
    }
}
