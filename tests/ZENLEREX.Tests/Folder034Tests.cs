/*
 * Drives the sales delivery-note forms the way a user would, through toolbar buttons, dialogs,
 * inputs and grid cells, and checks what the forms show, store and report. Each test starts its
 * own TestServer with fresh data and a Messages collector, logs in through Ui.Login, and opens
 * list forms as MDI children of a desktop form. Bills opened from a list are then read back
 * through the desktop's ActiveMdiChild. A modal dialog is answered by a Ui.When action registered
 * before the click that shows it, because a modal dialog holds that click until it closes. Message
 * box texts are kept in the order they appeared and compared as a whole at the end of a test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Gy;
using ZENLEREX.Client.Xs;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// A user's actions on the forms: toolbar buttons, typing into inputs and grid cells.
    /// </summary>
    internal static class XsAct
    {
        /// <summary>
        /// Setting MdiParent makes the form an MDI child of the given desktop. The tests rely on
        /// bills opened from such a list becoming the desktop's ActiveMdiChild.
        /// </summary>
        public static T Open<T>(Form desktop) where T : Form, new()
        {
            T f = new T();
            f.MdiParent = desktop;
            f.Show();
            return f;
        }

        /// <summary>
        /// Reads the button through the form's field of that name, searching private fields on base
        /// types too, so it works for buttons the form doesn't expose.
        /// </summary>
        public static bool Enabled(Form form, string button)
        {
            return Ui.Field<ToolBarButton>(form, button).Enabled;
        }

        /// <summary>
        /// Invokes the dialog's OkButton_Click handler by reflection, with a null sender, instead
        /// of clicking a control.
        /// </summary>
        public static void Ok(Form dialog)
        {
            Ui.Call(dialog, "OkButton_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Setting Text in code raises no Leave event, so the leave handler is called directly
        /// afterwards. Whatever the input does on leaving then runs, such as filling the customer
        /// name that the tests read after typing a customer code.
        /// </summary>
        public static void Type(FrmBase form, string name, string text)
        {
            MyInputText it = (MyInputText)form.FindControl(name);
            it.myTextBox1.baseTextBox1.Text = text;
            Ui.Call(it, "baseTextBox1_Leave", null, EventArgs.Empty);
        }

        /// <summary>
        /// The bill's line grid is the control found under the name "Grid". The cast throws if that
        /// control has another type.
        /// </summary>
        public static GridInput Grid(FrmBase form)
        {
            return (GridInput)form.FindControl("Grid");
        }

        /// <summary>
        /// The value goes in through the grid's editor between StartEditing and FinishEditing
        /// rather than straight into the cell, so the grid handles it as a finished edit. The
        /// column is looked up by name.
        /// </summary>
        public static void Cell(GridInput grid, int row, string column, string text)
        {
            grid.StartEditing(row, grid.Cols[column].Index);
            grid.Editor.Text = text;
            grid.FinishEditing();
        }

        /// <summary>
        /// In a pick dialog: query, tick every line, confirm.
        /// </summary>
        public static void PickAll(FrmBillDataSourceConsult pick)
        {
            // The query fills the dialog's rows, AllSelectButton ticks them, and Ok confirms. The
            // steps must come in this order.
            Ui.Call(pick, "QueryButton_Click", null, EventArgs.Empty);
            pick.AllSelectButton.PerformClick();
            Ok(pick);
        }

        public static string Text(FrmBase form, string name)
        {
            return form.FindControl(name).Text;
        }
    }

    /// <summary>
    /// Every test is independent: it has its own server data, login and desktop, and closes the
    /// desktop at its end.
    /// </summary>
    public class Folder034Tests
    {
        /// <summary>
        /// A new delivery note opened from the list, its lines quoted from sales order XD202612001 of 华东商贸, saved.
        /// </summary>
        private static Xs_Consign NewQuotedNote(Form desktop, Xs_ConsignList list)
        {
            // The list's AddButton opens a new note, which becomes the desktop's active MDI child.
            Ui.Toolbar(list, "AddButton");
            Xs_Consign bill = (Xs_Consign)desktop.ActiveMdiChild;
            // The pick action is registered before ReferButton because the pick dialog is modal.
            // The timer finds the dialog while the click is still running, picks every row and
            // confirms.
            Ui.When<Xs_ConsignReferOrderDsc>(XsAct.PickAll);
            Ui.Toolbar(bill, "ReferButton");
            // After a successful save the tests read OperationState as 2.
            Ui.Toolbar(bill, "SaveButton");
            return bill;
        }

        /// <summary>
        /// The list queried without conditions, its row-th note opened for browsing.
        /// </summary>
        private static Xs_Consign Browse(Form desktop, Xs_ConsignList list, int row)
        {
            // The condition dialog is confirmed unchanged, so the query has no conditions. The
            // tests then use row 1 for the note in the starting data and row 2 for a note they
            // saved.
            Ui.When<Xs_ConsignQC>(XsAct.Ok);
            Ui.Toolbar(list, "QueryButton");
            // The selected grid row decides which note BrowseButton opens.
            list.gridQuery1.Row = row;
            Ui.Toolbar(list, "BrowseButton");
            return (Xs_Consign)desktop.ActiveMdiChild;
        }

        [Fact]
        public void QueryListsTheNotesOfTheCustomer()
        {
            // The server and the message collector are both disposed when the test ends; disposing
            // the server also disposes every form still open.
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                // The customer code is set on the condition dialog before its OK. For this code
                // the result holds no notes.
                Ui.When<Xs_ConsignQC>(qc => { qc.FindControl("CusCode").Text = "C002"; XsAct.Ok(qc); });
                Ui.Toolbar(list, "QueryButton");
                // Equal counts mean the grid has only its fixed header rows and no data rows.
                Assert.Equal(list.gridQuery1.Rows.Fixed, list.gridQuery1.Rows.Count);
                Ui.When<Xs_ConsignQC>(qc => { qc.FindControl("CusCode").Text = "C001"; XsAct.Ok(qc); });
                Ui.Toolbar(list, "QueryButton");
                // Under the other customer code, the note in the starting data is the first row.
                Assert.Equal("14502026100001", list.gridQuery1[1, "ConsignCode"]);
                Assert.Equal("华东商贸有限公司", list.gridQuery1[1, "CusName"]);
                desktop.Close();
            }
        }

        [Fact]
        public void NoteWithLinesQuotedFromAnOrderIsSavedAndListed()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                Xs_Consign bill = NewQuotedNote(desktop, list);
                GridInput grid = XsAct.Grid(bill);
                // State 2 is the state a successful save leaves behind, as in the other tests.
                Assert.Equal(2, bill.OperationState);
                Assert.Equal("14502026120001", XsAct.Text(bill, "ConsignCode"));
                Assert.Equal("XD202612001", XsAct.Text(bill, "OrderCode"));
                Assert.Equal("华东商贸有限公司", XsAct.Text(bill, "CusName"));
                Assert.Equal(47460m, Convert.ToDecimal(grid[1, "WholeMoney"]));
                Assert.Equal(42000m, Convert.ToDecimal(grid[1, "BillMoney"]));
                Assert.Equal(19210m, Convert.ToDecimal(grid[2, "CapWholeMoney"]));
                // No message box appeared while quoting and saving.
                Assert.Empty(messages.Texts);
                // After a saved note, AddButton clears the bill to a single empty line: the fixed
                // rows plus one, with a null material cell.
                Ui.Toolbar(bill, "AddButton");
                Assert.Equal(grid.Rows.Fixed + 1, grid.Rows.Count);
                Assert.Null(grid[1, "MaterialCode"]);
                // The note is closed before browsing because Browse reads ActiveMdiChild. The
                // saved note is then listed second.
                bill.Close();
                Assert.Equal("14502026120001", Browse(desktop, list, 2).FindControl("ConsignCode").Text);
                desktop.Close();
            }
        }

        [Fact]
        public void NoteQuotedFromAForeignCurrencyQuotationTakesItsRate()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                Ui.Toolbar(list, "AddButton");
                Xs_Consign bill = (Xs_Consign)desktop.ActiveMdiChild;
                Ui.When<Xs_ConsignReferQuotationDsc>(XsAct.PickAll);
                // The quotation is quoted by calling the ReferQuotation_Click handler directly.
                // The pick action is registered just before, because the pick dialog is modal.
                Ui.Call(bill, "ReferQuotation_Click", null, EventArgs.Empty);
                Assert.Equal("XB202612003", XsAct.Text(bill, "QuotationCode"));
                Assert.Equal("美元", XsAct.Text(bill, "ForeignCurrName"));
                // The two line totals stand in the ratio 678 × 7.1 = 4813.8.
                Assert.Equal(678m, Convert.ToDecimal(XsAct.Grid(bill)[1, "WholeMoney"]));
                Assert.Equal(4813.8m, Convert.ToDecimal(XsAct.Grid(bill)[1, "CapWholeMoney"]));
                // Once lines are quoted, the customer code input is read-only.
                Assert.True(((MyInputText)bill.FindControl("CusCode")).ReadOnly);
                desktop.Close();
            }
        }

        [Fact]
        public void PriceAdjustmentAndSplitAskTheServerForTheCurrentLine()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                // A quoted note is saved and closed so that Browse can open it afresh as row 2.
                NewQuotedNote(desktop, list).Close();
                Xs_Consign bill = Browse(desktop, list, 2);
                // The current grid row is the line that both adjustments act on.
                XsAct.Grid(bill).Row = 1;
                // OK is pressed once with the price empty, which brings the first expected message
                // and keeps the dialog open. Then a price is typed and OK pressed again. Ui.When
                // closes the dialog afterwards if it is still visible.
                Ui.When<Xs_ConAdjustPrice>(d => { XsAct.Ok(d); d.FindControl("TaxUnitPrice").Text = "4700"; XsAct.Ok(d); });
                Ui.Toolbar(bill, "AdjustPriceButton");
                // A split of 10 is refused because it is not smaller than the line's quantity; the
                // split of 4 that follows succeeds.
                Ui.When<Xs_ConAdjustQuan>(d => { d.FindControl("Quantity").Text = "10"; XsAct.Ok(d); });
                Ui.Toolbar(bill, "AdjustQuanButton");
                Ui.When<Xs_ConAdjustQuan>(d => { d.FindControl("Quantity").Text = "4"; XsAct.Ok(d); });
                Ui.Toolbar(bill, "AdjustQuanButton");
                // The texts come in click order: empty price refused, price adjusted, split of 10
                // refused, split of 4 done.
                Assert.Equal(new[] { "单价不能为空！", "调价成功！", "拆分数量不能大于等于原记录数量！", "拆分成功！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }

        /// <summary>
        /// The stored note's header and lines: CheckerName1, CheckLevel, Checker, CheckerName.
        /// </summary>
        private static string[] CheckStored(string id)
        {
            // Collects one string per stored row for the note with that id, header table first,
            // then the line table.
            List<string> rows = new List<string>();
            foreach (string table in new[] { "BillMainDataTable", "BillSubDataTable" })
            {
                // Each string joins the four values with single spaces and writes "?" for a column
                // the table lacks. An empty value leaves only its separator, so a row with just
                // CheckerName1 set reads as that name followed by three spaces.
                foreach (DataRow r in Gl.Query("Xs_Consign_QueryOne", table, "ConsignMainID", id).Rows)
                    rows.Add(string.Join(" ", new[] { "CheckerName1", "CheckLevel", "Checker", "CheckerName" }.Select(c => r.Table.Columns.Contains(c) ? r[c].ToString() : "?")));
            }
            return rows.ToArray();
        }

        [Fact]
        public void ConfirmedNoteIsCheckedLevelByLevelThroughMultiCheck()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                Xs_Consign bill = NewQuotedNote(desktop, list);
                // Checking stays closed until CheckButton1 confirms the note, which fills Checker1
                // with the user code.
                Assert.False(XsAct.Enabled(bill, "CheckButton"));
                Ui.Toolbar(bill, "CheckButton1");
                Assert.Equal("001", XsAct.Text(bill, "Checker1"));
                Assert.True(XsAct.Enabled(bill, "CheckButton"));
                // Each CheckButton press opens the modal multi-level check dialog, whose own
                // CheckButton is pressed by the action registered just before.
                Ui.When<Gy_MultiCheck>(d => Ui.Toolbar(d, "CheckButton"));
                Ui.Toolbar(bill, "CheckButton");
                // After the first level the checker name is still empty, yet the note can no
                // longer be updated.
                Assert.Equal("", XsAct.Text(bill, "CheckerName"));
                Assert.False(XsAct.Enabled(bill, "UpdateButton"));
                Ui.When<Gy_MultiCheck>(d => Ui.Toolbar(d, "CheckButton"));
                Ui.Toolbar(bill, "CheckButton");
                // Only the second level fills the checker name and disables CheckButton.
                Assert.Equal("张三", XsAct.Text(bill, "CheckerName"));
                Assert.False(XsAct.Enabled(bill, "CheckButton"));
                // header and both lines keep the confirmer's name under CheckerName1 and the last level on the first try
                string id = XsAct.Text(bill, "ConsignMainID");
                // Three rows: the header and the two quoted lines.
                Assert.Equal(new[] { "张三 2 001 张三", "张三 2 001 张三", "张三 2 001 张三" }, CheckStored(id));
                bill.Close();
                // Reopened from the list, the note still shows its confirmation and offers
                // abandoning the check.
                bill = Browse(desktop, list, 2);
                Assert.Equal("001", XsAct.Text(bill, "Checker1"));
                Assert.True(XsAct.Enabled(bill, "AbandonCheckButton"));
                Ui.Toolbar(bill, "AbandonCheckButton");
                Assert.Equal("", XsAct.Text(bill, "CheckerName"));
                Assert.True(XsAct.Enabled(bill, "UpdateButton"));
                // 弃审 undoes both levels of 审核 but not the confirmation
                Assert.Equal("001", XsAct.Text(bill, "Checker1"));
                // Only CheckerName1 is left; the other three values are empty, so each row reads
                // as the name plus three spaces.
                Assert.Equal(new[] { "张三   ", "张三   ", "张三   " }, CheckStored(id));
                desktop.Close();
            }
        }

        [Fact]
        public void MultiCheckRefusesAUserWithoutTheLevelsRight()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                // A check object is built with an id and codes taken as they stand. The three
                // statuses are read before any right is removed.
                Gy_MultiCheck check = new Gy_MultiCheck(5001, "1450", "Xs_Consign_Check");
                // CheckStatusDeal sets the three status fields asserted next.
                check.CheckStatusDeal();
                Assert.Equal(0, check.CheckStatus);
                Assert.Equal(2, check.AbandonCheckStatus);
                Assert.Equal(0, check.EditDeleteStatus);
                // Select returns an array, so rows can be removed from the rights table while
                // looping over it. The removal follows Login and acts on the rights the session
                // holds.
                foreach (DataRow dr in StaticVariable.dtUserRight.Select("RightCode = 'Xs_ConsignInput_Check'")) StaticVariable.dtUserRight.Rows.Remove(dr);
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                Xs_Consign bill = NewQuotedNote(desktop, list);
                // A second check object is built for the note just saved, after the right was
                // removed.
                check = new Gy_MultiCheck(int.Parse(XsAct.Text(bill, "ConsignMainID")), "1450", "Xs_Consign_Check");
                // Asked for level 3 without the right, GetCheckRight returns false and
                // EditDeleteStatus becomes 1. The expected text is the only message box of the
                // test.
                Assert.False(check.GetCheckRight(3));
                Assert.Equal(1, check.EditDeleteStatus);
                Assert.Equal(new[] { "没有您可以进行此操作的审核级次！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void ExecutionListShowsTheNotesExecutionRecords()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                Ui.When<Xs_ConsignQC>(XsAct.Ok);
                Ui.Toolbar(list, "QueryButton");
                // The first row is the note in the starting data.
                list.gridQuery1.Row = 1;
                Ui.Toolbar(list, "ExecSButton");
                Xs_ConsignExeSList exe = null;
                // The execution list is looked for among all open forms rather than taken as
                // ActiveMdiChild. If several match, the last one wins.
                foreach (Form f in Application.OpenForms) if (f is Xs_ConsignExeSList) exe = (Xs_ConsignExeSList)f;
                Assert.Equal("销售发货单列表_执行情况", exe.Text);
                Assert.Equal("14502026100001", exe.FindControl("ConsignCode").Text);
                Assert.Equal("人民币", exe.FindControl("ForeignCurrName").Text);
                // The first execution record shows an out quantity of 5.
                Assert.Equal(5m, Convert.ToDecimal(exe.gridQuery1[1, "OutQuantity"]));
                exe.Close();
                desktop.Close();
            }
        }

        [Fact]
        public void FreightAndMergeNeedTickedLines()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                NewQuotedNote(desktop, list).Close();
                Xs_Consign bill = Browse(desktop, list, 2);
                GridInput grid = XsAct.Grid(bill);
                Ui.When<Xs_ConsignFreightQC>(d => { d.FindControl("FreightPrice").Text = "35"; XsAct.Ok(d); });
                Ui.Toolbar(bill, "FreightButton");
                // Merge is pressed twice. The second press comes after row 2's Select cell has
                // been put into editing.
                Ui.Toolbar(bill, "UniteQuanButton");
                grid.StartEditing(2, grid.Cols["Select"].Index);
                Ui.Toolbar(bill, "UniteQuanButton");
                bill.Close();
                // On the note in the starting data, freight calculation is refused for want of a
                // selected record.
                bill = Browse(desktop, list, 1);
                Ui.When<Xs_ConsignFreightQC>(d => { d.FindControl("FreightPrice").Text = "35"; XsAct.Ok(d); });
                Ui.Toolbar(bill, "FreightButton");
                // The order is: freight done on the quoted note, first merge done, second merge
                // refused for fewer than two records, freight refused on the other note.
                Assert.Equal(new[] { "运费计算完成！", "合并成功！", "请选择两条以上要合并的记录！", "请选择要运费计算的记录！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void OnlyAnUncheckedNoteIsDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                // Every message box, the delete question included, is answered Yes.
                messages.Answer = DialogResult.Yes;
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                NewQuotedNote(desktop, list).Close();
                Xs_Consign bill = Browse(desktop, list, 1);
                // On the checked note from the starting data, DelButtonOperation is called
                // directly and refused with the first message.
                Ui.Call(bill, "DelButtonOperation");
                bill.Close();
                bill = Browse(desktop, list, 2);
                // Through the toolbar, the unchecked saved note first asks for confirmation, and
                // the Yes answer deletes it.
                Ui.Toolbar(bill, "DelButton");
                Assert.Equal(new[] { "当前单据已审核,不能删除！", "是否删除当前单据？" }, messages.Texts.ToArray());
                bill.Close();
                Ui.When<Xs_ConsignQC>(XsAct.Ok);
                Ui.Toolbar(list, "QueryButton");
                // One data row is left, the note from the starting data.
                Assert.Equal(list.gridQuery1.Rows.Fixed + 1, list.gridQuery1.Rows.Count);
                desktop.Close();
            }
        }

        [Fact]
        public void OpeningNoteIsSavedCheckedAndListedApart()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_StartConsignList list = XsAct.Open<Xs_StartConsignList>(desktop);
                Ui.Toolbar(list, "AddButton");
                Xs_StartConsign bill = (Xs_StartConsign)desktop.ActiveMdiChild;
                GridInput grid = XsAct.Grid(bill);
                // The customer is typed before the lines, and its name is filled when the input is
                // left.
                XsAct.Type(bill, "CusCode", "C002");
                XsAct.Cell(grid, 1, "MaterialCode", "M002");
                XsAct.Cell(grid, 1, "Quantity", "30");
                XsAct.Cell(grid, 1, "TaxRate", "0.13");
                // 30 × 90.4 = 2712 with tax; 2712 / 1.13 = 2400, the BillMoney asserted below.
                XsAct.Cell(grid, 1, "TaxUnitPrice", "90.4");
                Ui.Toolbar(bill, "SaveButton");
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("北方实业公司", XsAct.Text(bill, "CusName"));
                Assert.Equal(2400m, Convert.ToDecimal(grid[1, "BillMoney"]));
                Assert.Equal("张三", XsAct.Text(bill, "CheckerName"));
                // The opening-note list has its own condition dialog. Its single row shows the
                // checker, and its CheckerName column is visible.
                Ui.When<Xs_StartConsignQC>(XsAct.Ok);
                Ui.Toolbar(list, "QueryButton");
                Assert.Equal(list.gridQuery1.Rows.Fixed + 1, list.gridQuery1.Rows.Count);
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);
                // The ordinary note list, queried without conditions, still holds only the note
                // from the starting data, so the opening note is listed apart.
                Xs_ConsignList notes = XsAct.Open<Xs_ConsignList>(desktop);
                Ui.When<Xs_ConsignQC>(XsAct.Ok);
                Ui.Toolbar(notes, "QueryButton");
                Assert.Equal("14502026100001", notes.gridQuery1[1, "ConsignCode"]);
                Assert.Equal(notes.gridQuery1.Rows.Fixed + 1, notes.gridQuery1.Rows.Count);
                Assert.Empty(messages.Texts);
                desktop.Close();
            }
        }

        [Fact]
        public void ReceiptOfAShippedNoteStampsTheReceiverAndAmounts()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_StartConsignList starts = XsAct.Open<Xs_StartConsignList>(desktop);
                Ui.Toolbar(starts, "AddButton");
                Xs_StartConsign start = (Xs_StartConsign)desktop.ActiveMdiChild;
                // An opening note of one unit is saved and checked so that it appears in the
                // receipt list.
                XsAct.Type(start, "CusCode", "C001");
                XsAct.Cell(XsAct.Grid(start), 1, "MaterialCode", "M001");
                XsAct.Cell(XsAct.Grid(start), 1, "Quantity", "1");
                Ui.Toolbar(start, "SaveButton");
                Ui.Toolbar(start, "CheckButton");
                Xs_ConsignDispList list = XsAct.Open<Xs_ConsignDispList>(desktop);
                Ui.When<Xs_ConsignDispQc>(XsAct.Ok);
                Ui.Toolbar(list, "QueryButton");
                Assert.Equal(list.gridQuery1.Rows.Fixed + 1, list.gridQuery1.Rows.Count);
                // It carries the same code as the note from the starting data in the ordinary
                // list.
                Assert.Equal("14502026100001", list.gridQuery1[1, "ConsignCode"]);
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);
                string title = null, receiver = null;
                decimal money = 0;
                // Values seen inside the receipt form are copied to locals and checked after
                // BrowseButton returns. This relies on the action running while that click is
                // still in progress.
                Ui.When<Xs_ConsignDispBill>(d =>
                {
                    Ui.Toolbar(d, "UpdateButton");
                    title = d.Text;
                    receiver = XsAct.Text(d, "ReceiverName");
                    // A received quantity of 4 gives 18984, which is 4 × 4746.
                    XsAct.Cell(XsAct.Grid(d), 1, "RecQuantity", "4");
                    money = Convert.ToDecimal(XsAct.Grid(d)[1, "RecWholeMoney"]);
                    Ui.Toolbar(d, "SaveButton");
                    d.Close();
                });
                list.gridQuery1.Row = 1;
                Ui.Toolbar(list, "BrowseButton");
                Assert.Equal("销售发货单---回执", title);
                Assert.Equal("张三", receiver);
                Assert.Equal(18984m, money);
                desktop.Close();
            }
        }

        [Fact]
        public void CreditControlRefusesOrAsksAsTheSettingSays()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                Ui.Toolbar(list, "AddButton");
                Xs_Consign bill = (Xs_Consign)desktop.ActiveMdiChild;
                Ui.When<Xs_ConsignReferQuotationDsc>(XsAct.PickAll);
                Ui.Call(bill, "ReferQuotation_Click", null, EventArgs.Empty);
                Ui.Toolbar(bill, "SaveButton");
                // With the setting as the data starts, confirmation is refused outright and
                // Checker1 stays empty.
                Ui.Toolbar(bill, "CheckButton1");
                Assert.Equal("", XsAct.Text(bill, "Checker1"));
                // Changing the in-memory Xs_CreditControl setting to "1" turns the refusal into a
                // question.
                StaticVariable.dtAccInformation.Select("Name = 'Xs_CreditControl'")[0]["Value"] = "1";
                // A No answer keeps the note unconfirmed; the Yes answer after it confirms the
                // note.
                messages.Answer = DialogResult.No;
                Ui.Toolbar(bill, "CheckButton1");
                Assert.Equal("", XsAct.Text(bill, "Checker1"));
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(bill, "CheckButton1");
                Assert.Equal("001", XsAct.Text(bill, "Checker1"));
                // One refusal followed by two questions, one for each press after the setting
                // changed.
                Assert.Equal(new[] { "客户北方实业公司的欠款已超过信用额度，禁止交易！", "客户北方实业公司的欠款已超过信用额度，是否继续！",
                    "客户北方实业公司的欠款已超过信用额度，是否继续！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void TypedLineTakesThePolicyPriceAndAPriceBelowTheFloorIsNotSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                // AddButton on a browsed note starts a new note in the same form, with a single
                // empty line.
                Xs_Consign bill = Browse(desktop, list, 1);
                Ui.Toolbar(bill, "AddButton");
                GridInput grid = XsAct.Grid(bill);
                Assert.Null(grid[1, "MaterialCode"]);
                XsAct.Cell(grid, 1, "MaterialCode", "M001");
                XsAct.Cell(grid, 1, "Quantity", "2");
                // The customer is typed after the line. The line then shows the policy price, the
                // floor price and the customer's own material code.
                XsAct.Type(bill, "CusCode", "C001");
                Assert.Equal(4800m, Convert.ToDecimal(grid[1, "TaxUnitPrice"]));
                Assert.Equal(4500m, Convert.ToDecimal(grid[1, "LimitePrice"]));
                Assert.Equal("HD-LB-10", grid[1, "CusMaterialCode"]);
                // A price below the floor is refused at save, and the state stays 0. At the floor
                // price of 4500 the save goes through and the state becomes 2.
                XsAct.Cell(grid, 1, "TaxUnitPrice", "4400");
                Ui.Toolbar(bill, "SaveButton");
                Assert.Equal(0, bill.OperationState);
                XsAct.Cell(grid, 1, "TaxUnitPrice", "4500");
                Ui.Toolbar(bill, "SaveButton");
                Assert.Equal(2, bill.OperationState);
                // The only message reports 4,400 against the floor of 4,500.
                Assert.Equal(new[] { "第(1)行产品的含税单价(4,400.0000)小于最低单价(4,500.0000)！" }, messages.Texts.ToArray());
                // a total typed on a line of no quantity is split again when the tax rate changes
                Ui.Toolbar(bill, "UpdateButton");
                XsAct.Cell(grid, 1, "Quantity", "0");
                XsAct.Cell(grid, 1, "WholeMoney", "113");
                // 113 / (1 + 0.13) = 100. With quantity 0, no unit price is filled.
                XsAct.Cell(grid, 1, "TaxRate", "0.13");
                Assert.Equal(100m, Convert.ToDecimal(grid[1, "BillMoney"]));
                Assert.Null(grid[1, "UnitPrice"]);
                desktop.Close();
            }
        }

        [Fact]
        public void ANewNoteCancelledFromAnEmptyListLeavesNothingToChange()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_ConsignList list = XsAct.Open<Xs_ConsignList>(desktop);
                // The list hasn't been queried, so it has no current note.
                Ui.Toolbar(list, "AddButton");
                Xs_Consign bill = (Xs_Consign)desktop.ActiveMdiChild;
                // QuitButton abandons the new note. UpdateButton then finds no bill: it shows one
                // message, the state is 2 and Save stays disabled.
                Ui.Toolbar(bill, "QuitButton");
                Ui.Toolbar(bill, "UpdateButton");
                Assert.Equal(2, bill.OperationState);
                Assert.False(XsAct.Enabled(bill, "SaveButton"));
                Assert.Equal(new[] { "当前无可操作的单据！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }
    }
}
