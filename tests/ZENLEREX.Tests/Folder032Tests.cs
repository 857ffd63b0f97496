/*
 * Covers the incoming-stock inspection list and the bills it opens: the inspection bill itself,
 * its re-inspection and its reject-disposal bill, all as MDI children of the desktop. A bill is
 * built by quoting the lines of an arrival notice and then picking the check results of its
 * material through two dialogs. The answers to those dialogs must be set up before the toolbar
 * buttons that raise them. The list is re-queried through its condition dialog with a checked or
 * unchecked filter and a supplier code. Saving moves a bill to OperationState 2, and checking it
 * locks it against change and delete until the check is abandoned.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Qc;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 032: incoming-stock inspection bills from their list, with the re-inspection and reject-disposal bills.
    /// </summary>
    public class Folder032Tests
    {
        private static Qc_StockCheckList OpenList(Form desktop)
        {
            Qc_StockCheckList list = new Qc_StockCheckList();
            list.MdiParent = desktop;
            list.Show();
            return list;
        }

        /// <summary>
        /// Returns the last MDI child of exactly type T, taken as the form just opened; Last throws
        /// when none is open.
        /// </summary>
        private static T Last<T>(Form desktop) where T : Form
        {
            return desktop.MdiChildren.Where(f => f.GetType() == typeof(T)).Cast<T>().Last();
        }

        /// <summary>
        /// The answer to the condition dialog is prepared before the query that shows it. Checker
        /// takes "IS NULL" for unchecked bills and "IS NOT NULL" for checked ones, and an empty
        /// supplier leaves bills of different suppliers in the result.
        /// </summary>
        private static void Query(Qc_StockCheckList list, string checker, string supplier)
        {
            Ui.When<Qc_StockCheckQc>(qc =>
            {
                ((GroupRadioButton)qc.FindControl("Checker")).value = checker;
                qc.FindControl("SupplierCode").Text = supplier;
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            });
            Ui.Call(list, "QueryButtonOperation", true);
        }

        private static int Rows(Qc_StockCheckList list)
        {
            // The row count minus the fixed header rows is the number of bills listed.
            return list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed;
        }

        /// <summary>
        /// Quotes the lines of an arrival notice, picks every check result of its material and sets the first result.
        /// </summary>
        private static void QuoteAndOperate(Qc_StockCheckBill bill, string informCode, string firstResult)
        {
            // Both answers are prepared before the buttons that show the dialogs: the notice quote
            // first, then the check results.
            Ui.When<Qc_StockCheckReferInformDsc>(dsc =>
            {
                dsc.FindControl("InformCode").Text = informCode;
                Ui.Call(dsc, "QueryButton_Click", null, EventArgs.Empty);
                // Selecting everything before OK quotes every line of the notice.
                Ui.Call(dsc, "AllSelectButton_Click", null, EventArgs.Empty);
                Ui.Call(dsc, "OkButton_Click", null, EventArgs.Empty);
            });
            Ui.Toolbar(bill, "QuoteButton");
            Ui.When<Qc_StockCheckReferStockCheckOperateDsc>(dsc =>
            {
                Ui.Call(dsc, "QueryButton_Click", null, EventArgs.Empty);
                Ui.Call(dsc, "AllSelectButton_Click", null, EventArgs.Empty);
                Ui.Call(dsc, "OkButton_Click", null, EventArgs.Empty);
            });
            // Fills the grid with the check items of the quoted material; row 1's result is then
            // set, and null leaves it empty to trigger the save refusal.
            Ui.Toolbar(bill, "OperateButton");
            ((GridInput)bill.FindControl("Grid"))[1, "CheckResult"] = firstResult;
        }

        private static Qc_StockCheckBill AddBill(Form desktop, Qc_StockCheckList list, string informCode)
        {
            // The new bill form is opened from the list and then picked up as the newest child of
            // its type.
            Ui.Call(list, "AddRowOperation");
            Qc_StockCheckBill bill = Last<Qc_StockCheckBill>(desktop);
            // The result "1.01" is the value read back from row 1 after the bill is reopened.
            QuoteAndOperate(bill, informCode, "1.01");
            Ui.Toolbar(bill, "SaveButton");
            return bill;
        }

        [Fact]
        public void InspectionBillQuotesNoticeLinesAndCheckResultsAndIsSavedAndChecked()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_StockCheckBill bill = AddBill(desktop, OpenList(desktop), "DH202612001");
                GridInput grid = (GridInput)bill.FindControl("Grid");
                // State 2 after saving, where a new bill starts at 0.
                Assert.Equal(2, bill.OperationState);
                Assert.Equal("15212026120001", bill.FindControl("StockCheckCode").Text);
                Assert.Equal("华北钢铁公司", bill.FindControl("SupplierName").Text);
                // A quantity of 35 is expected from the two quoted notice lines kept in
                // BillConsignDataTable.
                Assert.Equal("35", bill.FindControl("Quantity").Text);
                Assert.Equal(2, bill.BillConsignDataTable.Rows.Count);
                // The three check items of the material fill rows 1 to 3 in code order.
                Assert.Equal(new[] { "C01", "C02", "C03" }, Enumerable.Range(1, 3).Select(r => grid[r, "CheckItemCode"]).ToArray());

                Ui.Toolbar(bill, "CheckButton");
                // The checker name shown is that of the logged-in user 001.
                Assert.Equal("张三", bill.FindControl("CheckerName").Text);
                bill.Close();

                Qc_StockCheckList list = OpenList(desktop);
                Query(list, "IS NOT NULL", "");
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);
                // The checker column is visible when checked bills are listed.
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);
                list.gridQuery1.Row = 1;
                // Double-clicking reopens the bill, with the user code in Checker and the stored
                // result back in row 1.
                Ui.Call(list, "gridQuery1_DoubleClick", null, EventArgs.Empty);
                bill = Last<Qc_StockCheckBill>(desktop);
                Assert.Equal("001", bill.FindControl("Checker").Text);
                Assert.Equal("1.01", ((GridInput)bill.FindControl("Grid"))[1, "CheckResult"]);
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void ListFindsBillsByCheckStateAndSupplier()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_StockCheckList list = OpenList(desktop);
                // The first bill is checked at once and the second, from another notice, is left
                // unchecked.
                Ui.Toolbar(AddBill(desktop, list, "DH202612001"), "CheckButton");
                AddBill(desktop, list, "DH202612002");

                Query(list, "IS NULL", "");
                // The unchecked filter finds only the second bill, which belongs to another
                // supplier.
                Assert.Equal(1, Rows(list));
                Assert.Equal("天津管业公司", list.gridQuery1[1, "SupplierName"]);
                Query(list, "IS NOT NULL", "");
                Assert.Equal(1, Rows(list));
                // The checked filter finds the first bill, whose BillCode column shows 1521.
                Assert.Equal("1521", list.gridQuery1[1, "BillCode"]);
                // Adding supplier S002 leaves no checked bill, so the supplier filter and the
                // check-state filter combine.
                Query(list, "IS NOT NULL", "S002");
                Assert.Equal(0, Rows(list));
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void ReInspectionCopiesTheBillUnderItsOwnNumberThenOpensTheSavedOneAsARepeatBill()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_StockCheckList list = OpenList(desktop);
                AddBill(desktop, list, "DH202612001");
                // The query places the unchecked bill on row 1, where the repeat operation reads
                // it.
                Query(list, "IS NULL", "");
                list.gridQuery1.Row = 1;

                Ui.Call(list, "RepeatOperation");
                Qc_RepeatStockCheckBill repeat = Last<Qc_RepeatStockCheckBill>(desktop);
                // State 0 marks a new re-inspection that has not been saved.
                Assert.Equal(0, repeat.OperationState);
                GridInput grid = (GridInput)repeat.FindControl("Grid");
                // The re-inspection gets its own number, RelaCheckMainCode keeps the original
                // bill's number, and InformCode keeps the same notice.
                Assert.Equal("15222026120001", repeat.FindControl("StockCheckCode").Text);
                Assert.Equal("15212026120001", repeat.FindControl("RelaCheckMainCode").Text);
                Assert.Equal("DH202612001", repeat.FindControl("InformCode").Text);
                Assert.Equal(3, grid.AvailabilityDataRows);
                // The three check lines are copied with their results cleared, and quoting is
                // disabled because the lines come from the original bill.
                Assert.Null(grid[1, "CheckResult"]);
                Assert.False(Ui.Field<ToolBarButton>(repeat, "QuoteButton").Enabled);
                // Every result is filled so that the save passes the empty-result check.
                for (int r = 1; r <= 3; r++)
                    grid[r, "CheckResult"] = "合格";
                Ui.Toolbar(repeat, "SaveButton");
                Assert.Equal(2, repeat.OperationState);

                // 复检 again opens the saved re-inspection to browse.
                Ui.Call(list, "RepeatOperation");
                // A second repeat on the same row opens a new form in state 2 that holds the saved
                // re-inspection's number, instead of making another copy.
                Assert.NotSame(repeat, Last<Qc_RepeatStockCheckBill>(desktop));
                Assert.Equal(2, Last<Qc_RepeatStockCheckBill>(desktop).OperationState);
                Assert.Equal("15222026120001", Last<Qc_RepeatStockCheckBill>(desktop).FindControl("StockCheckCode").Text);

                Query(list, "IS NULL", "");
                // The unchecked listing now also shows the saved re-inspection as a second bill,
                // with BillCode 1522.
                Assert.Equal(2, Rows(list));
                list.gridQuery1.Row = 2;
                Assert.Equal("1522", list.gridQuery1[2, "BillCode"]);
                // Double-clicking that row opens a re-inspection form that links back to the
                // original bill and shows the saved result.
                Ui.Call(list, "gridQuery1_DoubleClick", null, EventArgs.Empty);
                Qc_RepeatStockCheckBill browsed = Last<Qc_RepeatStockCheckBill>(desktop);
                Assert.NotSame(repeat, browsed);
                Assert.Equal("15212026120001", browsed.FindControl("RelaCheckMainCode").Text);
                Assert.Equal("合格", ((GridInput)browsed.FindControl("Grid"))[1, "CheckResult"]);
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void RejectDisposalCopiesTheInspectionKeepsItsKeyAndIsCheckedThenLockedAndReopened()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_StockCheckList list = OpenList(desktop);
                AddBill(desktop, list, "DH202612001");
                Query(list, "IS NULL", "");
                list.gridQuery1.Row = 1;

                // The disposal is built from the bill under the list cursor.
                Ui.Call(list, "DisposeOperation");
                Qc_RejectDisposalBill disposal = Last<Qc_RejectDisposalBill>(desktop);
                Assert.Equal(0, disposal.OperationState);
                // The disposal keeps the inspection's number, its material and its three check
                // lines.
                Assert.Equal("15212026120001", disposal.FindControl("StockCheckCode").Text);
                Assert.Equal("冷轧钢板", disposal.FindControl("MaterialName").Text);
                Assert.Equal(3, ((GridInput)disposal.FindControl("Grid")).AvailabilityDataRows);
                ((GroupRadioButton)disposal.FindControl("DealWithType")).value = "3";
                // DealWithType is set to 3 before saving, and that value is read back when the
                // disposal is reopened.
                Ui.Toolbar(disposal, "SaveButton");
                Ui.Toolbar(disposal, "CheckButton");
                Assert.Equal("张三", disposal.FindControl("CheckerName").Text);
                // Update and delete on the checked disposal are refused with the two lock
                // messages.
                Ui.Toolbar(disposal, "UpdateButton");
                Ui.Toolbar(disposal, "DelButton");
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！" }, messages.Texts.ToArray());
                disposal.Close();

                // Once a disposal is saved for this inspection, the same operation opens it in
                // state 2 instead of making a new copy.
                Ui.Call(list, "DisposeOperation");
                Qc_RejectDisposalBill browsed = Last<Qc_RejectDisposalBill>(desktop);
                Assert.Equal(2, browsed.OperationState);
                Assert.Equal("3", ((GroupRadioButton)browsed.FindControl("DealWithType")).value);
                Assert.Equal("001", browsed.FindControl("Checker").Text);
                // Check stays disabled while the disposal is checked; abandoning the check clears
                // Checker and enables it again.
                Assert.False(Ui.Field<ToolBarButton>(browsed, "CheckButton").Enabled);
                Ui.Toolbar(browsed, "AbandonCheckButton");
                Assert.Equal("", browsed.FindControl("Checker").Text);
                Assert.True(Ui.Field<ToolBarButton>(browsed, "CheckButton").Enabled);
            }
        }

        [Fact]
        public void BillWithoutNoticeOrResultIsRefusedAndACheckedBillCannotBeChangedOrDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_StockCheckList list = OpenList(desktop);
                Ui.Call(list, "AddRowOperation");
                Qc_StockCheckBill bill = Last<Qc_StockCheckBill>(desktop);
                // Saving before anything is quoted is refused because the material code is
                // missing.
                Ui.Toolbar(bill, "SaveButton");
                // With the lines quoted but row 1's result left null, the save is refused again,
                // this time naming row 1.
                QuoteAndOperate(bill, "DH202612001", null);
                Ui.Toolbar(bill, "SaveButton");
                Assert.Equal(new[] { "物料编码不允许为空！", "第1行检验结果不能为空！" }, messages.Texts.ToArray());
                // Both refusals leave the bill in the new state 0.
                Assert.Equal(0, bill.OperationState);

                ((GridInput)bill.FindControl("Grid"))[1, "CheckResult"] = "1.03";
                // With a result in place the save succeeds and the check can follow.
                Ui.Toolbar(bill, "SaveButton");
                Ui.Toolbar(bill, "CheckButton");
                Ui.Toolbar(bill, "UpdateButton");
                Ui.Toolbar(bill, "DelButton");
                // Skip(2) passes over the two earlier refusals.
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！" }, messages.Texts.Skip(2).ToArray());
                Ui.Toolbar(bill, "AbandonCheckButton");
                // Delete asks for confirmation, so the answer is set to Yes before the button is
                // pressed.
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(bill, "DelButton");
                Query(list, "IS NULL", "");
                // The deleted bill no longer appears among the unchecked bills.
                Assert.Equal(0, Rows(list));
            }
        }

        [Fact]
        public void SecretSettingLocksSupplierAndNoticeUntilCheckedBillsAreAskedFor()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                // The setting is changed in the account information loaded at login, so only
                // dialogs opened afterwards see the secret mode.
                StaticVariable.dtAccInformation.Select("Name = 'Qc_StockCheckIsSecret'")[0]["Value"] = "1";
                Ui.When<Qc_StockCheckQc>(qc =>
                {
                    qc.FindControl("SupplierCode").Text = "S001";
                    // In secret mode the supplier cannot be edited in the condition dialog.
                    Assert.False(qc.FindControl("SupplierCode").Enabled);
                    ((GroupRadioButton)qc.FindControl("Checker")).value = "IS NOT NULL";
                    Assert.True(qc.FindControl("InformCode").Enabled);
                    ((GroupRadioButton)qc.FindControl("Checker")).value = "IS NULL";
                    // Choosing unchecked bills disables the notice code and clears the supplier
                    // code.
                    Assert.False(qc.FindControl("InformCode").Enabled);
                    Assert.Equal("", qc.FindControl("SupplierCode").Text);
                });
                // Shown modally, so the checks in the handler above run while the dialog is open.
                new Qc_StockCheckQc().ShowDialog();
                Ui.When<Qc_StockCheckReferInformDsc>(dsc =>
                {
                    GridInput grid = (GridInput)dsc.FindControl("Grid");
                    Assert.False(dsc.FindControl("SupplierCode").Enabled);
                    // In secret mode the notice dialog also locks the supplier field and hides the
                    // supplier column.
                    Assert.False(grid.Cols["SupplierName"].Visible);
                    Ui.Call(dsc, "QueryButton_Click", null, EventArgs.Empty);
                    Assert.Equal(3, grid.AvailabilityDataRows);
                    Ui.Call(dsc, "OkButton_Click", null, EventArgs.Empty);
                    // OK with nothing selected keeps the dialog open and raises the single message
                    // asserted below.
                    Assert.True(dsc.Visible);
                });
                new Qc_StockCheckReferInformDsc().ShowDialog();
                Assert.Equal(new[] { "请选定一条分录！" }, messages.Texts.ToArray());
            }
        }
    }
}
