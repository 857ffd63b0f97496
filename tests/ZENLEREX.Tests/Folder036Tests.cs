/*
 * Drives the receivable write-off form against a test server. Each test logs in, opens
 * Ar_BillCancel, and, except for the last, queries it for customer C001 through its condition
 * dialog. It then works the invoice grid (gridInput1) and the receipt grid (gridInput2) and
 * asserts the difference label and the message texts. Ticks and edits are sent through GridInput's
 * non-public mouse and after-edit handlers by reflection, so the form reacts as it does to a user
 * rather than to a bare cell write. Messages collects every message shown, in order.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Client.Ar;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Receivable write-off (folder 036): Ar_BillCancel with its condition dialog Ar_BillCancelQc.
    /// </summary>
    public class Folder036Tests
    {
        [Fact]
        public void TickedInvoicesAndReceiptAreWrittenOff()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_BillCancel form = Query(host);
                GridInput invoices = Ui.Field<GridInput>(form, "gridInput1");
                GridInput receipts = Ui.Field<GridInput>(form, "gridInput2");
                Assert.Equal(new[] { "XS202611008", "XS202612003" }, ArForms.Column(invoices, "BillCode"));
                Assert.Equal("华东商贸有限公司", Ui.Field<Label>(form, "CusName").Text);

                // Worked from the asserts: invoice 1 alone gives -5000, so the difference is
                // receipts minus invoices. Adding receipt 1 and invoice 2 fills write-off amounts
                // 5000 and 1800 and brings it to 0, so the receipt's amount is 6800. Unticking
                // invoice 2 leaves 6800 - 5000 = 1800.
                Tick(invoices, 1);
                Assert.Equal("-5000", Difference(form));
                Tick(receipts, 1);
                Tick(invoices, 2);
                Assert.Equal(new[] { "5000", "1800" }, ArForms.Column(invoices, "BcMoney"));
                Assert.Equal("0", Difference(form));
                Tick(invoices, 2);
                Assert.Equal("1800", Difference(form));
                // The third tick on invoice 2 selects it again, so the write-off runs with the
                // difference back at 0.
                Tick(invoices, 2);

                ArForms.Click(form, "BalanceButton");
                Assert.Equal(new[] { "核销处理完毕！" }, messages.Texts.ToArray());
                // After the write-off both invoice rows show empty write-off amounts, so the form
                // does not keep the amounts just written off.
                Assert.Equal(new[] { "", "" }, ArForms.Column(invoices, "BcMoney"));
            }
        }

        [Fact]
        public void WriteOffAboveTheOpenAmountOrOfTheWrongSignIsRefused()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_BillCancel form = Query(host);
                GridInput invoices = Ui.Field<GridInput>(form, "gridInput1");
                // Editing a write-off amount also ticks the row, as the next assert shows. 2000 is
                // refused as more than the row's open amount, and -5 is refused for its sign. Both
                // messages name row 2.
                Edit(invoices, 2, "BcMoney", 2000m);
                Assert.Equal(true, invoices[2, "Select"]);
                ArForms.Click(form, "BalanceButton");
                Edit(invoices, 2, "BcMoney", -5m);
                ArForms.Click(form, "BalanceButton");
                Assert.Equal(new[] { "第(2)行,\"本次核销金额\"不能大于\"未核销金额\"！", "第(2)行,\"本次核销金额\"应填入正数！" },
                    messages.Texts.ToArray());
            }
        }

        [Fact]
        public void SelectingAllBeforeAQueryLeavesTheDifferenceAtNought()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = ArForms.Login(server))
            {
                // Opened without a query, so the grids hold no data lines; select-all must still
                // leave the difference at "0".
                Ar_BillCancel form = ArForms.Open<Ar_BillCancel>(host);
                XPButton all = Ui.Field<XPButton>(form, "AllGrid1SelectButton");
                Ui.Call(form, "AllGrid1SelectButton_Click", all, EventArgs.Empty);
                Assert.Equal("0", Difference(form));
            }
        }

        /// <summary>
        /// Opens the form and answers the condition dialog that QueryButton shows with customer
        /// code C001. Both data-driven tests start here.
        /// </summary>
        private static Ar_BillCancel Query(Form host)
        {
            Ar_BillCancel form = ArForms.Open<Ar_BillCancel>(host);
            ArForms.Query<Ar_BillCancelQc>(form, "QueryButton", qc => ArForms.Type(qc, "CusCode", "C001"));
            return form;
        }

        private static string Difference(Ar_BillCancel form)
        {
            // The difference between ticked receipts and ticked invoices is shown in label3.
            return Ui.Field<Label>(form, "label3").Text;
        }

        /// <summary>Clicks a row's check box with the mouse.</summary>
        private static void Tick(GridInput grid, int row)
        {
            // The mouse point is the centre of the Select cell, so the grid's hit test lands on
            // the check box. Down and then up are sent in that order, as a real click would send
            // them.
            Rectangle cell = grid.GetCellRect(row, grid.Cols["Select"].Index);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            Invoke(grid, "OnMouseDown", e);
            Invoke(grid, "OnMouseUp", e);
        }

        /// <summary>Enters a value into a cell.</summary>
        private static void Edit(GridInput grid, int row, string column, object value)
        {
            // The value is written first and OnAfterEdit is raised afterwards with that row and
            // column index, so the form's after-edit handling sees the new value as it would after
            // typing.
            grid[row, column] = value;
            Invoke(grid, "OnAfterEdit", new RowColEventArgs(row, grid.Cols[column].Index));
        }

        private static void Invoke(GridInput grid, string method, EventArgs e)
        {
            // GetMethod matches the non-public instance overload whose single parameter is the
            // runtime type of e, so MouseEventArgs and RowColEventArgs each reach their own
            // handler. If no overload matches, GetMethod returns null and the chained Invoke
            // throws.
            typeof(GridInput).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(grid, new object[] { e });
        }
    }
}
