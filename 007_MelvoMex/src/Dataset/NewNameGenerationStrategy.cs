/*
 * Hands out unused names made of a prefix followed by a positive integer, checked against the id
 * field of a database element's table. GetFreeNames first queries the table for id values that
 * start with the prefix and collects the numeric suffixes already taken. It then counts up from 1
 * and keeps the first numbers that are not taken. GetFreeName follows the same path for a single
 * name.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset
{
    public class NewNameGenerationStrategy : INewNameGenerationStrategy
    {
        #region INewNameGenerationStrategy Members

        /// <summary>
        /// Asks for exactly one name and returns it. The prefix followed by 1 is the fallback when
        /// the list comes back null or empty.
        /// </summary>
        public string GetFreeName(IDatabaseElement element, string prefix)
        {
            IList<string> names = GetFreeNames(element, prefix, 1);

            return (names == null || names.Count == 0) ? prefix + "1" : names[0];
        }

        public IList<string> GetFreeNames(IDatabaseElement element, string prefix, int count)
        {
            HashSet<int> usedSuffixes = CollectUsedSuffixes(element, prefix);
            List<string> result = FillNewNamesList(prefix, count, usedSuffixes);
            usedSuffixes.Clear();

            return result;
        }

        /// <summary>
        /// Counts upward from 1, skipping every suffix in usedSuffixes, until count names are
        /// collected. For example, used {1, 3} with count 2 gives prefix2 and prefix4. A count of
        /// zero or less yields an empty list.
        /// </summary>
        private static List<string> FillNewNamesList(string prefix, int count, HashSet<int> usedSuffixes)
        {
            var available = new List<string>();
            var generated = 0;
            var concurrent = 0;
            while (generated < count)
            {
                concurrent++;
                if (usedSuffixes.Contains(concurrent))
                {
                    continue;
                }
                generated++;
                available.Add(prefix + concurrent);
            }

            return available;
        }

        private static HashSet<int> CollectUsedSuffixes(IDatabaseElement databaseElement, string prefix)
        {
            ITable table = databaseElement.EsriTable;

            var nameField = databaseElement.Fields.IdField.EsriIndex;
            string fieldName = table.Fields.get_Field(nameField).Name;

            // The workspace's many-match wildcard goes after the prefix, whose single quotes are
            // doubled, so the LIKE filter narrows rows to ids that begin with the prefix.
            string specChar = GdbUtils.GetSpecialCharacter(((IDataset) table).Workspace,
                                                           esriSQLSpecialCharacters.esriSQL_WildcardManyMatch);

            var result = new HashSet<int>();
            IQueryFilter filter = GdbUtils.CreateQueryFilter(fieldName,
                                                             string.Format("{0} LIKE '{1}{2}'",
                                                                           fieldName, (prefix ?? string.Empty).Replace("'", "''"), specChar));
            using (var cursor = SmartRowCursor.MakeSearchCursor(table, filter, true))
            {
                foreach (IRow r in cursor.Rows)
                {
                    var value = GdbUtils.GetRowValue(r, nameField) as string;
                    // Each value is checked again for the prefix, ignoring case. The remainder is
                    // cut at the first underscore and must parse to a positive integer. So prefix
                    // plus "12_a" counts as 12, while a remainder of "_5" (underscore first) or
                    // "x3" is ignored.
                    if (!string.IsNullOrEmpty(value) && value.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                    {
                        value = value.Substring(prefix.Length);
                        int p = value.IndexOf("_");
                        if (p > 0)
                        {
                            value = value.Substring(0,p);
                        }
                        int concurrent;
                        if (int.TryParse(value, out concurrent) && concurrent > 0 && !result.Contains(concurrent))
                        {
                            result.Add(concurrent);
                        }
                    }

                }
            }
            // The filter is released only after the cursor's using block has closed.
            CommonUtils.ReleaseComObject(filter);
            return result;
        }
        #endregion
    }

}
