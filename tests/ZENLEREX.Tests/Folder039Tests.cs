/*
 * Tests the hand settlement form, which pairs receipt lines (gridInput1) with invoice lines
 * (gridInput2) and settles the ticked quantities. Each test logs in, opens the form and queries
 * through Kf_HandBalanceQc. Toolbar buttons are pressed by calling the form's toolbar click
 * handler with the named button, and cells are clicked and typed through the Grid helper. OnDialog
 * scopes a handler for a dialog type; its Count is asserted as 1 when the matching list must open
 * and 0 when it must not.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Kf;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 039: hand settlement of receipts against invoices, its query condition and its
    /// matching list.
    /// </summary>
    public class Folder039Tests
    {
        /// <summary>
        /// The login as 001 is asserted before the form is created, and every test opens the form
        /// this way.
        /// </summary>
        private static Kf_HandBalance Open(TestServer server)
        {
            Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
            Kf_HandBalance f = new Kf_HandBalance();
            f.Show();
            return f;
        }

        /// <summary>
        /// Queries through the condition dialog; the dialog's OK is pressed once per given invoice supplier.
        /// </summary>
        private static void Query(Kf_HandBalance f, bool differentSuppliers, params string[] invoiceSupplier)
        {
            // The handler presses OK once for each supplier value. A first OK that is refused,
            // such as an empty supplier with the different-suppliers box on, can therefore be
            // followed by a valid one in the same dialog. The OnDialog scope ends once the query
            // has run.
            using (new OnDialog<Kf_HandBalanceQc>(qc =>
            {
                ((InputCheckBox)qc.FindControl("SupplierCheckBox")).Checked = differentSuppliers;
                foreach (string s in invoiceSupplier)
                {
                    qc.FindControl("InSupplierCode").Text = s;
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                }
            }))
                Press(f, "QueryButton");
        }

        private static void Press(Kf_HandBalance f, string button)
        {
            // Calls the handler with the form's toolBarBase as sender and the ToolBarButton field
            // named by button, as a real click on that button would.
            Ui.Call(f, "toolBarBase_ButtonClick", f.toolBarBase, new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(f, button)));
        }

        private static GridInput Receipts(Kf_HandBalance f)
        {
            return Ui.Field<GridInput>(f, "gridInput1");
        }

        private static GridInput Invoices(Kf_HandBalance f)
        {
            return Ui.Field<GridInput>(f, "gridInput2");
        }

        [Fact]
        public void QueryListsTheReceiptsAndTheInvoices()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Kf_HandBalance f = Open(server);
                Query(f, false, "");
                Assert.Equal(3, Receipts(f).Rows.Count);
                Assert.Equal("RK202612001", Grid.Text(Receipts(f), 1, "InOutCode"));
                Assert.Equal(4, Invoices(f).Rows.Count);
                Assert.Equal("FP202612002", Grid.Text(Invoices(f), 3, "InvoiceCode"));
                f.Close();
            }
        }

        [Fact]
        public void TickedLinesAreSettledAndTheListIsQueriedAgain()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Kf_HandBalance f = Open(server);
                Query(f, false, "");
                Grid.Click(Receipts(f), 1, "Select");
                // Ticking receipt 1 fills its settle quantity with its unsettled 10. Ticking
                // invoice 1 also ticks invoice 2 and sets its quantity to 200, as the asserts
                // show.
                Assert.Equal(10m, Convert.ToDecimal(Receipts(f)[1, "BalanceQuantity"]));
                Grid.Click(Invoices(f), 1, "Select");
                Assert.Equal("True", Grid.Text(Invoices(f), 2, "Select"));
                Assert.Equal(200m, Convert.ToDecimal(Invoices(f)[2, "BcQuantity"]));
                Press(f, "BalanceButton");
                Assert.Equal(new[] { "结算处理完毕！" }, messages.Texts.ToArray());
                // After settling, the ticks and quantities are gone, because the form queries the
                // list again.
                Assert.NotEqual("True", Grid.Text(Receipts(f), 1, "Select"));
                Assert.Null(Invoices(f)[2, "BcQuantity"]);
                f.Close();
            }
        }

        [Fact]
        public void MatchingShowsTheMatchedLinesInItsList()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Kf_HandBalance f = Open(server);
                Query(f, false, "");
                Grid.Click(Receipts(f), 1, "Select");
                string[] first = null;
                int rows = 0;
                using (OnDialog<Kf_HandbalanceMatching> matching = new OnDialog<Kf_HandbalanceMatching>(m =>
                {
                    // The values are copied out inside the handler while the matching list is
                    // shown, and asserted after the scope ends.
                    rows = m.gridQuery1.Rows.Count - m.gridQuery1.Rows.Fixed;
                    first = new[] { Grid.Text(m.gridQuery1, 1, "InOutCode"), Grid.Text(m.gridQuery1, 1, "InvoiceCode") };
                }))
                {
                    Press(f, "GjButton");
                    Assert.Equal(1, matching.Count);
                }
                Assert.Equal(1, rows);
                Assert.Equal(new[] { "RK202612001", "FP202612001" }, first);
                f.Close();
            }
        }

        [Fact]
        public void SettlingNeedsTicksInBothGridsAndNoMoreThanIsUnsettled()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Kf_HandBalance f = Open(server);
                // The first press, before any query, and the second, with only a receipt ticked,
                // each give the select-an-entry message. The third is refused for row 1 because 12
                // is more than its unsettled 10.
                Press(f, "BalanceButton");
                Query(f, false, "");
                Grid.Click(Receipts(f), 1, "Select");
                Press(f, "BalanceButton");
                Grid.Click(Invoices(f), 1, "Select");
                Grid.Type(Receipts(f), 1, "BalanceQuantity", "12");
                Press(f, "BalanceButton");
                Assert.Equal(new[]
                {
                    "请选定一条分录！",
                    "请选定一条分录！",
                    "第(1)行,\"本次结算数量\"的绝对值不能大于\"未结算数量\"的绝对值！"
                }, messages.Texts.ToArray());
                f.Close();
            }
        }

        [Fact]
        public void DifferentSuppliersNeedTheInvoiceSupplier()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Kf_HandBalance f = Open(server);
                // With the different-suppliers box on, the empty supplier is refused with the one
                // message, and the second OK with S002 runs the query. Only that supplier's
                // invoice line comes back, while the receipts are unaffected, and the box's state
                // is carried into the form's own SupplierCheckBox.
                Query(f, true, "", "S002");
                Assert.Equal(new[] { "\"发票供应商\"不能为空！" }, messages.Texts.ToArray());
                Assert.True(Ui.Field<CheckBox>(f, "SupplierCheckBox").Checked);
                Assert.Equal(2, Invoices(f).Rows.Count);
                Assert.Equal("北方钢管厂", Grid.Text(Invoices(f), 1, "InSupplierName"));
                Assert.Equal(3, Receipts(f).Rows.Count);
                f.Close();
            }
        }

        [Fact]
        public void TicksFillAndClearTheQuantitiesToSettle()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Kf_HandBalance f = Open(server);
                Query(f, false, "");
                // Select-all fills receipt 2's settle quantity with 200; clear-all empties it and
                // unticks the row.
                Ui.Call(f, "AllGrid1SelectButton_Click", Ui.Field<XPButton>(f, "AllGrid1SelectButton"), EventArgs.Empty);
                Assert.Equal(200m, Convert.ToDecimal(Receipts(f)[2, "BalanceQuantity"]));
                Ui.Call(f, "AllGrid1ClearButton_Click", Ui.Field<XPButton>(f, "AllGrid1ClearButton"), EventArgs.Empty);
                Assert.Null(Receipts(f)[2, "BalanceQuantity"]);
                Assert.Equal("False", Grid.Text(Receipts(f), 2, "Select"));

                Grid.Click(Invoices(f), 2, "Select");
                Grid.Type(Invoices(f), 2, "ReasonWasteQuan", "3");
                Grid.Type(Invoices(f), 2, "NoReasonWasteQuan", "2");
                // Worked: invoice 2's 200 less reasonable waste 3 and unreasonable waste 2 gives
                // 195. Unticking it clears the waste and quantity again, and with nothing ticked
                // GjButton opens no matching list.
                Assert.Equal(195m, Convert.ToDecimal(Invoices(f)[2, "BcQuantity"]));
                Grid.Click(Invoices(f), 2, "Select");
                Assert.NotEqual("True", Grid.Text(Invoices(f), 1, "Select"));
                Assert.Null(Invoices(f)[2, "ReasonWasteQuan"]);
                Assert.Null(Invoices(f)[1, "BcQuantity"]);
                using (OnDialog<Kf_HandbalanceMatching> matching = new OnDialog<Kf_HandbalanceMatching>(m => { }))
                {
                    Press(f, "GjButton");
                    Assert.Equal(0, matching.Count);
                }
                f.Close();
            }
        }
    }
}
