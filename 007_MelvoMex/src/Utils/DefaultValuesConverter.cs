using System;
using System.Collections;
using System.Collections.Generic;
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.esriSystem;
using System.Windows.Forms;

namespace MelvoMex.Utils
{
    /// <summary>
    /// Central static class to handle conversions of all types to needed parameter types. If something is NULL or
    /// can't be converted - the default value will be returned instead if offered.
    /// </summary>
    public static class DefaultValuesConverter
    {
        public const double DOUBLE_DEFAULT = Double.MinValue;
        public const short SHORT_DEFAULT = -1;

        /// <summary>
        /// If the value is a list, it will take the first element of the list and return that
        /// if the list is empty, it will return null.
        /// </summary>
        /// <param name="list"> Possible list to check </param>
        /// <returns>First element, the input itself if it wasn't a list, or <code>null</code> if list was empty</returns>
        public static object TryListToFirstValue(object list)
        {
            try
            {
                IList currentList = list as IList;
                if (currentList != null)
                {
                    // For a list, only the first element is returned and the rest are ignored.
                    return currentList.Count == 0 ? null : currentList[0];
                }
            }
            catch
            {
            }

            return list;
        }

        /// <summary>
        /// If the value is a list with a single element, it will return that element;
        /// if the list is empty, it will return null.
        /// </summary>
        /// <param name="list"> Possible list to check </param>
        /// <returns>The single element, <code>null</code> if list was empty, the input itself otherwise</returns>
        public static object TryOneElementListToValue(object list) {
            try {
                var currentList = list as IList;
                if (currentList != null) {
                    if (currentList.Count == 0)
                        return null;
                    // A list of two or more elements is returned as the list itself.
                    if (currentList.Count == 1)
                        return currentList[0];
                }
            } catch {
            }

            return list;
        }


        /// <summary>
        /// Same as converting value to Nullable Boolean, however performs
        /// null checking and returns default if error of any kind occured
        /// </summary>
        /// <example>
        /// object value = null;
        /// value.ToNullableBoolean(); // would return null
        /// </example>
        /// <param name="value">Value to convert</param>
        /// <returns>Converted value, or default if value can't be converted</returns>
        public static bool? ToNullableBoolean(object value) {
            try {
                // Convert.ToBoolean accepts "True"/"False" strings and treats any non-zero number
                // as true; anything else lands in the catch and gives null.
                if(!IsNull(value))
                    return Convert.ToBoolean(value);
            } catch { }

            return null;
        }


        /// <summary>
        /// Same as converting value to Boolean, however performs
        /// null checking and returns default if error of any kind occured
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="defaultValue">Default value to return if value can't be converted</param>
        /// <returns>Converted value, or default if value can't be converted</returns>
        public static bool ToBoolean(object value, bool defaultValue) {
            return ToNullableBoolean(value) ?? defaultValue;
        }

        /// <summary>
        /// Same as converting value to DateTime, however performs
        /// null checking and returns default if error of any kind occured
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="defaultValue">Default value to return if value can't be converted</param>
        /// <returns>Converted value, or default if value can't be converted</returns>
        public static DateTime ToDateTime(object value, DateTime defaultValue) {
            try
            {
                if (!IsNull(value))
                    return Convert.ToDateTime(value);
            }
            catch { }
            return defaultValue;
        }
     
        /// <summary>
        /// Same as converting value to Int32, however performs
        /// null checking and returns null if error of any kind occured
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <returns>Converted value, or null if value can't be converted</returns>
        public static int? ToNullableInteger(object value) {
            try {
                if(!IsNull(value)) {
                    // Strings go through TryParse so that text such as "1.5" gives null instead of
                    // throwing; non-strings are rounded by Convert, e.g. 2.5 gives 2.
                    if((value is string) ) {
                        int result;
                        if(Int32.TryParse((string)value, out result))
                            return result;
                    } else
                        return Convert.ToInt32(value);
                }
            } catch { }
            return null;
        }

        /// <summary>
        /// Works as ToNullableInteger, but returns default if couldn't convert
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="defaultValue">default value to return if value can't be converted</param>
        /// <returns>Converted value, or default if value can't be converted</returns>
        public static int ToInteger(object value, int defaultValue) {
            return ToNullableInteger(value) ?? defaultValue;
        }

        /// <summary>
        /// Sames as ToInteger, but returns double value, and the default value if couldn't convert
        /// </summary>
        public static double ToDouble(object value, double defaultValue) {
            return ToNullableDouble(value) ?? defaultValue;
        }

        public static double? ToNullableDouble(object value) {
            try {
                // Strings are parsed with the current culture, so "1,5" can become 1.5 or 15.
                if(!IsNull(value))
                    return Convert.ToDouble(value);
            } catch { }
            return null;
        }

        /// <summary>
        /// Same as ToDouble with custom defaults
        /// </summary>
        /// <param name="value">Value to convert to Double</param>
        /// <returns>Value as double or DOUBLE_DEFAULT</returns>
        public static double ToDouble(object value) {
            return ToDouble(value, DOUBLE_DEFAULT);
        }

        public static short ToShort(object value, short defaultValue) {
            return ToNullableShort(value) ?? defaultValue;
        }
        public static short? ToNullableShort(object value) {
            try {
                if(!IsNull(value))
                    return Convert.ToInt16(value);
            } catch { }

            return null;
        }

        public static short ToShort(object value) {
            return ToShort(value, SHORT_DEFAULT);
        }

        /// <summary>
        /// This conversion function takes a type as a third parameter. If value already is of that type,
        /// it is returned as is. Short, int, double and boolean are converted; for any other type or
        /// if conversion fails, the default value is returned.
        /// </summary>
        /// <param name="value">object to convert</param>
        /// <param name="defaultValue">default value, as an object</param>
        /// <param name="type">type to convert to</param>
        /// <returns>converted value, or default, if conversion failed</returns>
        public static object ToType(object value, object defaultValue, Type type) {
            try {
                var defaultInt32Value = defaultValue;
                var defaultDoubleValue = defaultValue;
                var defaultValueOut = defaultValue;

                // A value that already has the target type is returned as is, with no check
                // against the default.
                if (type.IsInstanceOfType(value))
                    return value;
             
                // The default is unboxed to the target type, so a default of the wrong boxed type
                // throws and the catch returns it unchanged.
                if (type == typeof(Int16)) { defaultValueOut = ToShort(value, (short) defaultInt32Value); } 
                else if (type == typeof(Int32)) { defaultValueOut = ToInteger(value, (int) defaultInt32Value); } 
                else if (type == typeof(Double)) { defaultValueOut = ToDouble(value, (double) defaultDoubleValue); } 
                else if (type == typeof(Boolean)) { defaultValueOut = ToBoolean(value, (bool) defaultInt32Value); }

                return defaultValueOut;
            } catch { }

            return defaultValue;
        }

        /// <summary>
        /// This conversion function takes a type as a generic parameter. If value type matches the generic parameter, no conversion is made.
        /// Memory blob streams are converted to byte arrays first. Short, int, double, boolean and enum types are converted;
        /// for any other type or if conversion fails, the default value (from argument) is returned.
        /// </summary>
        /// <typeparam name="T">type to convert into</typeparam>
        /// <param name="value">object to convert</param>
        /// <param name="defaultValue">default value, of type T</param>
        /// <returns>object of specified type, converted from argument value, or default, if conversion is not possible</returns>
        public static T ToType<T>(this object value, T defaultValue) {
            try {
                // Blob streams are turned into a byte array first, so T can be byte[].
                if (value is IMemoryBlobStream)
                    value = ConvertBlobValue((IMemoryBlobStream)value);

                object defaultValueOut = defaultValue;
                object tempDefaultValue = defaultValue;

                if (value is T) 
                    return (T)value;

                if (typeof (T) == typeof (Int16))
                {
                    defaultValueOut = ToShort(value, (short) tempDefaultValue);
                }
                else if (typeof (T) == typeof (Int32))
                {
                    defaultValueOut = ToInteger(value, (int) tempDefaultValue);
                }
                else if (typeof (T) == typeof (Double))
                {
                    defaultValueOut = ToDouble(value, (double) tempDefaultValue);
                }
                else if (typeof (T) == typeof (Boolean))
                {
                    defaultValueOut = ToBoolean(value, (bool) tempDefaultValue);
                }
                else if (typeof(T).IsEnum)
                {
                    // For enums the fallback is defaultValue, so an unmatched value gives
                    // the caller's default.
                    defaultValueOut = ToEnum(value, defaultValue);
                }

                return (T)defaultValueOut;
            } catch { }

            return defaultValue;            
        }


        /// <summary>
        /// Same as ToType with generic parameters, but returns null if conversion was not possible
        /// </summary>
        /// <typeparam name="T">value type constraint</typeparam>
        /// <param name="value">value to convert</param>
        /// <returns>Nullable instance of T, or null if conversion is not possible</returns>
        public static T? ToNullableType<T>(this object value) where T: struct {
            try {
                if(value == null)
                    return null;

                object retValue = null;
                if (value is T)
                    return (T)value;

                if (typeof(T) == typeof(Int16)) {
                    retValue = ToNullableShort(value);
                } else if (typeof(T) == typeof(Int32)) {
                    retValue = ToNullableInteger(value);
                } else if (typeof(T) == typeof(Double)) {
                    retValue = ToNullableDouble(value);
                } else if (typeof(T) == typeof(Boolean)) {
                    retValue = ToNullableBoolean(value);
                } else if (typeof(T).IsEnum) {
                    retValue = ToNullableEnum<T>(value);
                }

                // Types not listed here leave retValue null, so they give null.
                return (T?)retValue;
            } catch { }
            return null;
        }

        /// <summary>
        /// Converts value into a list. List can be of any type, thus you can convert a double to int if you need.
        /// Returned results are of the same size as input list.
        /// If value is not a list, method will create list with a single element inside.
        /// </summary>
        /// <typeparam name="T">Return list type member</typeparam>
        /// <param name="value">value to convert</param>
        /// <param name="defaultValue">default value to form list of size 1</param>
        /// <returns>created list. the size of the list is the same as input parameter if it's a list already</returns>
        public static IList<T> ToList<T>(object value, T defaultValue) {
            var retList = new List<T>();

            try {
                if (!IsNull(value)) {
                    if (value is IList<T>) {
                        // A matching typed list is returned as the same instance, not a copy, so
                        // changes to it affect the caller's list.
                        return value as IList<T>;
                    } else if(value is T) {
                        retList.Add((T)value);
                    } else if (value is IList) {
                        // Each element is converted on its own, so failed elements become
                        // defaultValue and the count is kept.
                        foreach (var item in (IList)value)
                            retList.Add(ToType<T>(item, defaultValue));
                    } else retList.Add(ToType<T>(value, defaultValue));
                }
            } catch {
            }
            
            return retList;
        }

        /// <summary>
        /// Method to convert objects to Enum with similiar name. 
        /// The value is converted to the enum's underlying type first.
        /// </summary>
        /// <typeparam name="T">Type to convert to</typeparam>
        /// <param name="value">Actual value as object</param>
        /// <returns>return nullable value, in case the conversion was not possible</returns>
        public static T? ToNullableEnum<T>(object value) where T : struct{
            if(!IsNull(value)) {
                var asType = typeof(T);

                if(asType.IsEnum) {
                    try {
                        var numType = Enum.GetUnderlyingType(asType);
                        // The value is changed to the enum's underlying type, so names such as
                        // "Red" do not parse; numeric strings and numbers do.
                        var newValueAsNumber = Convert.ChangeType(value, numType);

                        // Numbers that name no defined member are rejected, which also rejects
                        // combined flag values.
                        if(Enum.IsDefined(asType, newValueAsNumber))
                            return (T)newValueAsNumber;
                    } catch(Exception) {
                        // swallow, because we return default value always
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Same as ToNullableEnum, but with default value.
        /// If can't convert or value is null -> returns default.
        /// </summary>
        /// <typeparam name="T">Type to convert to</typeparam>
        /// <param name="value">Actual value as object</param>
        /// <param name="defaultValue">Default value to return when conversion isn't possible</param>
        /// <returns>converted enum or default if couldn't convert</returns>
        public static T ToEnum<T>(object value, T defaultValue){
            if(!IsNull(value)) {
                var asType = typeof(T);

                if(asType.IsEnum) {
                    try {
                        var numType = Enum.GetUnderlyingType(asType);
                        var newValueAsNumber = Convert.ChangeType(value, numType);

                        if(Enum.IsDefined(asType, newValueAsNumber))
                            return (T)newValueAsNumber;
                    } catch (Exception) {
                        // swallow, because we return default value always
                    }

                }
            }
            return defaultValue;
        }
       
        /// <summary>
        /// Checks whether or not an object is null or DBNull
        /// </summary>
        /// <param name="obj">Object to check</param>
        /// <returns>True if object is null or DBNull, false otherwise</returns>
        public static bool IsNull(object obj) {
            return obj == null || Convert.IsDBNull(obj);
        }

        /// <summary>
        /// Converts value from the memory blob stream to byte array
        /// </summary>
        /// <param name="memoryBlobStream">MemoryBlobStream to convert</param>
        /// <returns>Byte array containing blob streams value</returns>
        public static byte[] ConvertBlobValue(IMemoryBlobStream memoryBlobStream) {
            if(memoryBlobStream == null)
                return null;
            object dbValue;
            ((IMemoryBlobStreamVariant)memoryBlobStream).ExportToVariant(out dbValue);
            return dbValue as byte[];
        }
    }
}
