/*
 * Checks that the combobox lists the NAME captions of the rows whose AMOUNT is in its filter list,
 * and that the items follow later changes to the table. Of two inserted rows only the one with a
 * listed amount appears, and deleting the row with amount 1 removes "a". The table is filled
 * before the combobox is bound, so the first list reads the rows already there.
 */
using System;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Controls;
using MelvoMex.Dataset;
using MelvoMex.Utils;
using Xunit;

namespace Beldaza.Tests.MelvoMex
{
    /// <summary>
    /// The drop-down lists of the dialogs show the rows of a table that pass their filters, and
    /// follow the table when rows are added or deleted.
    /// </summary>
    public class TableContentComboboxTests : IDisposable
    {
        private readonly string m_folder = TestFolder.Create("mm-combo");

        public void Dispose()
        {
            TestFolder.Delete(m_folder);
        }

        /// <summary>
        /// Writes one row and flushes the cursor. Rows inserted after the combobox is bound are the
        /// changes it is expected to pick up.
        /// </summary>
        private static void Insert(ITable table, string name, int amount)
        {
            ICursor cursor = GdbUtils.GetInsertCursor(table);
            IRowBuffer row = GdbUtils.CreateRowBuffer(table);
            row.set_Value(table.FindField("NAME"), name);
            row.set_Value(table.FindField("AMOUNT"), amount);
            GdbUtils.InsertRow(cursor, row);
            cursor.Flush();
        }

        [Fact]
        public void ListsTheFilteredRowsAndFollowsInsertsAndDeletes()
        {
            IWorkspace workspace = new FileGeodatabaseAccesser().Create(Path.Combine(m_folder, "combo.gdb"));
            ITable table = GdbUtils.CreateTable(workspace, "Sensors");
            GdbUtils.CreateAndAddField(table, "NAME", "Name", esriFieldType.esriFieldTypeString, 50, null, true);
            GdbUtils.CreateAndAddField(table, "AMOUNT", "Amount", esriFieldType.esriFieldTypeInteger, 0, null, true);
            Insert(table, "a", 1);
            Insert(table, "b", 2);
            Insert(table, "c", 3);

            using (var combobox = new TableContentCombobox())
            {
                combobox.Table = table;
                combobox.CaptionFieldIndex = table.FindField("NAME");
                // Amount 5 matches no row yet. It lets the later insert of "e" be listed, while
                // "f" with amount 6 stays out.
                combobox.AddListFilter(table.FindField("AMOUNT"), new[] { 1, 2, 5 });
                Assert.Equal(new[] { "a", "b" }, combobox.Items.Cast<object>().Select(i => i.ToString()).ToArray());

                Insert(table, "e", 5);
                Insert(table, "f", 6);
                Assert.Equal(new[] { "a", "b", "e" }, combobox.Items.Cast<object>().Select(i => i.ToString()).ToArray());

                // The delete goes through GdbUtils, not the combobox, so removing "a" shows that
                // the list follows changes made elsewhere to the table.
                GdbUtils.ClearTable(table, GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.FieldEquals("AMOUNT", 1)));
                Assert.Equal(new[] { "b", "e" }, combobox.Items.Cast<object>().Select(i => i.ToString()).ToArray());
            }
        }
    }
}
