/*
 * Builds SQL where-clause strings and comma-separated field lists for geodatabase queries. Most
 * predicates come in two forms. One takes a database field name directly. The other takes an
 * element plus an internal field name, maps the name through element.Fields.FindEsriName and
 * forwards to the first form. String values are quoted with single quotes doubled, numbers are
 * written bare, and date predicates use a date 'yyyy-MM-dd HH:mm:ss' literal. And, Or and
 * ForeachItem wrap each part in parentheses so that combined clauses keep their grouping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset
{
    public static class QueryConstructor
    {
        /// <summary>
        /// Joins the names with commas and no spaces; names are neither quoted nor escaped.
        /// </summary>
        public static string MakeFieldsList(params string[] fieldNames)
        {
            return string.Join(",", fieldNames);
        }

        /// <summary>
        /// Builds the list in a fixed order: the OID field name when addOid is set, then the shape
        /// field name only when addShape is set and the element is a feature class, then each
        /// internal name mapped to its ESRI name. A comma is added only when something precedes the
        /// item. For example, addOid false and addShape true on a plain table with names "A" gives
        /// just A's ESRI name.
        /// </summary>
        public static string MakeFieldsList(this IDatabaseElement element, bool addOid, bool addShape, params string[] internalFieldNames)
        {
            string result = string.Empty;
            if (addOid)
            {
                result = element.EsriTable.OIDFieldName;
            }
            if (addShape && element.IsFeatureClass)
            {
                result += (result.Length == 0 ? string.Empty : ",");
                result += element.EsriFeatureClass.ShapeFieldName;
            }
            foreach (string s in internalFieldNames)
            {
                result += (result.Length == 0 ? string.Empty : ",");
                result += element.Fields.FindEsriName(s);
            }

            
            return result;
        }

        public static string IdFieldInList(string fieldName, IEnumerable<string> ids)
        {
            // Values are quoted, and null or empty ids are skipped. So a list made only of such
            // ids counts as empty and throws InvalidOperationException.
            string idlist = CreateCommaSeparatedList(ids, true);
            if (string.IsNullOrEmpty(idlist))
            {
                throw new InvalidOperationException("Attempt of searching with IN statement with empty value list");
            }
            return string.Format("{0} IN ({1})", fieldName, idlist);
        }

        public static string IdFieldInList(IDatabaseElement element, string internalFieldName, IEnumerable<string> ids)
        {
            return IdFieldInList(element.Fields.FindEsriName(internalFieldName), ids);
        }

        public static string NumericFieldInList(IDatabaseElement element, string internalFieldName, IEnumerable<int> values)
        {
            return NumericFieldInList(element.Fields.FindEsriName(internalFieldName), values);
        }

        public static string NumericFieldInList(string fieldName, IEnumerable<int> values)
        {
            // Same rules as IdFieldInList, except that values are written without quotes.
            string idlist = CreateCommaSeparatedList(values, false);
            if (string.IsNullOrEmpty(idlist))
            {
                throw new InvalidOperationException("Attempt of searching with IN statement with empty value list");
            }
            return string.Format("{0} IN ({1})", fieldName, idlist);
        }

        /// <summary>
        /// Uses the table's OID field name; ids are written unquoted.
        /// </summary>
        public static string OidInList(ITable table, IEnumerable<int> oids)
        {
            string ids = CreateCommaSeparatedList(oids, false);
            return string.Format("{0} IN ({1})", table.OIDFieldName, ids);
        }

        public static string OidInList(IDatabaseElement element, IEnumerable<int> oids)
        {
            // Same as the table overload, using the element's ESRI table.
            string ids = CreateCommaSeparatedList(oids, false);
            return string.Format("{0} IN ({1})", element.EsriTable.OIDFieldName, ids);
        }



        public static string FieldEquals(string fieldName, string value)
        {
            // Single quotes are doubled, e.g. it's becomes 'it''s'. A null value formats as empty
            // text, giving name = ''.
            return string.Format("{0} = '{1}'", fieldName, value == null ? null : value.Replace("'", "''"));
        }
        public static string FieldEquals(IDatabaseElement element, string internalFieldName, string value)
        {
            return FieldEquals(element.Fields.FindEsriName(internalFieldName), value);
        }
        public static string FieldEquals(string fieldName, int value)
        {
            return string.Format("{0} = {1}", fieldName, value);
        }
        public static string FieldEquals(IDatabaseElement element, string internalFieldName, int value)
        {
            return FieldEquals(element.Fields.FindEsriName(internalFieldName), value);
        }
        public static string FieldEquals(string fieldName, double value)
        {
            // Formats the double with the invariant culture, so the decimal separator is always a
            // dot, e.g. 2.5 stays "2.5" even under cultures that write 2,5.
            return string.Format(CultureInfo.InvariantCulture, "{0} = {1}", fieldName, value);
        }
        public static string FieldEquals(IDatabaseElement element, string internalFieldName, double value)
        {
            return FieldEquals(element.Fields.FindEsriName(internalFieldName), value);
        }

        public static string FieldIsNullOrEquals(string fieldName, int value)
        {
            // The field name is used twice. The result has no outer parentheses; And and Or add
            // them when it is combined.
            return string.Format("{0} IS NULL OR {0}={1}", fieldName, value);
        }
        public static string FieldIsNullOrEquals(IDatabaseElement element, string internalFieldName, int value)
        {
            return FieldIsNullOrEquals(element.Fields.FindEsriName(internalFieldName), value);
        }


        public static string FieldIsNotNull(IDatabaseElement element, string internalFieldName)
        {
            return FieldIsNotNull(element.Fields.FindEsriName(internalFieldName));
        }
        public static string FieldIsNotNull(string fieldName)
        {
            return string.Format("{0} IS NOT NULL", fieldName);
        }

        public static string FieldIsNull(IDatabaseElement element, string internalFieldName)
        {
            return FieldIsNull(element.Fields.FindEsriName(internalFieldName));
        }
        public static string FieldIsNull(string fieldName)
        {
            return string.Format("{0} IS NULL", fieldName);
        }

        public static string FieldIsNotNullOrEmptyString(IDatabaseElement element, string internalFieldName)
        {
            return FieldIsNotNullOrEmptyString(element.Fields.FindEsriName(internalFieldName));
        }
        public static string FieldIsNotNullOrEmptyString(string fieldName)
        {
            // Excludes both null values and empty strings.
            return string.Format("({0} IS NOT NULL) AND ({0} <> '')", fieldName);
        }

        public static string DateFieldIsOlderThanDate(IDatabaseElement element, string internalFieldName, DateTime requestDate)
        {
            return DateFieldIsOlderThanDate(element.Fields.FindEsriName(internalFieldName), requestDate);
        }
        public static string DateFieldIsOlderThanDate(string fieldName, DateTime requestDate)
        {
            // The "u" format gives yyyy-MM-dd HH:mm:ssZ, and dropping the last character removes
            // the Z, so the literal reads date 'yyyy-MM-dd HH:mm:ss'. The other date methods
            // repeat these steps and differ only in the operator.
            string sq = requestDate.ToString("u", CultureInfo.InvariantCulture);
            sq = sq.Substring(0, sq.Length - 1);
            return string.Format("{0} < date '{1}'", fieldName, sq);
        }

        public static string DateFieldIsOlderOrEqualToDate(IDatabaseElement element, string internalFieldName, DateTime requestDate)
        {
            return DateFieldIsOlderOrEqualToDate(element.Fields.FindEsriName(internalFieldName), requestDate);
        }
        public static string DateFieldIsOlderOrEqualToDate(string fieldName, DateTime requestDate)
        {
            string sq = requestDate.ToString("u", CultureInfo.InvariantCulture);
            sq = sq.Substring(0, sq.Length - 1);
            // Uses <=, so a value equal to the given moment matches.
            return string.Format("{0} <= date '{1}'", fieldName, sq);
        }

        public static string DateFieldIsYoungerOrEqualToDate(IDatabaseElement element, string internalFieldName, DateTime requestDate)
        {
            return DateFieldIsYoungerOrEqualToDate(element.Fields.FindEsriName(internalFieldName), requestDate);
        }
        public static string DateFieldIsYoungerOrEqualToDate(string fieldName, DateTime requestDate)
        {
            string sq = requestDate.ToString("u", CultureInfo.InvariantCulture);
            sq = sq.Substring(0, sq.Length - 1);
            // Uses >=, so a value equal to the given moment matches.
            return string.Format("{0} >= date '{1}'", fieldName, sq);
        }

        public static string DateFieldIsYoungerToDate(IDatabaseElement element, string internalFieldName, DateTime requestDate)
        {
            return DateFieldIsYoungerToDate(element.Fields.FindEsriName(internalFieldName), requestDate);
        }
        public static string DateFieldIsYoungerToDate(string fieldName, DateTime requestDate)
        {
            string sq = requestDate.ToString("u", CultureInfo.InvariantCulture);
            sq = sq.Substring(0, sq.Length - 1);
            // Uses a strict >, so a value equal to the given moment does not match.
            return string.Format("{0} > date '{1}'", fieldName, sq);
        }

        public static string DateFieldIsEqualToDate(IDatabaseElement element, string internalFieldName, DateTime requestDate)
        {
            return DateFieldIsEqualToDate(element.Fields.FindEsriName(internalFieldName), requestDate);
        }
        public static string DateFieldIsEqualToDate(string fieldName, DateTime requestDate)
        {
            string sq = requestDate.ToString("u", CultureInfo.InvariantCulture);
            sq = sq.Substring(0, sq.Length - 1);
            return string.Format("{0} = date '{1}'", fieldName, sq);
        }

        public static string And(string expression1, string expression2)
        {
            // Each operand is parenthesized so that an OR inside one does not bind across the AND.
            return string.Format("({0}) AND ({1})", expression1, expression2);
        }

        public static string And(string expression1, string expression2, string expression3)
        {
            return string.Format("({0}) AND ({1}) AND ({2})", expression1, expression2, expression3);
        }

        public static string Or(string expression1, string expression2)
        {
            return string.Format("({0}) OR ({1})", expression1, expression2);
        }

        /// <summary>
        /// Core list builder. Each item is converted with converter, or with Convert.ToString when
        /// converter is null, and null or empty results are skipped. A comma goes before an item
        /// only when the text so far does not already end with one. Quoted values are wrapped in
        /// single quotes with inner quotes doubled, e.g. "a'b", "", "c" quoted gives 'a''b','c'. A
        /// null sequence yields an empty string.
        /// </summary>
        private static string CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, string> converter, bool quoted)
        {
            if (items != null)
            {
                var result = new StringBuilder();
                foreach (var o in items)
                {
                    var value = converter != null ? converter(o) : Convert.ToString(o);
                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }
                    if (result.Length > 0)
                    {
                        if (!result[result.Length - 1].Equals(','))
                        {
                            result.Append(",");
                        }
                    }
                    if (quoted)
                    {
                        result.Append("'").Append(value.Replace("'", "''")).Append("'");
                    }
                    else
                    {
                        result.Append(value);
                    }
                }
                return result.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Converter-based form that never quotes.
        /// </summary>
        private static string CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, string> converter)
        {
            return CreateCommaSeparatedList(items, converter, false);
        }

        /// <summary>
        /// Public entry point; items are converted with Convert.ToString.
        /// </summary>
        public static string CreateCommaSeparatedList<T>(IEnumerable<T> items, bool quoted)
        {
            return CreateCommaSeparatedList(items, null, quoted);
        }

        public static string ForeachItem<T>(IEnumerable<T> items, Func<T, string> itemToSubqueryConverter)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (itemToSubqueryConverter == null)
            {
                throw new ArgumentNullException("itemToSubqueryConverter");
            }
            // Each subquery is wrapped in parentheses and joined with AND, e.g. items x and y give
            // (qx) AND (qy). An empty sequence gives an empty string. Null arguments throw
            // ArgumentNullException before anything is built.
            return string.Join(" AND ", items.Select(i => "("+ itemToSubqueryConverter(i) + ")").ToArray());
        }

    }
}
