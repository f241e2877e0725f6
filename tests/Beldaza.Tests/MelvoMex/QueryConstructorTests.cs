/*
 * Builds a file geodatabase table with string, integer, double and date columns and inserts four
 * rows that cover a quote in the text, empty text and nulls. It runs QueryConstructor's where
 * clauses through a query filter and compares the object ids that are selected. The thread culture
 * is de-DE for the whole test, so the decimal separator is a comma, and Dispose puts the old
 * culture back. The expected ids assume that rows are numbered 1 to 4 in insert order.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Dataset;
using MelvoMex.Utils;
using Xunit;

namespace Beldaza.Tests.MelvoMex
{
    /// <summary>
    /// The where clauses that QueryConstructor builds, run against a table of a file geodatabase
    /// (the ArcObjects stand-in), under a culture with a decimal comma.
    /// </summary>
    public class QueryConstructorTests : IDisposable
    {
        private readonly string m_folder = TestFolder.Create("mm-query");
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the culture from
        /// before the switch to de-DE.
        /// </summary>
        private readonly CultureInfo m_culture = Thread.CurrentThread.CurrentCulture;
        private readonly ITable m_table;

        public QueryConstructorTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            IWorkspace workspace = new FileGeodatabaseAccesser().Create(Path.Combine(m_folder, "query.gdb"));
            m_table = GdbUtils.CreateTable(workspace, "Items");
            GdbUtils.CreateAndAddField(m_table, "NAME", "Name", esriFieldType.esriFieldTypeString, 50, null, true);
            GdbUtils.CreateAndAddField(m_table, "AMOUNT", "Amount", esriFieldType.esriFieldTypeInteger, 0, null, true);
            GdbUtils.CreateAndAddField(m_table, "RATE", "Rate", esriFieldType.esriFieldTypeDouble, 0, null, true);
            GdbUtils.CreateAndAddField(m_table, "STAMP", "Stamp", esriFieldType.esriFieldTypeDate, 0, null, true);

            // Row 1 has an apostrophe in its name; row 3 has a null name and rate; row 4 has an
            // empty name and a null amount and stamp. Every expected id set below is traced
            // against these rows.
            Insert("a'b", 1, 1.5, new DateTime(2020, 1, 1, 10, 0, 0));
            Insert("c", 2, 2.5, new DateTime(2020, 1, 2, 10, 0, 0));
            Insert(null, 3, null, new DateTime(2020, 1, 3, 10, 0, 0));
            Insert("", null, 3.5, null);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_culture;
            TestFolder.Delete(m_folder);
        }

        private void Insert(string name, int? amount, double? rate, DateTime? stamp)
        {
            ICursor cursor = GdbUtils.GetInsertCursor(m_table);
            IRowBuffer row = GdbUtils.CreateRowBuffer(m_table);
            // The (object) cast lets ?? fall back to DBNull.Value, so a missing nullable value is
            // stored as a database null.
            row.set_Value(m_table.FindField("NAME"), (object)name ?? DBNull.Value);
            row.set_Value(m_table.FindField("AMOUNT"), (object)amount ?? DBNull.Value);
            row.set_Value(m_table.FindField("RATE"), (object)rate ?? DBNull.Value);
            row.set_Value(m_table.FindField("STAMP"), (object)stamp ?? DBNull.Value);
            GdbUtils.InsertRow(cursor, row);
            // Flushes the insert cursor so each row is written before the tests query the table.
            cursor.Flush();
        }

        private int[] Select(string whereClause)
        {
            // The subfields string is empty and only the where clause filters. Ids are sorted, so
            // the comparison does not depend on the order in which the cursor returns rows.
            return GdbUtils.GetOids(m_table, GdbUtils.CreateQueryFilter(string.Empty, whereClause)).OrderBy(oid => oid).ToArray();
        }

        [Fact]
        public void ValueClausesSelectTheMatchingRows()
        {
            Assert.Equal(new[] { 1 }, Select(QueryConstructor.FieldEquals("NAME", "a'b")));
            Assert.Equal(new[] { 2 }, Select(QueryConstructor.FieldEquals("AMOUNT", 2)));
            Assert.Equal(new[] { 2 }, Select(QueryConstructor.FieldEquals("RATE", 2.5)));
            // Row 2 has amount 2 and row 4 has a null amount, so the result is { 2, 4 }.
            Assert.Equal(new[] { 2, 4 }, Select(QueryConstructor.FieldIsNullOrEquals("AMOUNT", 2)));
            // Row 3 (null) and row 4 (empty string) drop out, which leaves 1 and 2.
            Assert.Equal(new[] { 1, 2 }, Select(QueryConstructor.FieldIsNotNullOrEmptyString("NAME")));
            Assert.Equal(new[] { 3 }, Select(QueryConstructor.And(QueryConstructor.FieldIsNull("NAME"), QueryConstructor.FieldIsNotNull("STAMP"))));
            // RATE is not null on rows 1, 2 and 4. The Or matches rows 2 and 4 through AMOUNT and
            // row 2 through NAME, so the intersection is { 2, 4 }.
            Assert.Equal(new[] { 2, 4 }, Select(QueryConstructor.And(QueryConstructor.FieldIsNotNull("RATE"),
                QueryConstructor.Or(QueryConstructor.FieldIsNullOrEquals("AMOUNT", 2), QueryConstructor.FieldEquals("NAME", "c")))));
        }

        [Fact]
        public void DateClausesCompareWithTheGivenMoment()
        {
            // Row 1 is a day before this moment, row 2 is equal to it and row 3 is a day after.
            // Row 4 has no stamp and falls out of every comparison.
            var moment = new DateTime(2020, 1, 2, 10, 0, 0);

            Assert.Equal(new[] { 1 }, Select(QueryConstructor.DateFieldIsOlderThanDate("STAMP", moment)));
            Assert.Equal(new[] { 1, 2 }, Select(QueryConstructor.DateFieldIsOlderOrEqualToDate("STAMP", moment)));
            Assert.Equal(new[] { 2 }, Select(QueryConstructor.DateFieldIsEqualToDate("STAMP", moment)));
            Assert.Equal(new[] { 2, 3 }, Select(QueryConstructor.DateFieldIsYoungerOrEqualToDate("STAMP", moment)));
            Assert.Equal(new[] { 3 }, Select(QueryConstructor.DateFieldIsYoungerToDate("STAMP", moment)));
        }

        [Fact]
        public void ListClausesSelectTheListedRowsAndRefuseAnEmptyList()
        {
            // Empty and null entries are passed along with the names. Only rows 1 and 2 match; row
            // 4's empty name is not selected.
            Assert.Equal(new[] { 1, 2 }, Select(QueryConstructor.IdFieldInList("NAME", new[] { "a'b", "", null, "c" })));
            Assert.Equal(new[] { 1, 3 }, Select(QueryConstructor.NumericFieldInList("AMOUNT", new[] { 1, 3 })));
            // OidInList takes the table itself rather than a field name to find the object id
            // column.
            Assert.Equal(new[] { 2, 4 }, Select(QueryConstructor.OidInList(m_table, new[] { 2, 4 })));

            // A list holding only empty or null names, like an empty list of numbers, must throw
            // instead of producing a clause.
            Assert.Throws<InvalidOperationException>(() => QueryConstructor.IdFieldInList("NAME", new[] { "", null }));
            Assert.Throws<InvalidOperationException>(() => QueryConstructor.NumericFieldInList("AMOUNT", new int[0]));
        }
    }
}
