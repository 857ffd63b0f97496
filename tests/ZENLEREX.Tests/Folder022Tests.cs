/*
 * Covers the opening-balance setup: entering balances per account and per customer line of an
 * account, reconciling and trial-balancing them, and finishing the setup. Amounts are saved when a
 * grid row is left and are read back from the stored tables. The handlers that decide whether a
 * cell may be edited or a row saved are called with hand-built event args, so that their Cancel
 * flag can be checked. The last test depends on order: finishing is refused until the trial
 * balance and the reconciliation have been run from the same form, and once finished the state
 * holds for a newly opened form, which is locked.
 */
using System;
using System.Linq;
using System.Data;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Client.Cwzz;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder022Tests
    {
        [Fact]
        public void OpeningBalanceIsSavedWhenLeavingTheAccountsRow()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_StartBalance start = new Cwzz_StartBalance();
                start.Show();
                GridInput grid = Ui.Field<GridInput>(start, "gridInputFixedRow");
                // Six accounts are listed below the header, the first being 1001.
                Assert.Equal(6, grid.Rows.Count - grid.Rows.Fixed);
                Assert.Equal("1001", grid[1, "AccCode"]);
                Gl.Type(grid, 1, "MoneyStart", 6000m);
                // Leaving row 1 saves it; the stored table still has six rows, so the amount was
                // written onto the account's existing row and no row was added.
                Gl.LeaveRow(start, "gridInputFixedRow_RowEditChange", grid, 1);
                DataRow saved = Gl.Query("Cwzz_StartBalance_QueryAll", "BaseSetDataTable").Rows[0];
                Assert.Equal("1001", saved["AccCode"]);
                Assert.Equal("6000", saved["MoneyStart"].ToString());
                Assert.Equal(6, Gl.Query("Cwzz_StartBalance_QueryAll", "BaseSetDataTable").Rows.Count);
                start.Close();
            }
        }

        [Fact]
        public void OnlyALeafAccountTakesAmountsAndOnlyTheQuantitiesItKeeps()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_StartBalance start = new Cwzz_StartBalance();
                start.Show();
                GridInput grid = Ui.Field<GridInput>(start, "gridInputFixedRow");
                // BeforeEdit returns Cancel, so false means editable: row 1 (1001) takes an amount
                // but no quantity, and row 2 takes no amount.
                Assert.False(BeforeEdit(start, grid, 1, "MoneyStart"));
                Assert.True(BeforeEdit(start, grid, 2, "MoneyStart"));
                Assert.True(BeforeEdit(start, grid, 1, "QuanStart"));
                start.Close();
            }
        }

        private static bool BeforeEdit(Cwzz_StartBalance start, GridInput grid, int row, string col)
        {
            // The args are fresh with Cancel false, so a returned true means the handler refused
            // the edit.
            RowColEventArgs e = new RowColEventArgs(row, grid.Cols[col].Index);
            Ui.Call(start, "gridInputFixedRow_BeforeEdit", grid, e);
            return e.Cancel;
        }

        [Fact]
        public void CustomerLineOfAnAccountIsAddedWithItsAccountAndEndBalance()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                DataTable parameter = new DataTable("AccCodeParameter");
                foreach (string c in new[] { "AccCode", "AccName", "CusFlag", "SupplierFlag", "DeptFlag", "PersonFlag", "ProjectFlag", "ItemFlag", "QuantityFlag", "ForeignFlag" })
                    parameter.Columns.Add(c);
                // All flags are strings, and only CusFlag is "True", so the customer columns apply
                // and the supplier column stays hidden.
                parameter.Rows.Add("1122", "1122-应收账款", "True", "False", "False", "False", "False", "False", "False", "False");
                Cwzz_StartAssBalance ass = new Cwzz_StartAssBalance();
                ass.SetAccCodeParameter = parameter;
                ass.Show();
                GridInput grid = Ui.Field<GridInput>(ass, "gridInputAddRow");
                // Two customer lines of 1122 are stored already, so the new line goes into row 3.
                Assert.Equal(2, grid.AvailabilityDataRows);
                Assert.False(grid.Cols["SupplierCode"].Visible);
                Gl.Type(grid, 3, "MoneyStart", 500m);
                // Leaving row 3 with an amount but no customer code sets Cancel and adds the only
                // message checked at the end.
                GridInput.RowChangeEventArgs e = new GridInput.RowChangeEventArgs(3, 1, "MoneyStart");
                Ui.Call(ass, "gridInputAddRow_RowEditChange", grid, e);
                Assert.True(e.Cancel);
                Gl.Type(grid, 3, "CusCode", "C001");
                Assert.Equal("华东商贸有限公司", grid[3, "CusName"]);
                // Worked example: with a debit direction, an opening of 500 less the credit sum of
                // 100 gives the end balance of 400.
                Gl.Type(grid, 3, "StartBalanceOri", "DR");
                Gl.Type(grid, 3, "MoneySumCR", 100m);
                Gl.LeaveRow(ass, "gridInputAddRow_RowEditChange", grid, 3);
                // The AccSumAssiID filled in after leaving the row identifies the stored line in
                // the lookup below.
                Assert.NotNull(grid[3, "AccSumAssiID"]);
                Assert.Equal("400", grid[3, "MoneyEnd"].ToString());
                DataTable stored = Gl.Query("Cwzz_StartAssBalance_QueryAll", "BaseSetDataTable", "AccCode", "1122");
                // The two earlier lines plus the new one make three stored lines.
                Assert.Equal(3, stored.Rows.Count);
                // the end amount is worked out before the line is sent, so it is stored with it
                Assert.Equal(400m, Convert.ToDecimal(stored.Select("AccSumAssiID = '" + grid[3, "AccSumAssiID"] + "'")[0]["MoneyEnd"]));
                Assert.Equal(new[] { "第(3)行,\"客户编码\"不能为空！" }, messages.Texts.ToArray());
                ass.Close();
            }
        }

        [Fact]
        public void ReconciliationWithoutDifferencesMarksEveryCheck()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_StartBalanceCheckList check = new Cwzz_StartBalanceCheckList();
                check.KjYear = "2026";
                // Year and period are strings, and the period is "1" with no leading zero.
                check.Period = "1";
                check.Show();
                Ui.Call(check, "QueryButtonOperation");
                // With no differences IsRight is true and the check labels are shown, the first
                // and the seventh being checked here.
                Assert.True(check.IsRight);
                Assert.True(check.FindControl("lblCheck1").Visible);
                Assert.True(check.FindControl("lblCheck7").Visible);
                check.Close();
            }
        }

        [Fact]
        public void TrialBalanceAddsTheClassesAndSetupIsNotClosedWithoutItButStaysClosedAfterIt()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_StartBalanceBalance balance = new Cwzz_StartBalanceBalance();
                balance.KjYear = "2026";
                balance.Period = "1";
                balance.Show();
                Assert.True(balance.IsBalance);
                // The total is formatted with thousands separators and two decimals, and a
                // separate label shows its side.
                Assert.Equal("120,000.00", balance.FindControl("lblAssAndCostSum").Text);
                Assert.Equal("贷", balance.FindControl("lbDebtAndlProfitAndLossSumOri").Text);
                Assert.Equal("试算平衡!", balance.FindControl("lblIsBalance").Text);
                balance.Close();

                Cwzz_StartBalance start = new Cwzz_StartBalance();
                start.Show();
                // The balanced trial balance viewed above came from a separate form, so this form
                // still refuses to finish.
                Ui.Call(start, "FinishButtonOperation");
                Assert.Equal(new[] { "试算不平衡,不能进行完成操作！" }, messages.Texts.ToArray());

                // Balanced and reconciled in this session, the setup closes.
                Ui.When<Cwzz_StartBalanceBalance>(b => b.Close());
                // The balance and the check run before FinishButtonOperation; with Finish ahead of
                // them the refusal above would appear again.
                Ui.Call(start, "BalanceButtonOperation");
                Ui.Call(start, "CheckButtonOperation");
                messages.Answer = System.Windows.Forms.DialogResult.Yes;
                Ui.Call(start, "FinishButtonOperation");
                // The finish confirmation is the last message; it was answered Yes through
                // messages.Answer.
                Assert.Equal("确实要完成期初录入吗？", messages.Texts.Last());
                Assert.True(Ui.Field<bool>(start, "IsFinished"));
                start.Close();

                // The finished setup is kept: reopened, the screen is locked.
                start = new Cwzz_StartBalance();
                start.Show();
                Assert.True(Ui.Field<bool>(start, "IsFinished"));
                // Reopened, the form reads IsFinished as true and the grid no longer allows
                // editing.
                Assert.False(Ui.Field<GridInput>(start, "gridInputFixedRow").AllowEditing);
                start.Close();
            }
        }
    }
}
