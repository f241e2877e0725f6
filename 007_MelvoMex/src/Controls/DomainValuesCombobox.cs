/*
 * A drop-down list of a geodatabase domain's names. Setting Domain calls FillValues, which
 * rebuilds the items from the domain's name and value lists, applies the optional value or name
 * filter, prepends a null item when CanNullValue is set, and widens the drop-down to fit.
 * m_indices records which combo item shows which domain entry. The SelectedDomainIndex,
 * SelectedDomainName and SelectedDomainValue properties translate through that map in both
 * directions. The filters and CanNullValue are read only while items are filled, so set them
 * before Domain or call FillValues again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Properties;
using MelvoMex.Utils;

namespace MelvoMex.Controls
{
  public class DomainValuesCombobox : SmartCombobox
  {
    private IList<string> m_names;
    private IList<object> m_values;
    private IDomain m_domain;
    /// <summary>
    /// Maps a domain entry's position in m_names and m_values to its item index in the combo; key
    /// -1 is the null item. For example, with CanNullValue and three unfiltered names, keys -1, 0,
    /// 1 and 2 map to items 0, 1, 2 and 3.
    /// </summary>
    private readonly Dictionary<int, int> m_indices = new Dictionary<int, int>();

    public DomainValuesCombobox()
    {
      DropDownStyle = ComboBoxStyle.DropDownList;
    }

    public DomainValuesCombobox(IContainer container)
    {
      container.Add(this);
      DropDownStyle = ComboBoxStyle.DropDownList;
    }

    /// <summary>
    /// Clears and rebuilds the items and the index map from the current Domain, filters and
    /// CanNullValue. It is called from the Domain setter and can be called again after changing a
    /// filter.
    /// </summary>
    public void FillValues()
    {
      m_indices.Clear();
      Items.Clear();

      if (CanNullValue)
      {
        Items.Add(Resources.NULL_VALUE);
        m_indices.Add(-1, Items.Count - 1);
      }

      // Any exception while filling is swallowed, so the items added up to that point stay in the
      // list.
      try
      {
        if (Domain == null)
        {
          return;
        }

        m_names = MelvoMex.Utils.GdbUtils.GetDomainNames(Domain);
        m_values = MelvoMex.Utils.GdbUtils.GetDomainValues(Domain);

        if (m_names != null && m_values != null)
        {
          // When a value filter is present it takes priority and the name filter is ignored; only
          // one filter is ever applied.
          if (DomainValuesFilter != null && DomainValuesFilter.Count > 0)
          {
            for (int valueIndex = 0; valueIndex < m_values.Count; valueIndex++)
            {
              // An entry is kept only when its value equals some filter value and both lists have
              // the same length. Example: values {1, 2, 3} with filter {3} add only the third
              // name, so the map holds 2 → 0, or -1 → 0 and 2 → 1 when the null item is present.
              if (DomainValuesFilter.Any(valueFilter => CommonUtils.AreObjectsEqual(m_values[valueIndex], valueFilter))
                  && m_names.Count == m_values.Count)
              {
                Items.Add(m_names[valueIndex]);
                m_indices.Add(valueIndex, Items.Count - 1);
              }
            }
          }
          else if (DomainNamesFilter != null && DomainNamesFilter.Count > 0)
          {
            for (int i = 0; i < m_names.Count; i++)
            {
              foreach (var domainName in DomainNamesFilter)
              {
                // Names match case-insensitively in the current culture, and the item shows the
                // filter's spelling. The break stops a name that matches several filter entries
                // from being added twice.
                if (m_names[i].Equals(domainName, System.StringComparison.CurrentCultureIgnoreCase))
                {
                  Items.Add(domainName);
                  m_indices.Add(i, Items.Count - 1);
                  break;
                }
              }
            }
          }
          else
          {
            for (int i = 0; i < m_names.Count; i++)
            {
              Items.Add(m_names[i]);
              m_indices.Add(i, Items.Count - 1);
            }
          }

          // The drop-down width only ever grows: it is the widest measured domain name, plus the
          // scroll bar width when the items exceed MaxDropDownItems. Every domain name is
          // measured, including names the filters left out.
          int newDropDownWidth = DropDownWidth;
          using (var graphics = this.CreateGraphics())
          {
            var reference = Font;
            int vertScrollBarWidth = (Items.Count > MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

            for (int wordIndex = 0; wordIndex < m_names.Count; wordIndex++)
            {
              var newStrSize = (int)graphics.MeasureString(m_names[wordIndex], reference).Width + vertScrollBarWidth;
              if (newStrSize > newDropDownWidth)
              {
                newDropDownWidth = newStrSize;
              }
            }
          }

          DropDownWidth = newDropDownWidth;
        }
      }
      catch (System.Exception)
      {
      }
    }

    public IDomain Domain
    {
      get
      {
        return m_domain;
      }
      set
      {
        m_domain = value;
        FillValues();
      }
    }

    public IList<string> DomainNamesFilter { get; set; }

    public IList<object> DomainValuesFilter { get; set; }

    /// <summary>
    /// The getter finds the map key whose item index is the current selection, so the null item
    /// gives -1 and no selection also gives -1. The setter selects the entry's item; an unknown or
    /// filtered-out index falls back to the null item when CanNullValue is set, and otherwise
    /// clears the selection.
    /// </summary>
    public int SelectedDomainIndex
    {
      get
      {
        if (SelectedIndex >= 0)
        {
          foreach (var kvp in m_indices)
          {
            if (kvp.Value == SelectedIndex)
            {
              return kvp.Key;
            }
          }
        }

        return SelectedIndex;
      }

      set
      {
        if (m_indices.ContainsKey(value))
        {
          SelectedIndex = m_indices[value];
        }
        else if (CanNullValue)
        {
          SelectedIndex = m_indices[-1];
        }
        else
        {
          SelectedIndex = -1;
        }
      }
    }

    /// <summary>
    /// When CanNullValue is set, item 0 is the null item and reads as null. Any other item is
    /// mapped back through SelectedDomainIndex into m_names. The setter compares names exactly,
    /// matching only entries that are listed; anything else selects the null item or clears the
    /// selection.
    /// </summary>
    public string SelectedDomainName
    {
      get
      {
        if (m_names != null && SelectedIndex >= 0)
        {
          if (CanNullValue)
          {
            return (SelectedIndex == 0) ? null : m_names[SelectedDomainIndex];
          }

          return m_names[SelectedDomainIndex];
        }

        return null;
      }
      set
      {
        if (m_names != null && value != null)
        {
          for (int index = 0; index < m_names.Count; index++)
          {
            if (m_names[index] == value && m_indices.ContainsKey(index))
            {
              SelectedIndex = m_indices[index];
              return;
            }
          }
        }

        if (CanNullValue && Items.Count > 0)
        {
          SelectedIndex = 0;
        }
        else
        {
          SelectedIndex = -1;
        }
      }
    }

    /// <summary>
    /// DBNull is treated like null. Values are compared with CommonUtils.AreObjectsEqual. A value
    /// whose entry was filtered out hits the break and falls back to the null item or to no
    /// selection. SelectedIndex is assigned only when it changes, and any exception clears the
    /// selection.
    /// </summary>
    public object SelectedDomainValue
    {
      get
      {
        if (m_values != null && SelectedIndex >= 0)
        {
          if (CanNullValue)
          {
            return (SelectedIndex == 0) ? null : m_values[SelectedDomainIndex];
          }

          return m_values[SelectedDomainIndex];
        }

        return null;
      }
      set
      {
        try
        {
          if (m_values != null)
          {
            if (value == System.Convert.DBNull)
            {
              value = null;
            }

            if (value != null && Items.Count > 0)
            {
              for (int valueIndex = 0; valueIndex < m_values.Count; valueIndex++)
              {
                if (CommonUtils.AreObjectsEqual(value, m_values[valueIndex]))
                {
                  if (!m_indices.ContainsKey(valueIndex))
                  {
                    break;
                  }

                  int itemIndex = m_indices[valueIndex];
                  if (itemIndex != SelectedIndex)
                  {
                    SelectedIndex = itemIndex;
                  }

                  return;
                }
              }
            }
          }

          if (CanNullValue && Items.Count > 0)
          {
            SelectedIndex = 0;
          }
          else
          {
            SelectedIndex = -1;
          }
        }
        catch (System.Exception)
        {
          SelectedIndex = -1;
        }
      }
    }

    public bool CanNullValue { get; set; }

    /// <summary>
    /// Setting this changes MaxDropDownItems, which the next FillValues uses to decide whether to
    /// add the scroll bar width.
    /// </summary>
    public int MaxViewNames
    {
      get
      {
        return MaxDropDownItems;
      }
      set
      {
        MaxDropDownItems = value;
      }
    }

    /// <summary>
    /// Pairs every domain value with its name, ignoring the filters, and returns an empty
    /// dictionary when the lists are missing or differ in length. A duplicate value makes
    /// Dictionary.Add throw.
    /// </summary>
    public IDictionary<object, string> ValuesAndNames
    {
      get
      {
        var items = new Dictionary<object, string>();
        if (m_values != null && m_names != null && m_values.Count == m_names.Count)
        {
          for (int index = 0; index < m_values.Count; index++)
          {
            items.Add(m_values[index], m_names[index]);
          }
        }

        return items;
      }
    }
  }
}
