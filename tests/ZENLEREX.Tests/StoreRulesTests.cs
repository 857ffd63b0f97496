/*
 * Checks how the test server stores records and refuses them, by driving the purchase-plan,
 * account-code, item-account and payroll-sort forms. The plan tests share HandlingAfterNewPlan,
 * which creates, edits and checks a plan, then requeries its list in state "02". Each dialog a
 * toolbar button opens is answered by a handler registered beforehand with Ui.When. Messages
 * records every refusal for the final asserts.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Cg;
using ZENLEREX.Client.Cwzz;
using ZENLEREX.Client.PM;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// How the stand-in keeps and refuses records, through the forms that rest on it. The rules on checks,
    /// users' names, dates, own keys, batch changes and answer order are tested with their folders' jobs (034, 040, 041, 024, 014).
    /// </summary>
    public class StoreRulesTests
    {
        /// <summary>
        /// The plan handling list ("02") after the plan bill's steps: a new plan (one line of M002) saved, edited as given, checked.
        /// </summary>
        private static Cg_PlanList HandlingAfterNewPlan(TestServer server, Action<Cg_PlanBill> edit, out Form desktop)
        {
            // Opens the plan list in state "01" through the CgPlan helpers, which also hand back
            // the desktop so the test can close it.
            Cg_PlanList list = CgPlan.List(server, "01", out desktop);
            Cg_PlanBill bill = CgPlan.NewPlan(desktop, list);
            // The edit runs on the saved new plan before it is checked, so it must leave the bill
            // in a state that can still be checked.
            edit(bill);
            Ui.Toolbar(bill, "CheckButton");
            bill.Close();
            // The state has to be switched before querying, so the query reads the handling list.
            list.sPlanListState = "02";
            CgPlan.Query(list);
            return list;
        }

        [Fact]
        public void LinesKeepARowIdWhenAPlanIsEditedBeforeItIsReadAgain()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_PlanList list = HandlingAfterNewPlan(server, bill =>
                {
                    Ui.Toolbar(bill, "UpdateButton");
                    XsAct.Cell(XsAct.Grid(bill), 1, "Quantity", "250");
                    Ui.Toolbar(bill, "SaveButton");
                }, out desktop);
                // Row 3 of the handling list is the new plan's line.
                CgPlan.Tick(list, 3);
                Ui.When<Cg_SupplyAllotSingle>(d =>
                {
                    XsAct.Type(d, "SupplierCode", "S002");
                    Ui.Toolbar(d, "SaveButton");
                });
                // The supplier allot dialog saves S002 against the ticked line; after the refresh,
                // row 3 shows both the edited quantity and the new supplier, which needs the line
                // to have kept its row id through the edit.
                Ui.Toolbar(list, "SupplyAllotButton");
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal(new[] { "250", "S002" }, new[] { CgPlan.Cell(list, 3, "Quantity"), CgPlan.Cell(list, 3, "SupplierCode") });
                desktop.Close();
            }
        }

        [Fact]
        public void SeveralTickedLinesListOnlyThemselves()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_PlanList list = HandlingAfterNewPlan(server, bill => { }, out desktop);
                CgPlan.Tick(list, 1);
                CgPlan.Tick(list, 3);
                int allot = 0, send = 0;
                Ui.When<Cg_SupplyAllotSingle>(d => allot = XsAct.Grid(d).AvailabilityDataRows);
                Ui.Toolbar(list, "SupplyAllotButton");
                Ui.When<Cg_PlanXiada>(d => send = XsAct.Grid(d).AvailabilityDataRows);
                Ui.Toolbar(list, "xdaButton");
                // Both dialogs list exactly the two ticked lines, rows 1 and 3, and no other
                // lines.
                Assert.Equal(new[] { 2, 2 }, new[] { allot, send });
                desktop.Close();
            }
        }

        [Fact]
        public void AnInsertUnderAStoredKeyIsRefused()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Cwzz_AccCodeEdit edit = new Cwzz_AccCodeEdit();
                edit.Show();
                edit.FindControl("AccCode").Text = "1001";
                edit.FindControl("AccName").Text = "现金";
                // Account 1001 is already stored, so the save is refused and a single row for 1001
                // remains.
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                edit.Close();
                Assert.Equal(new[] { "1001 已存在，不能重复保存！" }, messages.Texts.ToArray());
                Assert.Equal(1, Gl.Query("Cwzz_AccCode_QueryAll", "BaseSetDataTable", "AccCode", "1001").Rows.Count);
            }
        }

        [Fact]
        public void DuplicateChecksLeaveTheLineItselfOutAndEmptyItemsMatchOnlyEmptyOnes()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Cwzz_AccTypeItemAccList accounts = Folder019Tests.OpenAccounts();
                GridInput lines = Ui.Field<GridInput>(accounts, "gridInputAddRow");
                // Leaves rows 3, 1, 2 and 4 in turn after typing, and each departure runs the
                // row-change check. Row 2 is first set to row 1's customer C001, then retyped as
                // C002; row 4 is typed like row 3.
                Folder019Tests.TypeLine(lines, 3);
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 3);
                Gl.Type(lines, 1, "CusCode", "C001");
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 1);
                Gl.Type(lines, 2, "CusCode", "C001");
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 2, true);
                Gl.Type(lines, 2, "CusCode", "C002");
                Folder019Tests.TypeLine(lines, 4);
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 4, true);
                accounts.Close();
                // Three lines are stored with customers C001, C002, C001 in that order; the
                // refused attempts account for the first two messages at 488.
                Assert.Equal(new[] { "C001", "C002", "C001" }, Gl.Query("Cwzz_AccTypeItemAccList_QueryAll", "BaseSetDataTable", "AccTypeCode", "03").Select().Select(r => r["CusCode"].ToString()).ToArray());

                PM_SortList sorts = new PM_SortList();
                sorts.Show();
                sorts.gridQuery1.Row = 1;
                // Here the dialog handler is scoped by using to the one EmpButton press.
                using (Ui.When<PM_SortEmp>(emp =>
                {
                    GridInput grid = Ui.Field<GridInput>(emp, "gridInputAddRow");
                    Folder028Tests.TypeCell(grid, 1, "Accounts", "6222020001");
                    // Moving the current row makes the grid check the row just left; row 2 repeats
                    // row 1's account and is refused with the last message at 488.
                    grid.Row = 2;
                    Folder028Tests.TypeCell(grid, 2, "Accounts", "6222020001");
                    grid.Row = 3;
                }))
                    Ui.Toolbar(sorts, "EmpButton");
                sorts.Close();
                Assert.Equal(new[] { "项目+科目设置重复！", "03 1122 D01 C001 已存在，不能重复保存！", "与P001号张明的帐号重复！" }, messages.Texts.ToArray());
                // The second stored employee keeps its seeded account, so the refused duplicate
                // was never written.
                Assert.Equal("6222020002", Gl.Query("PM_SortEmp_QueryAll", "BaseSetDataTable", "SortCode", "01").Rows[1]["Accounts"]);
            }
        }
    }
}
