/*
 * Runs the finished-product inspection and reject-disposal forms from start to finish against a
 * fresh TestServer in each test, logged in as user 001, with every form opened as an MDI child of
 * the desktop. Each test opens a list and queries it, using a condition dialog whose answer is
 * registered with Ui.When before the query call shows it. It then opens a bill by double-click or
 * by a list operation, and picks that bill as the newest form of its type in desktop.MdiChildren.
 * Messages collects message-box texts, so the asserts can check which refusals appeared and in
 * what order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Client.Qc;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 041: finished-product inspection bills and reject disposals from their lists.
    /// </summary>
    public class Folder041Tests
    {
        /// <summary>
        /// Creates the form with its parameterless constructor and parents it to the desktop before
        /// showing it, so it appears among desktop.MdiChildren like the bills it opens.
        /// </summary>
        private static T Open<T>(Form desktop) where T : Form, new()
        {
            T list = new T();
            list.MdiParent = desktop;
            list.Show();
            return list;
        }

        /// <summary>
        /// The handler is registered before the toolbar button is pressed, because the button opens
        /// the consult dialog of type T and the answer must already be waiting. The handler
        /// queries, selects every row and confirms, so all offered lines are carried into the bill.
        /// The method is internal, so other test classes in the assembly can call it.
        /// </summary>
        internal static void Pick<T>(Form bill, string button) where T : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
        {
            Ui.When<T>(dsc =>
            {
                Ui.Call(dsc, "QueryButton_Click", null, EventArgs.Empty);
                Ui.Call(dsc, "AllSelectButton_Click", null, EventArgs.Empty);
                Ui.Call(dsc, "OkButton_Click", null, EventArgs.Empty);
            });
            Ui.Toolbar(bill, button);
        }

        /// <summary>
        /// The inspection list queried for November 2026, on its first row (the seeded inspection).
        /// </summary>
        private static Qc_ProductCheckList November(Form desktop)
        {
            Qc_ProductCheckList list = Open<Qc_ProductCheckList>(desktop);
            // The dialog is only shown by the query call below, so its answer has to be set up
            // first; the 2026-11-01 to 2026-11-30 range is what holds the seeded inspection.
            Ui.When<Qc_ProductCheckQc>(qc =>
            {
                qc.FindControl("ProduceDateBegin").Text = "2026-11-01";
                qc.FindControl("ProduceDateEnd").Text = "2026-11-30";
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            });
            // The tests call this with true when the condition dialog is answered, and with false
            // to requery after a bill closes, with no dialog answer registered.
            Ui.Call(list, "QueryButtonOperation", true);
            // Selects row 1, the seeded inspection; the double-click and list operations used by
            // the tests act on the current row.
            list.gridQuery1.Row = 1;
            return list;
        }

        /// <summary>
        /// Starts at the first row after the fixed rows and reads AvailabilityDataRows rows, so
        /// empty rows at the end are left out; with one fixed row and three filled rows it returns
        /// the values of rows 1, 2 and 3 in order.
        /// </summary>
        private static object[] Column(GridInput grid, string name)
        {
            return Enumerable.Range(grid.Rows.Fixed, grid.AvailabilityDataRows).Select(r => grid[r, name]).ToArray();
        }

        /// <summary>
        /// Follows the order that checking requires: the bill opens with Check disabled, is
        /// verified, then checked, and is then refused an edit; reopened bills show what was
        /// stored, and abandoning the check makes unverifying possible again.
        /// </summary>
        [Fact]
        public void InspectionIsFoundBrowsedVerifiedAndCheckedInThatOrder()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_ProductCheckList list = November(desktop);
                // Exactly one data row comes back, because only the seeded inspection falls in
                // November 2026.
                Assert.Equal(1, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                Ui.Call(list, "gridQuery1_DoubleClick", null, EventArgs.Empty);
                // Earlier bills stay among the MDI children until closed, so Last() is the form
                // this double-click just opened.
                Qc_ProductCheckBill bill = desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last();
                Assert.Equal("P261120", bill.FindControl("ProductNumber").Text);
                Assert.Equal(new object[] { "3.1", "58", "合格" }, Column((GridInput)bill.FindControl("Grid"), "CheckResult"));
                // Check is disabled on a bill that is not yet verified, so VerifierButton has to
                // come first.
                Assert.False(Ui.Field<ToolBarButton>(bill, "CheckButton").Enabled);

                Ui.Toolbar(bill, "VerifierButton");
                // The verifier is filled from the logged-in session, so it is the name of user
                // 001.
                Assert.Equal("张三", bill.FindControl("VerifierName").Text);
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("张三", bill.FindControl("CheckerName").Text);
                Ui.Toolbar(bill, "UpdateButton");
                // Single() also proves that verifying and checking raised no message; the update
                // refusal is the only one.
                Assert.Equal("当前单据已审核,不能修改！", messages.Texts.Single());
                bill.Close();
                // Requeries so the list reads back the checker stored by the closed bill.
                Ui.Call(list, "QueryButtonOperation", false);
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);

                Ui.Call(list, "gridQuery1_DoubleClick", null, EventArgs.Empty);
                bill = desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last();
                // Verifier holds the user code, while VerifierName and CheckerName hold the name.
                Assert.Equal("001", bill.FindControl("Verifier").Text);
                Assert.Equal("张三", bill.FindControl("CheckerName").Text);
                Ui.Toolbar(bill, "AbandonCheckButton");
                // After the check is abandoned, the bill can be unverified again.
                Assert.True(Ui.Field<ToolBarButton>(bill, "UnVerifierButton").Enabled);
                bill.Close();

                // 弃审 undid the check only: the verifier and the check items are kept
                Ui.Call(list, "gridQuery1_DoubleClick", null, EventArgs.Empty);
                bill = desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last();
                Assert.Equal("张三", bill.FindControl("VerifierName").Text);
                Assert.Equal(new object[] { "3.1", "58", "合格" }, Column((GridInput)bill.FindControl("Grid"), "CheckResult"));
            }
        }

        /// <summary>
        /// DisposeOperation and RepeatOperation open a new bill in state 0 when the current
        /// inspection has none yet, and the saved bill in state 2 once one exists. After a
        /// re-inspection is saved, disposal follows the re-inspection rather than the original.
        /// </summary>
        [Fact]
        public void ReInspectionAndDisposalOpenNewFromTheInspectionOrItsReInspectionThenTheSavedOnes()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_ProductCheckList list = November(desktop);
                Assert.Equal("15312026110001", list.gridQuery1[1, "ProductCheckCode"]);

                // The inspection's seeded disposal opens to browse; 复检 makes a re-inspection of it, then opens that.
                Ui.Call(list, "DisposeOperation");
                // The seeded disposal opens in state 2, the same state a bill reaches after saving
                // further down.
                Assert.Equal(2, desktop.MdiChildren.OfType<Qc_ProductRejectDisposalBill>().Last().OperationState);
                Ui.Call(list, "RepeatOperation");
                Qc_ProductCheckBill repeat = desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last();
                Assert.Equal(0, repeat.OperationState);
                // The new re-inspection refers back to the inspection it repeats through that
                // inspection's code.
                Assert.Equal("15312026110001", repeat.FindControl("RelaCheckMainCode").Text);
                Ui.Toolbar(repeat, "SaveButton");
                Assert.Equal(2, repeat.OperationState);
                // Keeps the re-inspection's generated code, so the bills opened next can be
                // matched against it.
                string code = repeat.FindControl("ProductCheckCode").Text;
                Ui.Call(list, "RepeatOperation");
                Assert.Equal(code, desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last().FindControl("ProductCheckCode").Text);
                // the saved re-inspection shows the slip's production date as the seeded slip does
                Assert.Equal("2026-11-20", desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last().FindControl("ProduceDate").Text);
                // A second RepeatOperation opens another form on the saved re-inspection instead
                // of reusing the one still open.
                Assert.NotSame(repeat, desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last());

                // 评审 now disposes of the re-inspection: a new disposal, then the saved one.
                Ui.Call(list, "DisposeOperation");
                // The disposal is new (state 0) and bound to the re-inspection's code, since the
                // re-inspection has no disposal yet.
                Qc_ProductRejectDisposalBill disposal = desktop.MdiChildren.OfType<Qc_ProductRejectDisposalBill>().Last();
                Assert.Equal(0, disposal.OperationState);
                Assert.Equal(code, disposal.FindControl("ProductCheckCode").Text);
                Ui.Toolbar(disposal, "SaveButton");
                Ui.Call(list, "DisposeOperation");
                Assert.NotSame(disposal, desktop.MdiChildren.OfType<Qc_ProductRejectDisposalBill>().Last());
                Assert.Equal(code, desktop.MdiChildren.OfType<Qc_ProductRejectDisposalBill>().Last().FindControl("ProductCheckCode").Text);
                Assert.Equal(2, desktop.MdiChildren.OfType<Qc_ProductRejectDisposalBill>().Last().OperationState);
                // The whole sequence raises no message box at all.
                Assert.Empty(messages.Texts);
            }
        }

        /// <summary>
        /// Saving is left out: the bill then shows the grades the server works out from the results (BillGrade), which
        /// the stand-in does not give.
        /// </summary>
        [Fact]
        public void NewInspectionQuotesRequestLinesLoadsTheProductsCheckItemsAndTakesOnlyNumbersForNumericItems()
        {
            // Builds a new inspection without saving first, quotes a request line into it, then
            // pulls in recorded results. It checks that a numeric check item drops text while a
            // text item keeps it, and that the bill saves once the number is valid again.
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_ProductCheckList list = Open<Qc_ProductCheckList>(desktop);
                // The new bill gets its code as soon as it opens, before anything is saved.
                Ui.Call(list, "AddRowOperation");
                Qc_ProductCheckBill bill = desktop.MdiChildren.OfType<Qc_ProductCheckBill>().Last();
                GridInput grid = (GridInput)bill.FindControl("Grid");
                Assert.Equal("15312026120001", bill.FindControl("ProductCheckCode").Text);
                // a save refused for the empty material leaves no verdict on the material the quote fills
                Ui.Toolbar(bill, "SaveButton");

                // Quoting fills the header with the request code and quantity, two consign rows,
                // and the product's three check items with their targets.
                Pick<Qc_ProductCheckReferApplyIODsc>(bill, "QuoteButton");
                Assert.Equal("SQ202612001", bill.FindControl("ApplyIOCode").Text);
                Assert.Equal("200", bill.FindControl("Quantity").Text);
                Assert.Equal(2, bill.BillConsignDataTable.Rows.Count);
                Assert.Equal(new object[] { "3.5±0.3mm", "≥65μm", "无漏镀" }, Column(grid, "CheckTarget"));

                // OperateButton brings in the results recorded against the items, along with the
                // name of who checked them.
                Pick<Qc_ProductCheckReferOperateDsc>(bill, "OperateButton");
                Assert.Equal(new object[] { "3.6", "72", "合格" }, Column(grid, "CheckResult"));
                Assert.Equal("王五", grid[grid.Rows.Fixed, "CheckPersonName"]);

                // last is the third data row: the check item whose result is kept as typed text.
                int last = grid.Rows.Fixed + 2;
                grid[grid.Rows.Fixed, "CheckResult"] = "三点六";
                // OnAfterEdit is invoked directly after each cell is set, so the grid applies its
                // per-item rule; the numeric first item drops "三点六", while the text item keeps its
                // value.
                Ui.Call(grid, "OnAfterEdit", new RowColEventArgs(grid.Rows.Fixed, grid.Cols["CheckResult"].Index));
                grid[last, "CheckResult"] = "轻微划伤";
                Ui.Call(grid, "OnAfterEdit", new RowColEventArgs(last, grid.Cols["CheckResult"].Index));
                Assert.Null(grid[grid.Rows.Fixed, "CheckResult"]);
                Assert.Equal("轻微划伤", grid[last, "CheckResult"]);
                // The only message is the refusal of the earlier save with an empty material;
                // clearing the number raised none.
                Assert.Equal(new[] { "物料编码不允许为空！" }, messages.Texts.ToArray());

                // Puts back a valid number so the save can succeed.
                grid[grid.Rows.Fixed, "CheckResult"] = "3.6";
                Ui.Toolbar(bill, "SaveButton");
                // State 2 after saving, the same as the saved re-inspection in the previous test.
                Assert.Equal(2, bill.OperationState);
                Assert.Equal("轻微划伤", grid[last, "CheckResult"]);
                // only the record's own key is numbered: the relation to an original inspection stays empty
                Assert.Equal("", Gl.Query("Qc_ProductCheck_QueryOne", "BillMainDataTable", "ProductCheckMainID", bill.FindControl("ProductCheckMainID").Text).Rows[0]["RelaCheckMainID"].ToString());
            }
        }

        [Fact]
        public void RejectDisposalIsFoundBrowsedChangedCheckedAndThenLocked()
        {
            // Finds the seeded disposal, changes its handling type and saves it, checks it, and
            // then sees that update and delete are refused, in that order. Reopened from the
            // requeried list, the bill shows the new type, the checker code and all three lines.
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_ProductRejectDisposalList list = Open<Qc_ProductRejectDisposalList>(desktop);
                Ui.When<Qc_ProductRejectDisposalQc>(qc =>
                {
                    // A fragment of the product number is enough here; it finds exactly one
                    // disposal, for P261120.
                    qc.FindControl("ProductNumber").Text = "P2611";
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                });
                Ui.Call(list, "QueryButtonOperation", true);
                Assert.Equal(1, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                list.gridQuery1.Row = 1;
                Ui.Call(list, "gridQuery1_DoubleClick", null, EventArgs.Empty);
                Qc_ProductRejectDisposalBill bill = desktop.MdiChildren.OfType<Qc_ProductRejectDisposalBill>().Last();
                // The seeded handling type is "2"; the save below stores "3", which is read back
                // at 226.
                Assert.Equal("2", ((GroupRadioButton)bill.FindControl("DealWithType")).value);
                Assert.Equal(3, ((GridInput)bill.FindControl("Grid")).AvailabilityDataRows);

                // Update comes before the change and Save after it; the value is set directly on
                // the radio group.
                Ui.Toolbar(bill, "UpdateButton");
                ((GroupRadioButton)bill.FindControl("DealWithType")).value = "3";
                Ui.Toolbar(bill, "SaveButton");
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("张三", bill.FindControl("CheckerName").Text);
                Ui.Toolbar(bill, "UpdateButton");
                Ui.Toolbar(bill, "DelButton");
                // Both refusals are recorded, update first, then delete; nothing else was shown
                // along the way.
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！" }, messages.Texts.ToArray());
                bill.Close();
                Ui.Call(list, "QueryButtonOperation", false);
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);
                // The list shows the checker column once the disposal is checked.
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);

                Ui.Call(list, "gridQuery1_DoubleClick", null, EventArgs.Empty);
                bill = desktop.MdiChildren.OfType<Qc_ProductRejectDisposalBill>().Last();
                Assert.Equal("3", ((GroupRadioButton)bill.FindControl("DealWithType")).value);
                Assert.Equal("001", bill.FindControl("Checker").Text);
                // All three lines survive the edit and the check.
                Assert.Equal(3, ((GridInput)bill.FindControl("Grid")).AvailabilityDataRows);
            }
        }
    }
}
