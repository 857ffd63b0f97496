/*
 * Checks the opening screens for bank reconciliation: statement lines, book lines and the
 * adjustment statement, each for account 100201 in year 2026, period 12. Open sets five properties
 * by name through reflection, so any of the three form types can be passed in as a plain Form, and
 * then shows the form. The status is 1 for the two line-entry lists and 0 for the adjustment
 * statement. Lines are saved by leaving a grid row and checked by querying the stored table.
 * Refusals and confirmations are checked through the messages collected during the test, in the
 * order in which they appear.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Cwzz;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder020Tests
    {
        /// <summary>
        /// The bank opening screens get account, year and period as the menu hands them over.
        /// </summary>
        private static void Open(Form form, int status)
        {
            // Every value is set before Show; the labels read right after Show already reflect
            // them.
            form.GetType().GetProperty("QueryConditionCode1Text").SetValue(form, "100201", null);
            form.GetType().GetProperty("QueryConditionCode1Name").SetValue(form, "工商银行", null);
            form.GetType().GetProperty("QueryConditionCode2Text").SetValue(form, "2026", null);
            form.GetType().GetProperty("QueryConditionCode3Text").SetValue(form, "12", null);
            form.GetType().GetProperty("QueryConditionStatus").SetValue(form, status, null);
            form.Show();
        }

        [Fact]
        public void BankStatementLineIsSavedUnderTheAccountAndPeriod()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_BankBillStartList bill = new Cwzz_BankBillStartList();
                Open(bill, 1);
                // The account label joins code and name with a space, and the period label joins
                // year and period with a dot.
                Assert.Equal("100201 工商银行", bill.FindControl("AccName").Text);
                Assert.Equal("2026.12", bill.FindControl("KjYearPeriod").Text);
                GridInput grid = Ui.Field<GridInput>(bill, "gridInputAddRow");
                Assert.Equal(2, grid.AvailabilityDataRows);
                // Row 3 is the first empty row after the two stored lines.
                Gl.Type(grid, 3, "BillDate", "2026-11-25");
                Gl.Type(grid, 3, "FMoneyCR", 600m);
                Gl.LeaveRow(bill, "gridInputAddRow_RowEditChange", grid, 3);
                // The query filters on account, year and period; Rows[2] is the third stored line,
                // the one just added.
                DataRow saved = Gl.Query("Cwzz_BankBillStart_QueryAll", "BaseSetDataTable", "AccCode", "100201", "KjYear", "2026", "Period", "12").Rows[2];
                Assert.Equal("600", saved["FMoneyCR"].ToString());
                // BillSource 01 and MakerCode 001 were not typed in: the save fills them, the
                // maker being the logged-in user 001.
                Assert.Equal("01", saved["BillSource"]);
                Assert.Equal("001", saved["MakerCode"]);
                Assert.Equal(3, grid.AvailabilityDataRows);
                bill.Close();
            }
        }

        [Fact]
        public void BankBookLineWithoutAmountIsRefusedAndASavedOneIsDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_BankBookStartList book = new Cwzz_BankBookStartList();
                Open(book, 1);
                GridInput grid = Ui.Field<GridInput>(book, "gridInputAddRow");
                Gl.Type(grid, 2, "BillNo", "ZZ1129");
                // The event args are built by hand so that Cancel can be read after the handler
                // runs: a line with a bill number but neither a debit nor a credit amount is
                // refused.
                GridInput.RowChangeEventArgs e = new GridInput.RowChangeEventArgs(2, 1, "BillNo");
                Ui.Call(book, "gridInputAddRow_RowEditChange", grid, e);
                Assert.True(e.Cancel);
                Gl.Type(grid, 2, "FMoneyDR", 1500m);
                Gl.Type(grid, 2, "FMoneyCR", 20m);
                // Typing a credit amount cleared the debit typed just before it, so a line holds
                // only one side.
                Assert.Null(grid[2, "FMoneyDR"]);
                Gl.LeaveRow(book, "gridInputAddRow_RowEditChange", grid, 2);
                // The refused attempt stored nothing; the one existing line plus this one make
                // two.
                Assert.Equal(2, Gl.Query("Cwzz_BankBookStart_QueryAll", "BaseSetDataTable", "AccCode", "100201").Rows.Count);

                messages.Answer = DialogResult.Yes;
                grid.Row = 2;
                Ui.Call(book, "DeleteRowOperation");
                Assert.Equal(1, Gl.Query("Cwzz_BankBookStart_QueryAll", "BaseSetDataTable", "AccCode", "100201").Rows.Count);
                // The messages come in order: the refusal, then the delete confirmation.
                Assert.Equal(new[] { "借贷方不能同时没有数据！", "请确认是否删除当前记录！" }, messages.Texts.ToArray());
                book.Close();
            }
        }

        [Fact]
        public void ReconciledStatementLineCannotBeDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_BankBillStartList bill = new Cwzz_BankBillStartList();
                Open(bill, 1);
                // Row 2 is a line already reconciled; it is refused with one message and no
                // confirmation.
                Ui.Field<GridInput>(bill, "gridInputAddRow").Row = 2;
                Ui.Call(bill, "DeleteRowOperation");
                Assert.Equal(new[] { "当前记录已经核对完毕,不能删除！" }, messages.Texts.ToArray());
                // Both stored lines are still there after the refused delete.
                Assert.Equal(2, Gl.Query("Cwzz_BankBillStart_QueryAll", "BaseSetDataTable", "AccCode", "100201").Rows.Count);
                bill.Close();
            }
        }

        [Fact]
        public void AdjustmentStatementShowsTheAccountsPeriod()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_BankAdjustStartList adjust = new Cwzz_BankAdjustStartList();
                Open(adjust, 0);
                Assert.Equal("100201 工商银行", adjust.FindControl("AccName").Text);
                // Four rows lie below the header; the fourth holds the adjusted-balance item.
                Assert.Equal(4, adjust.gridQuery1.Rows.Count - adjust.gridQuery1.Rows.Fixed);
                Assert.Equal("调整后余额", adjust.gridQuery1[4, "BankItem"]);
                adjust.Close();
            }
        }
    }
}
