/*
 * A TextBox that holds a number of a chosen numeric type and hands parsing, formatting and range
 * checks to a format object picked by DataType. Every assignment to Text runs the new text back
 * through that format. While the control is focused, text is kept if it could still become valid;
 * otherwise it must parse and lie within Min..Max, or it is cleared. Typed characters and pastes
 * are checked before they land, by building the text that would result and asking the format about
 * it. Value parses the current text on each read, and the typed getters clamp that result to their
 * own type's range.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MelvoMex.Utils;

namespace MelvoMex.Controls
{
    /// <summary>
    /// Represents numeric control that contains user supplied value, whether it is fully valid or not.
    /// </summary>
    public class SmartNumericControl : TextBox
    {
        #region construction

        /// <summary>
        /// Instantiates a new instance of the <see cref="T:SmartNumericControl"/> class.
        /// </summary>
        public SmartNumericControl() : this(null) { }

        /// <summary>
        /// Instantiates a new instance of the <see cref="T:SmartNumericControl"/> class.
        /// </summary>
        /// <param name="container">An <c>IContainer</c> that represents the container for the control. </param>
        public SmartNumericControl(IContainer container)
        {
            // DataType has to come first because its setter creates DataFormat, which nearly every
            // other member, including the Text setter it calls, dereferences.
            DataType = NumericType.Double;

            if (container != null)
            {
                container.Add(this);
            }

            // Assigning empty menus keeps the standard edit menu from appearing, so pasting goes
            // through the key combinations checked in ProcessCmdKey.
            this.ContextMenu = new ContextMenu();
            this.ContextMenuStrip = new ContextMenuStrip();
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns pseudo-abstract format used by control.
        /// Actually returns instance of SmartNumericControlFormat with appropriate type parameter
        /// </summary>
        private SmartNumericControlFormat DataFormat { get; set; }

        /// <summary>
        /// Represents number precision
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Behavior")]
        [Description("Indicates the number of significant digits (precision) in the value. It is intended for floating-point value.")]
        public int Precision
        {
            get
            {
                // Only formats implementing ISmartPrecisionAwareNumericControlFormat carry a
                // precision; the Short format shown does not, so it reports -1.
                return (DataFormat is ISmartPrecisionAwareNumericControlFormat)
                                  ? ((ISmartPrecisionAwareNumericControlFormat)DataFormat).Precision
                                  : -1;
            }
            set
            {
                // The range check runs even when the current format ignores precision, in which
                // case the assignment has no other effect.
                if (value < -1 || value > 15)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Precision must be in range (-1 to 15)");
                }
                if (DataFormat is ISmartPrecisionAwareNumericControlFormat)
                {
                    ((ISmartPrecisionAwareNumericControlFormat)DataFormat).Precision = value;
                }
                // Reassigning the text sends it through the Text setter, so the current contents
                // are reformatted under the new precision.
                Text = base.Text;
            }
        }

        /// <summary>
        /// Represents NOT ReadOnly, i.e. Editable property for Designer.
        /// This property removed from BrowsableAttribute.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Behavior")]
        [Description("Indicates whether number in the control is editable.")]
        public bool Editable
        {
            // Editable keeps no state of its own; it is the inverse of ReadOnly.
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }

        /// <summary>
        /// The type the value should be treated as.
        /// This property determines numeric type. Once changed, previous control value is invalidated.
        /// </summary>
        [DefaultValue(NumericType.Double)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Appearance")]
        [Description("Represents current type of control's numeric value.")]
        public NumericType DataType
        {
            get { return DataFormat.DataType; }
            set
            {
                // Each branch builds a fresh format with its type's default bounds, so Min and Max
                // set earlier are discarded. A value matching no branch keeps the previous format.
                if (value == NumericType.Short)
                {
                    DataFormat = new SmartNumericControlShortFormat();
                }
                else if (value == NumericType.Integer)
                {
                    DataFormat = new SmartNumericControlIntegerFormat();
                }
                else if (value == NumericType.Long)
                {
                    DataFormat = new SmartNumericControlLongFormat();
                }
                else if (value == NumericType.Single)
                {
                    DataFormat = new SmartNumericControlSingleFormat();
                }
                else if (value == NumericType.Double)
                {
                    DataFormat = new SmartNumericControlDoubleFormat();
                }

                // Existing text is revalidated for the new type. For example, "3.5" switched to
                // Short fails Int16 parsing, so the text is cleared.
                Text = base.Text;
            }
        }

        /// <summary>
        /// The value of control as it is treated internally. Default value is <c>null</c>.
        /// You can assign some value syntactically correct for current format.
        /// If you assign value out of allowable range, Min or Max dependent on your value is assigned.
        /// If you assign incorrect value, <c>null</c> is assigned.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Appearance")]
        [Description("Current value.")]
        public object Value
        {
            get
            {
                // Empty text yields null without calling the format. Otherwise the format returns
                // a boxed value, or null when the text does not parse. Exceptions are shown to the
                // user and also yield null.
                try
                {
                    var textToParse = Text;
                    if (string.IsNullOrEmpty(textToParse))
                    {
                        return null;
                    }
                    return DataFormat.TryParse(textToParse);
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(this, ex.ToString());
                    return null;
                }
            }
            set
            {
                // The format's ToString gives an empty string for null or non-convertible values
                // and throws for strings. The Text setter then checks the range; with Max 100 and
                // no focus, assigning 500 leaves the text empty.
                Text = DataFormat.ToString(value);
            }
        }

        [Category("Appearance")]
        [Description("Indicates whether value is null.")]
        public bool IsNull
        {
            // Each read reparses the text, and each typed getter below reads Value up to three
            // times.
            get { return (Value == null); }
        }

        [Category("Appearance")]
        [Description("Represents a value as Int16.")]
        public short ShortValue
        {
            get
            {
                if (!IsNull)
                {
                    // Going through double lets out-of-range values clamp instead of letting
                    // Convert.ToInt16 throw OverflowException; for example, 40000 gives 32767. A
                    // null value reaches Convert.ToInt16(null), which returns 0, and a fractional
                    // double is rounded to the nearest even integer, so 2.5 gives 2.
                    var longValue = Convert.ToDouble(Value);
                    if (longValue > short.MaxValue)
                    {
                        return short.MaxValue;
                    }
                    if (longValue < short.MinValue)
                    {
                        return short.MinValue;
                    }
                }
                return Convert.ToInt16(Value);
            }
        }

        [Category("Appearance")]
        [Description("Represents a value as Int32.")]
        public int IntValue
        {
            get
            {
                if (!IsNull)
                {
                    // Same clamping as ShortValue, so 3e9 returns int.MaxValue and null returns 0.
                    var longValue = Convert.ToDouble(Value);
                    if (longValue > int.MaxValue)
                    {
                        return int.MaxValue;
                    }
                    if (longValue < int.MinValue)
                    {
                        return int.MinValue;
                    }
                }
                return Convert.ToInt32(Value);
            }
        }

        [Category("Appearance")]
        [Description("Represents a value as Int64.")]
        public long LongValue
        {
            get
            {
                if (!IsNull)
                {
                    // Same clamping pattern, using the Int64 limits.
                    var longValue = Convert.ToDouble(Value);
                    if (longValue > long.MaxValue)
                    {
                        return long.MaxValue;
                    }
                    if (longValue < long.MinValue)
                    {
                        return long.MinValue;
                    }
                }
                return Convert.ToInt64(Value);
            }
        }

        [Category("Appearance")]
        [Description("Represents a value as Single.")]
        public float FloatValue
        {
            get
            {
                if (!IsNull)
                {
                    // Doubles beyond the float range clamp to float.MaxValue or float.MinValue
                    // instead of becoming infinity.
                    var longValue = Convert.ToDouble(Value);
                    if (longValue > float.MaxValue)
                    {
                        return float.MaxValue;
                    }
                    if (longValue < float.MinValue)
                    {
                        return float.MinValue;
                    }
                }
                return Convert.ToSingle(Value);
            }
        }

        [Category("Appearance")]
        [Description("Represents a value as Double.")]
        public double DoubleValue
        {
            // No clamping is needed here, and a null Value converts to 0.
            get { return Convert.ToDouble(Value); }
        }

        [Category("Behavior")]
        [Description("Represents a lower bound of allowable range.")]
        public object Min
        {
            get
            {
                // The format stores the bound as its own type, so the value read back is a boxed
                // Int16, Double, and so on.
                return DataFormat.Min;
            }
            set
            {
                // Null restores the type's own limit; any other value goes through Convert to the
                // format type. The current text is not rechecked until the next Text assignment or
                // Leave.
                DataFormat.Min = value;
            }
        }

        [Category("Behavior")]
        [Description("Represents a upper bound of allowable range.")]
        public object Max
        {
            get
            {
                return DataFormat.Max;
            }
            set
            {
                DataFormat.Max = value;
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Focused text only has to pass IsPossiblyValid, which checks just the bound on
                // the value's sign side. Unfocused text must parse and lie within Min..Max.
                string displayValue;
                //if we have string that couldn't be truly parsed we behave as follows
                //if focused then we try to find substring that corresponds current format
                //otherwise we drop whole string
                if (Focused ? DataFormat.IsPossiblyValid(value) : DataFormat.IsStrictlyValid(value))
                {
                    // Accepted text is normalised by parsing and formatting again, so "007"
                    // becomes "7". A lone "-" passes the focused check but parses to null, so
                    // assigning it here clears the text.
                    var v = DataFormat.TryParse(value);
                    displayValue = DataFormat.ToString(v);
                }
                else
                {
                    displayValue = string.Empty;
                }

                base.Text = displayValue;
            }
        }

        #endregion

        #region methods

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                //when paste into control
                if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert))
                {
                    var data = Clipboard.GetDataObject();
                    if (data == null)
                    {
                        throw new NullReferenceException("Can't get clipboard data");
                    }
                    // When the clipboard holds no text, GetData gives null, which concatenates as
                    // empty. The candidate is then the current text with the selection removed.
                    var textToPaste = (string)data.GetData(DataFormats.Text);
                    var notAllow = !IsValidAfterPaste(textToPaste);
                    if (notAllow)
                    {
                        // Returning true consumes the key, so the rejected paste never reaches the
                        // TextBox.
                        return true;
                    }
                }

                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }

            // Reached only after an exception; the key is again marked as handled, so nothing is
            // pasted.
            return true;
        }

        /// <summary>
        /// This method checks whether the result of concatenating the current text and user supplied text forms a valid text for the current data format.
        /// </summary>
        /// <param name="newTextToPaste">Text entered by user</param>
        /// <returns><c>true</c> if the concatenation of existing text with new text is valid one, <c>false</c> otherwise</returns>
        private bool IsValidAfterPaste(string newTextToPaste)
        {
            // The candidate is the text as it would be once the selection is replaced. With "12"
            // and the caret after "1", typing "5" gives "152"; with "12" fully selected, pasting
            // "9" gives "9".
            var candidateToPaste = base.Text.Substring(0, SelectionStart) + newTextToPaste + base.Text.Substring(SelectionStart + SelectionLength);

            // With Min 10 and Max 100, typing "5" is accepted because a non-negative value is
            // checked only against Max. The strict check on Leave later clears it.
            var isValidAfter = DataFormat.IsPossiblyValid(candidateToPaste);

            return isValidAfter;
        }

        protected override void OnLeave(EventArgs e)
        {
            try
            {
                // Empty text is left alone. Invalid or out-of-range text is cleared through
                // base.Text, bypassing the setter. Valid text goes through Text to be reformatted:
                // where the decimal separator is ".", "12." is completed to "12.0", parses as 12
                // and shows "12".
                if (base.Text.Length > 0)
                {
                    if (!DataFormat.IsStrictlyValid(base.Text))
                    {
                        base.Text = string.Empty;
                    }
                    else
                    {
                        Text = base.Text;
                    }
                }
                base.OnLeave(e);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            try
            {
                var theChar = e.KeyChar;
                // Control characters such as Backspace pass unchecked. Space is rejected outright,
                // before any format check.
                if (!char.IsControl(theChar))
                {
                    if (theChar == ' ')
                    {
                        e.Handled = true;
                        return;
                    }

                    // For example, "-" typed into empty text is allowed only when Min is below
                    // zero, and a letter fails parsing and is suppressed.
                    var notAllow = !IsValidAfterPaste(theChar.ToString(CultureInfo.CurrentCulture));
                    if (notAllow)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }

            // The base handler still runs after a rejection, so KeyPress subscribers see the
            // character with Handled already set.
            base.OnKeyPress(e);
        }

        #endregion

        #region nested types

        /// <summary>
        /// The DataType setter maps each member to its own format class; the Description attributes
        /// name the matching CLR types.
        /// </summary>
        public enum NumericType
        {
            [Description("Int16")]
            Short,
            [Description("Int32")]
            Integer,
            [Description("Int64")]
            Long,
            [Description("Single")]
            Single,
            [Description("Double")]
            Double
        }

        #endregion
    }
}
