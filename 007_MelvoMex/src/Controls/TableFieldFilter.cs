/*
 * Builds where-clause text for one field of an ArcGIS ITable. The base class resolves FieldIndex
 * to an IField and passes it to one of three subclasses: an equality filter, an is-null-or-equals
 * filter for integer fields, and an in-list filter. Each subclass converts its IConvertible values
 * with the current culture to the type the field's esriFieldType needs and leaves the query text
 * to QueryConstructor. Unsupported field types, empty lists and null filters on non-nullable
 * fields throw InvalidOperationException.
 */
using System;
using System.Globalization;
using System.Linq;
using MelvoMex.Dataset;
using MelvoMex.Utils;
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Controls
{
    public abstract class TableFieldFilter : ITableFieldFilter
    {
        public int FieldIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Only a negative index is rejected; an unset FieldIndex is 0, so it targets the first
        /// field instead of throwing.
        /// </summary>
        public string BuildQuery(ITable table)
        {
            if (FieldIndex < 0)
            {
                throw new InvalidOperationException("FieldIndex is not specified");
            }
            var field = table.Fields.get_Field(FieldIndex);
            return BuildQuery(field);
        }

        protected abstract string BuildQuery(IField field);
    }

    public class TableFieldSimpleFilter<T> : TableFieldFilter, ITableFieldSimpleFilter<T>
        where T : IConvertible
    {
        public T Value
        {
            get;
            set;
        }

        protected override string BuildQuery(IField field)
        {
            var fieldName = field.Name;
            // A null value becomes an IS NULL test, allowed only when the field is nullable.
            if (CommonUtils.IsNull(Value))
            {
                if (field.IsNullable)
                {
                    return QueryConstructor.FieldIsNull(fieldName);
                }
                else
                {
                    throw new InvalidOperationException("Field is not nullable but null filter is applied");
                }
            }

            switch (field.Type)
            {
                case esriFieldType.esriFieldTypeDate:
                    // The value is converted with the current culture, so a string value is parsed
                    // as a date in the user's locale.
                    return QueryConstructor.DateFieldIsEqualToDate(fieldName, Value.ToDateTime(CultureInfo.CurrentCulture));
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                case esriFieldType.esriFieldTypeOID:
                    // Integer-like fields take the value through ToInt32, so a double 2.6 becomes
                    // 3.
                    return QueryConstructor.FieldEquals(fieldName, Value.ToInt32(CultureInfo.CurrentCulture));
                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeDouble:
                    return QueryConstructor.FieldEquals(fieldName, Value.ToDouble(CultureInfo.CurrentCulture));
                case esriFieldType.esriFieldTypeString:
                    return QueryConstructor.FieldEquals(fieldName, Value.ToString(CultureInfo.CurrentCulture));
                default:
                    throw new InvalidOperationException("Unexpected field type");
            }
        }

        #region ITableFieldSimpleFilter Members

        /// <summary>
        /// Casting the untyped value to T throws InvalidCastException when the boxed type differs,
        /// such as a boxed long assigned to an int filter.
        /// </summary>
        object ITableFieldSimpleFilter.Value
        {
            get
            {
                return Value;
            }
            set
            {
                Value = (T)value;
            }
        }

        #endregion
    }

    public class TableFieldIsNullOrEqualsFilter<T>: TableFieldFilter, ITableFieldSimpleFilter<T>
        where T: IConvertible
    {
        public T Value
        {
            get;
            set;
        }

        protected override string BuildQuery(IField field)
        {
            var fieldName = field.Name;
            // The nullability check comes first, so a non-nullable field throws even when a
            // non-null value is given.
            if (!field.IsNullable)
            {
                throw new InvalidOperationException("Field is not nullable but null filter is applied");
            }
            if (CommonUtils.IsNull(Value))
            {
                return QueryConstructor.FieldIsNull(fieldName);
            }

            switch (field.Type)
            {
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                case esriFieldType.esriFieldTypeOID:
                    // Only integer and OID fields are supported for this combined test.
                    return QueryConstructor.FieldIsNullOrEquals(fieldName, Value.ToInt32(CultureInfo.CurrentCulture));
                default:
                    throw new InvalidOperationException("Unexpected field type");
            }
        }

        #region ITableFieldSimpleFilter Members

        object ITableFieldSimpleFilter.Value
        {
            get
            {
                return Value;
            }
            set
            {
                Value = (T)value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Has no single Value, so it does not implement ITableFieldSimpleFilter; callers fill Values
    /// instead.
    /// </summary>
    public class TableFieldListFilter<T> : TableFieldFilter, ITableFieldListFilter
        where T : IConvertible
    {
        public System.Collections.Generic.IList<T> Values
        {
            get;
            set;
        }

        protected override string BuildQuery(IField field)
        {
            var fieldName = field.Name;
            // A null or empty list throws, so the resulting IN clause always has at least one
            // element.
            if (Values == null || Values.Count == 0)
            {
                throw new InvalidOperationException("Empty list is used");
            }

            switch (field.Type)
            {
                case esriFieldType.esriFieldTypeSmallInteger:
                case esriFieldType.esriFieldTypeInteger:
                case esriFieldType.esriFieldTypeOID:
                    // Select is lazy, so conversion errors surface only when QueryConstructor
                    // enumerates the values.
                    var intVals = Values.Select(value => value.ToInt32(CultureInfo.CurrentCulture));
                    return QueryConstructor.NumericFieldInList(fieldName, intVals);
                case esriFieldType.esriFieldTypeString:
                    var stringVals = Values.Select(value => value.ToString(CultureInfo.CurrentCulture));
                    // String fields go to IdFieldInList, while integer fields use
                    // NumericFieldInList.
                    return QueryConstructor.IdFieldInList(fieldName, stringVals);
                default:
                    throw new InvalidOperationException("Unexpected field type");
            }
        }
    }
}
