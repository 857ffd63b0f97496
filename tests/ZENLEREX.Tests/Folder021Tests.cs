/*
 * Tests the screens that assign cash-flow items to vouchers: a list of the period's vouchers
 * together with the lines of the selected voucher, and an edit form that spreads a voucher's cash
 * amount over items. OpenVoucher opens the edit form for one voucher main ID in company 01.
 * Assigned reads back the stored lines of a voucher that carry an item code, so a test can tell
 * whether a save reached the server. Saves go through SaveButtonOperation, and their outcome is
 * read from the collected messages; a refused save adds one message and stores nothing.
 */
using System.Data;
using Xunit;
using ZENLEREX.Client.Cwzz;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder021Tests
    {
        private static Cwzz_CashFlowAdjustEdit OpenVoucher(string voucherMainID)
        {
            Cwzz_CashFlowAdjustEdit edit = new Cwzz_CashFlowAdjustEdit();
            // The voucher's cash amount is on screen right after Show, so the code and company
            // must both be set before it.
            edit.QueryConditionCode = voucherMainID;
            edit.QueryConditionCompanyID = "01";
            edit.Show();
            return edit;
        }

        private static DataRow[] Assigned(string voucherMainID)
        {
            DataTable lines = Gl.Query("Cwzz_CashFlowAdjust_QuerySortCondition", "GridDataTable", "VoucherMainID", voucherMainID);
            // Without this check, Select would throw on a table that has no CashFlowItemCode
            // column; in that case an empty array is returned instead.
            return lines.Columns.Contains("CashFlowItemCode") ? lines.Select("CashFlowItemCode IS NOT NULL") : new DataRow[0];
        }

        [Fact]
        public void VouchersOfThePeriodAreListedWithTheSelectedVouchersLines()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_CashFlowAdjustList list = new Cwzz_CashFlowAdjustList();
                list.Show();
                Cwzz_CashFlowAdjustQc qc = new Cwzz_CashFlowAdjustQc();
                qc.Show();
                // The condition dialog opens with period 12 filled in.
                Assert.Equal("12", qc.FindControl("Period").Text);
                Ui.Call(qc, "OkButton_Click", null, System.EventArgs.Empty);
                // QueryCondition is copied only after OK, which is when the dialog has built it.
                list.QueryCondition = qc.QueryCondition;
                list.QueryOperation();
                Assert.Equal(4, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                list.gridQuery1.Row = 3;
                // ExecuteSubQuery loads the lines of the current row of gridQuery1, here row 3,
                // into gridQuery2: two lines, the first with voucher code 记-0006.
                Ui.Call(list, "ExecuteSubQuery");
                Assert.Equal(2, list.gridQuery2.Rows.Count - list.gridQuery2.Rows.Fixed);
                Assert.Equal("记-0006", list.gridQuery2[1, "VoucherCode"]);
                list.Close();
            }
        }

        [Fact]
        public void CashFlowItemTakesTheVouchersAmountAndIsSavedInPlaceOfTheEarlierLines()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_CashFlowAdjustEdit edit = OpenVoucher("9402");
                // Voucher 9402 carries -3000.00 in cash; item 0104 receives Money 3000, and the
                // allocated total then shows -3000.00 with the voucher's sign.
                Assert.Equal("-3000.00", edit.FindControl("VoucherCashMoney").Text);
                GridInput grid = Ui.Field<GridInput>(edit, "gridInputAddRow");
                Gl.Type(grid, 1, "CashFlowItemCode", "0104");
                Assert.Equal("购买商品、接受劳务支付的现金", grid[1, "CashFlowItemName"]);
                Assert.Equal(3000m, grid[1, "Money"]);
                Assert.Equal("-3000.00", edit.FindControl("CashFlowMoney").Text);
                Ui.Call(edit, "SaveButtonOperation");
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());

                // Reopened, the saved line replaces the empty one, with its name and the allocated total; saved again, it
                // replaces itself.
                edit = OpenVoucher("9402");
                grid = Ui.Field<GridInput>(edit, "gridInputAddRow");
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal("购买商品、接受劳务支付的现金", grid[1, "CashFlowItemName"]);
                Assert.Equal("-3000.00", edit.FindControl("CashFlowMoney").Text);
                Ui.Call(edit, "SaveButtonOperation");
                Assert.Equal(new[] { "保存完毕！", "保存完毕！" }, messages.Texts.ToArray());
                // Two saves leave a single stored line, so the second save replaced the first
                // line; it keeps item 0104 and the voucher year 2026.
                DataRow[] saved = Assigned("9402");
                Assert.Single(saved);
                Assert.Equal("0104", saved[0]["CashFlowItemCode"]);
                Assert.Equal("2026", saved[0]["VoucherKjYear"]);
            }
        }

        [Fact]
        public void AssignmentNotMatchingTheVoucherOrRepeatingAnItemIsNotSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_CashFlowAdjustEdit edit = OpenVoucher("9401");
                GridInput grid = Ui.Field<GridInput>(edit, "gridInputAddRow");
                Gl.Type(grid, 1, "CashFlowItemCode", "0101");
                // The 5000 typed over the amount differs from the voucher's cash, so this save
                // fails on the total.
                Gl.Type(grid, 1, "Money", 5000m);
                Ui.Call(edit, "SaveButtonOperation");
                Gl.Type(grid, 2, "CashFlowItemCode", "0101");
                // Typing the same item into row 2 fills Money with 3000 and VoucherMainID with
                // 9401; the next save fails on the repeated item in row 2.
                Assert.Equal(3000m, grid[2, "Money"]);
                Assert.Equal("9401", grid[2, "VoucherMainID"]);
                Ui.Call(edit, "SaveButtonOperation");
                Assert.Equal(new[] { "凭证现金流量不等于分配金额合计！", "第2行\"现金流量项目编码\"不能重复！" }, messages.Texts.ToArray());
                // Neither refused save stored a line for voucher 9401.
                Assert.Empty(Assigned("9401"));
                edit.Close();
            }
        }
    }
}
