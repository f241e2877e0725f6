using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using MelvoMex.Properties;
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;

namespace MelvoMex.Utils
{
    /// <summary>
    /// Class contains common general methods
    /// </summary>
    public static class CommonUtils
    {
        // ***** Members

        #region Win32Calls

        // added these two new calls to help find the ArcMap windows and bring it to the from if it's not
        // already there -- the top window 
        //http://www.pinvoke.net/default.aspx/user32.GetForegroundWindow

        /// <summary>The SetForegroundWindow function brings the thread that created the specified window 
        /// into the foreground and activates the window. Keyboard input is directed to the window, and 
        /// various visual cues are changed for the user. The system assigns a slightly higher priority 
        /// to the thread that created the foreground window than it does to other threads.
        /// </summary>
        /// <param name="hWnd">[in] Handle to the window that should be activated and brought to the foreground.</param>
        /// <returns>If the window was brought to the foreground, the return value is nonzero. If the window was not brought to the foreground, the return value is zero.</returns>
        [DllImport("user32.dll", SetLastError = true)]
        static extern int SetForegroundWindow(IntPtr hWnd);

        /// <summary>The GetForegroundWindow function returns a handle to the foreground window.</summary>
        /// <remarks>The foreground window is the window with which the user is currently working. The system assigns a slightly higher priority to the thread that creates the foreground window than it does to other threads.</remarks>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetForegroundWindow();
        #endregion

        //  Object representing missing value that can be passed to COM methods.  Use this value when calling any
        //  Esri methods that expect the object to be optional and these methods don't accept nulls.
        public static object Missing = Type.Missing;

        // ***** Methods

        /// <summary>
        /// Sorts the elements in a list using the specified comparer while preserving
        /// the order of equal elements.
        /// </summary>
        /// 
        /// <remarks>
        /// The partition scans the segment from both ends and uses the middle item of
        /// the segment as the pivot. Equal items are ordered by their original index,
        /// which keeps the sort stable.
        /// </remarks>
        public static void StableSortInPlace<T>(IList<T> list, IComparer<T> comparer)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            if (list.IsReadOnly)
            {
                throw new ArgumentException("The list may not be read only.", "list");
            }

            // indices holds each item's original position; it moves together with its item and
            // breaks ties between equal items, which is what makes the sort stable.
            int[] indices = new int[list.Count];
            for (int i = 0; i < indices.Length; ++i)
            {
                indices[i] = i;
            }

            // Explicit stack of segments still to be sorted, used instead of recursion.
            const int StackToAllocateForSort = 32;
            // Each partition pushes only the larger side and carries on with the smaller one, so
            // the stack depth stays near log2 of the count; 32 entries cover any int-sized list.
            int[] lowStack = new int[StackToAllocateForSort];
            int[] highStack = new int[StackToAllocateForSort];
            int stackTop = 0;
            int lo = 0;
            int hi = list.Count - 1;
            // i is declared here so the partition scan below can reuse it as its left cursor.
            for (int i = 0; true;)
            {
                // Two-element segment: one compare-and-swap finishes it, and setting lo = hi marks
                // the segment as done.
                if ((hi - lo) == 1)
                {
                    // This is a simple comparison and swap.
                    T loItem = list[lo];
                    T hiItem = list[hi];
                    int loIndex = indices[lo];
                    int hiIndex = indices[hi];
                    int comparisonResult = comparer.Compare(loItem, hiItem);
                    // Equal items are swapped only when their original indices are out of order,
                    // so ties keep their input order.
                    if ((comparisonResult > 0) || ((comparisonResult == 0) && (loIndex > hiIndex)))
                    {
                        list[hi] = loItem;
                        indices[hi] = loIndex;
                        list[lo] = hiItem;
                        indices[lo] = hiIndex;
                    }
                    // lo = hi makes the segment empty, so the next pass pops the stack or stops.
                    lo = hi;
                }
                else if (lo < hi)
                {
                    // This is the pivot selection and partition code.
                    // The pivot is the item in the middle of the segment.
                    int mid = (int)((uint)(hi + lo) / 2);
                    T loItem = list[lo];
                    T midItem = list[mid];
                    T hiItem = list[hi];
                    int loIndex = indices[lo];
                    int midIndex = indices[mid];
                    int hiIndex = indices[hi];

                    // Sort lo, mid and hi appropriately, then pick mid as the pivot.
                    int comparisonResult;
                    // Median of three on the local copies: after these compares loItem <= midItem
                    // <= hiItem, with original index as the tiebreak.
                    if ((comparisonResult = comparer.Compare(loItem, midItem)) > 0 ||
                        ((comparisonResult == 0) && (loIndex > midIndex)))
                    {
                        T temp = loItem;
                        loItem = midItem;
                        midItem = temp;
                        int tempIndex = loIndex;
                        loIndex = midIndex;
                        midIndex = tempIndex;
                    }
                    // If lo is greater than hi, the three values rotate (lo takes hi, mid takes
                    // lo, hi takes mid), and no further compare is needed.
                    if (((comparisonResult = comparer.Compare(loItem, hiItem)) > 0) ||
                        ((comparisonResult == 0) && (loIndex > hiIndex)))
                    {
                        T temp = hiItem;
                        hiItem = midItem;
                        midItem = loItem;
                        loItem = temp;
                        int tempIndex = hiIndex;
                        hiIndex = midIndex;
                        midIndex = loIndex;
                        loIndex = tempIndex;
                    }
                    else
                    {
                        if (((comparisonResult = comparer.Compare(midItem, hiItem)) > 0) ||
                            ((comparisonResult == 0) && (midIndex > hiIndex)))
                        {
                            T temp = hiItem;
                            hiItem = midItem;
                            midItem = temp;
                            int tempIndex = hiIndex;
                            hiIndex = midIndex;
                            midIndex = tempIndex;
                        }
                    }
                    // A three-element segment is fully sorted by the median of three, so it is
                    // written back and closed without partitioning.
                    if (lo == hi - 2)
                    {
                        list[lo] = loItem;
                        list[mid] = midItem;
                        list[hi] = hiItem;
                        indices[lo] = loIndex;
                        indices[mid] = midIndex;
                        indices[hi] = hiIndex;
                        lo = hi;
                    }
                    else
                    {
                        // Put the lowest item at the lo position to act as a stopper.
                        list[lo] = loItem;
                        indices[lo] = loIndex;
                        // Put the hi item at the mid position so that the mid item can be
                        // correctly re-sorted for stability.
                        list[mid] = hiItem;
                        indices[mid] = hiIndex;
                        T pivot = midItem;
                        // The pivot is parked at hi, which acts as the stopper for the right scan.
                        list[hi] = pivot;
                        int pivotIndex = midIndex;
                        indices[hi] = pivotIndex;
                        i = lo;
                        int right = hi;
                        int pivotComparisonResult;
                        T comparisonLoItem;
                        // Partition the list.
                        for (; ; )
                        {
                            // Items are ordered by (value, original index), so no item compares
                            // equal to the pivot except the pivot itself; both scans stop at the
                            // stoppers.
                            while ((pivotComparisonResult = comparer.Compare(comparisonLoItem = list[++i], pivot))
                                < 0 || (pivotComparisonResult == 0 && indices[i] < pivotIndex))
                            {
                            }
                            T comparisonHiItem;
                            while ((pivotComparisonResult = comparer.Compare(comparisonHiItem = list[--right], pivot))
                                > 0 || (pivotComparisonResult == 0 && indices[right] > pivotIndex))
                            {
                            }
                            // Once the cursors cross, everything left of i belongs before the
                            // pivot and everything right of right belongs after it.
                            if (right < i)
                            {
                                break;
                            }
                            int comparisonHiIndex = indices[right];
                            list[i] = comparisonHiItem;
                            list[right] = comparisonLoItem;
                            indices[right] = indices[i];
                            indices[i] = comparisonHiIndex;
                        }
                        // Put the pivot item at its correct position
                        list[hi] = comparisonLoItem;
                        indices[hi] = indices[i];
                        list[i] = pivot;
                        indices[i] = pivotIndex;
                        // i now marks the start of the right segment; the pivot at its final slot
                        // is excluded from both sides.
                        ++i;
                        // Push the larger side onto the stack and continue with the
                        // smaller side to keep the stack small.
                        if ((right - lo) > (hi - i))
                        {
                            lowStack[stackTop] = lo;
                            highStack[stackTop] = right;
                            ++stackTop;
                            lo = i;
                        }
                        else
                        {
                            lowStack[stackTop] = i;
                            highStack[stackTop] = hi;
                            ++stackTop;
                            hi = right;
                        }
                    }
                }
                else
                {
                    // The current segment is done, so the next pending one is popped; an empty
                    // stack means the whole list is sorted.
                    if (stackTop > 0)
                    {
                        --stackTop;
                        lo = lowStack[stackTop];
                        hi = highStack[stackTop];
                        continue;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Compares if two fonts are the same
        /// </summary>
        /// <param name="font1">First font to compare</param>
        /// <param name="font2">Second font to compare</param>
        /// <returns>True if both nulls or fonts are equal, false otherwise</returns>
        public static bool Equals(Font font1, Font font2)
        {
            if (font1 == null && font2 == null)
            {
                return true;
            }
            if ((font1 == null && font2 != null) || (font1 != null && font2 == null))
            {
                return false;
            }
            // Both fonts are non-null here, so Font.Equals decides.
            return font1.Equals(font2);
        }

        /// <summary>
        /// Check if two object a are equal
        /// </summary>
        /// <param name="obj1">Object to check</param>
        /// <param name="obj2">Object to check</param>
        /// <returns>True if objects are the same. False otherwise</returns>
        public static bool AreObjectsEqual(this object obj1, object obj2)
        {
            // DBNull is folded into null, so a database null equals a plain null.
            object obj11 = obj1 == null ? null : (Convert.IsDBNull(obj1) ? null : obj1);
            object obj22 = obj2 == null ? null : (Convert.IsDBNull(obj2) ? null : obj2);

            if (obj11 == null && obj22 == null)
            {
                return true;
            }
            if ((obj11 == null && obj22 != null) || (obj11 != null && obj22 == null))
            {
                return false;
            }

            if (obj11.Equals(obj22))
            {
                return true;
            }
            // Boxed numbers of different types, such as Int32 1 and Double 1.0, fail Equals; here
            // they are compared as doubles.
            if ((obj11 is IConvertible) && (obj22 is IConvertible))
            {
                //special case for double, because of error in binary precision 2.2 == 2.2000000000000002
                TypeCode typeCode1 = ((IConvertible)obj11).GetTypeCode();
                TypeCode typeCode2 = ((IConvertible)obj22).GetTypeCode();

                if (IsNumericTypeCode(typeCode1) && IsNumericTypeCode(typeCode2))
                {
                    // double.Epsilon is the smallest positive double, so this is true only when
                    // the difference is exactly zero, e.g. 2.2 against 2.2000000000000002 gives
                    // false.
                    return Math.Abs((((IConvertible)obj11).ToDouble(CultureInfo.CurrentCulture.NumberFormat) - ((IConvertible)obj22).ToDouble(CultureInfo.CurrentCulture.NumberFormat))) < double.Epsilon;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if a type is numeric
        /// </summary>
        /// <param name="typeCode">Type to check</param>
        /// <returns>Return true if type is numeric, false otherwise</returns>
        public static bool IsNumericTypeCode(TypeCode typeCode)
        {
            // UInt16, UInt32 and UInt64 are not in this list, so they count as non-numeric.
            switch (typeCode)
            {
                case TypeCode.Double:
                case TypeCode.Byte:
                case TypeCode.Decimal:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Single:
                case TypeCode.SByte:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Check if two values are equal with precision
        /// </summary>
        /// <param name="value1">First value to be compared</param>
        /// <param name="value2">Second value to be compared</param>
        /// <param name="precision">Precision for round operator</param>
        /// <returns>True if values are the same</returns>
        public static bool AreValuesStrictEqualWithPrecision(double value1, double value2, int precision)
        {
            // Values are rounded before the compare, e.g. 1.234 and 1.2349 at precision 2 both
            // become 1.23 and are equal.
            return (Math.Round(value1, precision) == Math.Round(value2, precision));
        }

        /// <summary>
        /// Check if two values are equal with precision
        /// </summary>
        /// <param name="value1">First value to be compared</param>
        /// <param name="value2">Second value to be compared</param>
        /// <param name="precision">Precision for comparison</param>
        /// <returns>True if values are the same</returns>
        public static bool AreValuesWeakEqualWithPrecision(double value1, double value2, int precision)
        {
            // precision is an absolute tolerance here, not a number of digits; e.g. 3.2 and 4.1
            // differ by 0.9 < 1, so they are equal at precision 1.
            return (Math.Abs(value1 - value2) < precision);
        }

        /// <summary>
        /// Checks whether or not an object is null or DBNull
        /// </summary>
        /// <param name="obj">Object to check</param>
        /// <returns>True if object is null or DBNull, false otherwise</returns>
        public static bool IsNull(object obj)
        {
            return ((obj == null) || Convert.IsDBNull(obj));
        }

        /// <summary>
        /// Checks whether or not value of argument is undefined
        /// </summary>
        /// <param name="datetime">Value to check</param>
        /// <returns>True if value undefined, false otherwise</returns>
        public static bool IsUndefinedDate(DateTime? datetime)
        {
            // DateTime.MinValue is treated as "no date", the same as null.
            return (!datetime.HasValue || datetime == DateTime.MinValue);
        }

        /// <summary>
        /// Method to create new GUID in the form of standard 36 chars GUID string
        /// </summary>
        /// <returns>New unique GUID</returns>
        public static string CreateGUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Replaces Norwegian letters with non-Norwegian equivalents
        /// </summary>
        /// <param name="text">Text to perform letter replacement in</param>
        /// <returns>Non-Norwegian text</returns>
        public static string ReplaceNorwegianLetters(string text)
        {
            // Å and Æ each become two letters, so the result can be longer than the input.
            return text.Replace("Ø", "O").Replace("ø", "o").Replace("Å", "AA").Replace("å", "aa").Replace("Æ", "AE").Replace("æ", "ae");
        }

        /// <summary>
        /// Method to convert units using ArcObjects UnitConversion
        /// </summary>
        /// <param name="value">The original value which needs to be converted</param>
        /// <param name="oldUnit">original unit</param>
        /// <param name="newUnit">new unit</param>
        /// <returns>The new value in the new new unit</returns>
        public static double ConvertUnit(double value, esriUnits oldUnit, esriUnits newUnit)
        {
            IUnitConverter unitConverter = new UnitConverterClass();
            double convertedValue = unitConverter.ConvertUnits(value, oldUnit, newUnit);

            // The converter is released as soon as it has been used instead of waiting for the
            // finalizer.
            ReleaseComObject(unitConverter);

            return convertedValue;
        }

        /// <summary>
        /// Converts meters to the unit used in the Spatial Reference System
        /// </summary>
        /// <param name="meters">Value in meters</param>
        /// <param name="spatialReference">Spatial Reference System to retrieve unit from</param>
        /// <returns>Meters in spatial system unit</returns>
        public static double ConvertMetersToSpatialReferenceUnits(double meters, ISpatialReference spatialReference)
        {
            double result = 0;

            // With no reference or an unknown coordinate system, the meters are returned
            // unchanged.
            if (spatialReference == null || spatialReference is IUnknownCoordinateSystem)
            {
                result = meters;
            }
            else if (spatialReference is IProjectedCoordinateSystem)
            {
                // e.g. 100 m in a unit with 0.3048 meters per unit gives about 328.08.
                result = meters / ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
            }
            else if (spatialReference is IGeographicCoordinateSystem)
            {
                // Any other kind of spatial reference falls through and returns 0.
                result = ConvertDegreesToRadians(ConvertUnit(meters, esriUnits.esriMeters, esriUnits.esriDecimalDegrees)) / ((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit;
            }

            return result;
        }

        /// <summary>
        /// Convert radians to degrees value
        /// </summary>
        /// <param name="radians">Value in radians</param>
        /// <returns>Degree value</returns>
        public static double ConvertRadiansToDegrees(double radians)
        {
            return radians * 180 / Math.PI;
        }

        /// <summary>
        /// Convert degrees to radians value
        /// </summary>
        /// <param name="degrees">Value in degrees</param>
        /// <returns>Radians value</returns>
        public static double ConvertDegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
        
        /// <summary>
        /// Returns a string representation of a TimeSpan value. If removeSecondsIfZero is true,
        /// the seconds and milliseconds part of the TimeSpan will be removed if it is zero.
        /// </summary>
        /// <param name="timeSpan">TimeSpan to convert to string</param>
        /// <param name="removeSecondsIfZero">True means to remove Seconds and Miliseconds if zero</param>
        /// <returns>string representation</returns>
        public static string TimeSpanToString(TimeSpan timeSpan, bool removeSecondsIfZero)
        {
            if (!removeSecondsIfZero)
            {
                return timeSpan.ToString();
            }

            string timeSpanString = string.Empty;
            
            // Days are written only when positive, so a negative TimeSpan loses its day part.
            if (timeSpan.Days > 0)
            {
                timeSpanString += timeSpan.Days + ".";
            }
            
            timeSpanString += timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00");
            
            // Seconds are dropped when zero, e.g. 1 day 2 h 5 min 0 s gives "1.02:05", and 3 s
            // gives "02:05:03"; milliseconds are never shown.
            if (timeSpan.Seconds > 0)
            {
                timeSpanString += ":" + timeSpan.Seconds.ToString("00");
            }

            return timeSpanString;
        }

        /// <summary>
        /// Method to release COM objects
        /// </summary>
        /// <param name="comObjects">COM objects to release</param>
        public static void ReleaseComObjects(params object[] comObjects)
        {
            if (comObjects != null)
            {
                foreach (object comObject in comObjects)
                {
                    ReleaseComObject(comObject);
                }
            }
        }

        /// <summary>
        /// Method to release one COM object
        /// </summary>
        /// <param name="comObject">COM object to release</param>
        public static void ReleaseComObject(this object comObject)
        {
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                // This drops one reference count; FinalReleaseComObject below drops them all.
                Marshal.ReleaseComObject(comObject);
            }
        }

        /// <summary>
        /// Method to release one COM object
        /// </summary>
        /// <param name="comObj">COM object to release</param>
        public static void FinalReleaseComObject(Object comObj)
        {
            if (comObj != null && Marshal.IsComObject(comObj))
            {
                Marshal.FinalReleaseComObject(comObj);
            }
        }

        /// <summary>
        /// Creates IWin32Wndow from win32 application handle pointer - used e.g. for login form
        /// </summary>
        /// <param name="hWnd">window handle pointer - see GetForeGroundWindow wind32 api call</param>
        /// <returns>IWin32Window object</returns>
        public static IWin32Window GetWin32ApplicationWnd(int hWnd) {
            return Win32Window.GetIWin32Window(hWnd);
        }

        /// <summary>
        /// Creates IWin32Wndow from win32 application handle pointer - used e.g. for login form
        /// </summary>
        /// <param name="hWnd">window handle pointer - see GetForeGroundWindow wind32 api call</param>
        /// <returns>IWin32Window object</returns>
        public static IWin32Window GetWin32ApplicationWnd(IntPtr hWnd)
        {
            return Win32Window.GetIWin32Window(hWnd);
        }

        /// <summary>
        /// Activates Window with handle <param name="hWnd"/> to be in front
        /// </summary>
        /// <param name="hWnd">Window Handle</param>
        public static void ActivateWindow(IntPtr hWnd)
        {
            SetForegroundWindow(hWnd);
        }

        /// <summary>
        /// Finds open forms of type T, that matches predicate function
        /// </summary>
        /// <typeparam name="T">type of form to look for</typeparam>
        /// <param name="predicate">function to invoke</param>
        /// <returns>array of found forms</returns>
        public static T[] FindOpenedForms<T>(Func<T,bool> predicate) where T:Form {
            if(predicate == null)
                throw new ArgumentNullException("predicate");
            // Forms owned by another thread are skipped because their properties cannot be read
            // here, so the predicate only ever sees forms of the calling thread.
            return Application.OpenForms.OfType<T>().Where(form => !form.InvokeRequired && predicate(form)).ToArray();
        }

        /// <summary>
        /// Finds open forms of type T
        /// </summary>
        /// <typeparam name="T">type of form to look for</typeparam>
        /// <returns>array of found forms</returns>
        public static T[] FindOpenedForms<T>() where T : Form {
            return Application.OpenForms.OfType<T>().Where(form => !form.InvokeRequired).ToArray();
        }

        /// <summary>
        /// Shows standard windows message box
        /// </summary>
        /// <param name="parent">parent window</param>
        /// <param name="text">message text</param>
        /// <param name="caption">message caption</param>
        /// <param name="buttons">available message buttons</param>
        /// <param name="icon">message icon</param>
        /// <returns>result of a message</returns>
        public static DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
            return MessageBox.Show(parent, text, caption, buttons, icon);
        }

        /// <summary>
        /// Shows standard windows message box
        /// </summary>
        /// <param name="parent">parent window</param>
        /// <param name="text">message text</param>
        /// <param name="caption">message caption</param>
        /// <param name="buttons">available message buttons</param>
        /// <param name="icon">message icon</param>
        /// <param name="defaultButton">default button</param>
        /// <returns>result of a message</returns>
        public static DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) {
            return MessageBox.Show(parent, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Shows message box with error information
        /// </summary>
        /// <param name="parent">parent window</param>
        /// <param name="text">message text</param>
        /// <returns>result of a message</returns>
        public static DialogResult ShowErrorMessage(System.Windows.Forms.IWin32Window parent, String text) {
            return ShowMessage(parent, text, Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows message box with warning information
        /// </summary>
        /// <param name="parent">parent window</param>
        /// <param name="text">message text</param>
        /// <returns>result of a message</returns>
        public static DialogResult ShowWarningMessage(System.Windows.Forms.IWin32Window parent, String text) {
            return ShowMessage(parent, text, Resources.WARNING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows message box with info information
        /// </summary>
        /// <param name="parent">parent window</param>
        /// <param name="text">message text</param>
        /// <returns>result of a message</returns>
        public static DialogResult ShowInfoMessage(System.Windows.Forms.IWin32Window parent, String text) {
            return ShowMessage(parent, text, Resources.INFO_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Gets name of property
        /// </summary>
        /// <typeparam name="ObjectT">argument object type</typeparam>
        /// <typeparam name="PropertyT">property type</typeparam>
        /// <param name="propertyExpression">expression of a property</param>
        /// <returns>name as a string</returns>
        public static string GetPropertyName<ObjectT, PropertyT>(System.Linq.Expressions.Expression<Func<ObjectT, PropertyT>> propertyExpression)
        {
            // This works only for member access such as x => x.Name; any other body makes the cast
            // null and throws NullReferenceException.
            return (propertyExpression.Body as System.Linq.Expressions.MemberExpression).Member.Name;
        }

        /// <summary>
        /// Clones object with ESRI IClone interface
        /// </summary>
        /// <typeparam name="T">type to clone (must be clonable)</typeparam>
        /// <param name="objectToClone">object to clone (instance of <typeparam name="T"/></param>
        /// <returns>cloned object</returns>
        public static T CloneObject<T>(T objectToClone) where T : class {
            // A null input returns null instead of throwing.
            if (objectToClone == null) return null;
            if(!(objectToClone is IClone))
                throw new ArgumentException("Expected IClone inheriting argument", "objectToClone");

            var cloneableObj = objectToClone as IClone;

            return (T)cloneableObj.Clone();
        }

        /// <summary>
        /// Converts datetime to ITime structure
        /// </summary>
        /// <param name="datetime"> the datetime to convert</param>
        /// <returns>ITime structure containing the same time details as the passed datetime</returns>
        public static ITime CreateTime(DateTime datetime)
        {
            var time = new TimeClass();
            
            // Milliseconds are not copied, so a round trip through FromTime drops them.
            time.Year = (short) datetime.Year;
            time.Month = (short) datetime.Month;
            time.Day = (short)datetime.Day;
            time.Hour = (short)datetime.Hour;
            time.Minute = (short)datetime.Minute;
            time.Second = (short)datetime.Second;

            return time;
        }

        /// <summary>
        /// Converts ITime structure to DateTime
        /// </summary>
        /// <param name="time">the ITime structuret o convert</param>
        /// <returns>A DateTime instance containing the same time info as the ITime</returns>
        public static DateTime FromTime(ITime time)
        {
            // Out-of-range parts throw ArgumentOutOfRangeException from the DateTime constructor.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        /// <summary>
        /// Return the minimum of two times if they exist, handles nulls gracefully 
        /// </summary>
        /// <param name="span1">The first time, possibly null, first argument in comparison</param>
        /// <param name="span2">The second time, possibly null, second argument in comparison</param>
        /// <returns>The minimum of the two arguments, or null if any of arguments were null</returns>
        public static TimeSpan? Min(TimeSpan? span1, TimeSpan? span2)
        {
            // A null on either side gives null, not the other value.
            return span1 == null || span2 == null ? null : (span1 < span2 ? span1:span2);
        }

        /// <summary>
        ///  Return the minimum of two dates if they exist, handles nulls gracefully 
        /// </summary>
        /// <param name="date1">The first date, possibly null, first argument in comparison</param>
        /// <param name="date2">The second date, possibly null, second argument in comparison</param>
        /// <returns>The minimum of the two arguments, or null if any of arguments were null</returns>
        public static DateTime? Min(DateTime? date1, DateTime? date2) {
            return date1 == null || date2 == null ? null : (date1 < date2 ? date1 : date2);
        }

        /// <summary>
        ///  Return the maximum of two dates if they exist, handles nulls gracefully 
        /// </summary>
        /// <param name="date1">The first date, possibly null, first argument in comparison</param>
        /// <param name="date2">The second date, possibly null, second argument in comparison</param>
        /// <returns>The biggest of the two arguments, or null if any of arguments were null</returns>
        public static DateTime? Max(DateTime? date1, DateTime? date2) {
            return date1 == null || date2 == null ? null : (date1 < date2 ? date2 : date1);
        }
    } // end class CommonUtils
} // end namespace MelvoMex.Utils
