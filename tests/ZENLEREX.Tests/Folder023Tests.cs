/*
 * Drives the processing-trade approval forms end to end against a test server by calling their own
 * event handlers. FtSteps performs single user actions and reads stored rows back through the
 * forms' query operations. FtDialogs answers the modal dialogs that those actions open. A toolbar
 * click that opens a modal dialog does not return until the dialog closes, so each test queues its
 * dialog actions before the click, in the order the dialogs will appear. SavedApproval builds the
 * shared starting point, a saved approval opened from the list, which both tests extend and check
 * on screen and on the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// What a user does in the processing-trade forms: toolbar clicks, typing, grid cells, and the server's stored rows.
    /// </summary>
    internal static class FtSteps
    {
        /// <summary>
        /// Forms opened later are made MDI children of this container, which is how SavedApproval
        /// finds the new edit form through ActiveMdiChild.
        /// </summary>
        public static Form Desktop()
        {
            Form desktop = new Form();
            desktop.IsMdiContainer = true;
            desktop.Show();
            return desktop;
        }

        /// <summary>
        /// Calls the form's toolbar handler directly rather than going through ToolBar event
        /// dispatch. The toolBarBase field is passed as the sender, and the event args wrap the
        /// button field with the given name.
        /// </summary>
        public static void Click(Form form, string button)
        {
            // Forms that have no toolBarBase_ButtonClick are assumed to handle the toolbar in
            // BaseSettoolBar_ButtonClick.
            string handler = form.GetType().GetMethod("toolBarBase_ButtonClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) != null
                ? "toolBarBase_ButtonClick" : "BaseSettoolBar_ButtonClick";
            Ui.Call(form, handler, Ui.Field<ToolBar>(form, "toolBarBase"), new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(form, button)));
        }

        /// <summary>
        /// The cast throws InvalidCastException when the named control is not a MyInputText, so
        /// names must refer to MyInputText inputs.
        /// </summary>
        public static void Type(FrmBase form, string name, string text)
        {
            ((MyInputText)form.FindControl(name)).TextBoxText = text;
        }

        /// <summary>
        /// Editing through StartEditing, Editor and FinishEditing commits the value the way a user
        /// edit does. Amounts derived from the cell, such as WholeMoney, can therefore be read
        /// right after the call.
        /// </summary>
        public static void Cell(GridInput grid, int row, string column, string text)
        {
            grid.StartEditing(row, grid.Cols[column].Index);
            grid.Editor.Text = text;
            grid.FinishEditing();
        }

        /// <summary>
        /// The rows the server holds for a key, read through one of the forms' own query operations.
        /// </summary>
        public static DataTable Stored(string objectCode, string name, string value, string table)
        {
            // The condition table holds a single name and value pair. A false result from Execute
            // fails the test here, before reply is used.
            DataTable condition = FrmList.NewQueryConditionTable();
            condition.Rows.Add(new object[] { name, value });
            DataSet reply;
            Assert.True(FrmList.Execute(objectCode, new DataTable[] { condition }, out reply));
            return reply.Tables[table];
        }
    }

    /// <summary>
    /// Acts on each modal dialog of the given type when it shows, in the order queued (also on one opened by another's action).
    /// </summary>
    internal sealed class FtDialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks through the message loop, so it keeps firing while a modal
        /// dialog runs its own loop on the test thread.
        /// </summary>
        private readonly Timer timer = new Timer();
        /// <summary>
        /// Only the head of the queue is ever matched, so a dialog whose action was queued behind
        /// another type waits until every earlier action has run.
        /// </summary>
        private readonly Queue<KeyValuePair<Type, Action<Form>>> actions = new Queue<KeyValuePair<Type, Action<Form>>>();

        public FtDialogs()
        {
            // The timer polls the open forms every 30 ms.
            timer.Interval = 30;
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(Forms()))
                {
                    // The type must match exactly, so a subclass of the queued type is not
                    // handled. Hidden forms are skipped, and nothing happens once the queue is
                    // empty.
                    if (actions.Count == 0 || !f.Visible || f.GetType() != actions.Peek().Key) continue;
                    // Run after this tick, so that a dialog opened by the action is seen by the next ticks
                    Form form = f;
                    // The action is dequeued before it runs, so the next tick cannot hand the same
                    // dialog to it a second time while it is still pending.
                    Action<Form> action = actions.Dequeue().Value;
                    form.BeginInvoke((MethodInvoker)delegate { action(form); });
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Wraps the typed action in a cast to T. Because the queue is read on every tick, actions
        /// queued after construction are still picked up, and returning this lets calls be chained.
        /// </summary>
        public FtDialogs When<T>(Action<T> action) where T : Form
        {
            actions.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => action((T)f)));
            return this;
        }

        /// <summary>
        /// Application.OpenForms is a non-generic collection, so this exposes it as a sequence of
        /// Form.
        /// </summary>
        private static IEnumerable<Form> Forms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        /// <summary>
        /// Any actions still queued are dropped without failing the test. A dialog that never
        /// appeared therefore shows up only through the assertions that follow.
        /// </summary>
        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    public class Folder023Tests
    {
        /// <summary>
        /// The approval list after an empty query, and a new approval filled in and saved from it.
        /// </summary>
        private static Ft_ApproveEdit SavedApproval(FtDialogs dialogs, Form desktop, out Ft_ApproveList list)
        {
            // The list is made an MDI child so that its AddButton opens the edit form inside the
            // same desktop.
            list = new Ft_ApproveList();
            list.MdiParent = desktop;
            list.Show();
            // This is queued before QueryButton because that click blocks in the modal condition
            // dialog until OK is handled. Confirming it with no input runs an unfiltered query.
            dialogs.When<Ft_ApproveQc>(qc => Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty));
            FtSteps.Click(list, "QueryButton");
            FtSteps.Click(list, "AddButton");
            // The cast throws if AddButton activated some other child form.
            Ft_ApproveEdit edit = (Ft_ApproveEdit)desktop.ActiveMdiChild;
            FtSteps.Type(edit, "BookNumber", "C52300001");
            FtSteps.Type(edit, "ValidDate", "2027-06-30");
            FtSteps.Type(edit, "OutForeignCurrName", "USD");
            FtSteps.Type(edit, "OutAccRate", "6.8");
            FtSteps.Type(edit, "InForeignCurrName", "USD");
            FtSteps.Type(edit, "InAccRate", "6.8");
            FtSteps.Click(edit, "SaveButton");
            return edit;
        }

        [Fact]
        public void ApprovalIsAddedWithItsExportImportAndUnitConsumptionLines()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (FtDialogs dialogs = new FtDialogs())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Ft_ApproveList list;
                Ft_ApproveEdit edit = SavedApproval(dialogs, FtSteps.Desktop(), out list);
                // After a save, OperationState is 2. The second test sees the same value again
                // when it saves after BecomeButton.
                Assert.Equal(2, edit.OperationState);
                Assert.StartsWith("6210202612", edit.FindControl("ApproveCode").Text);
                // Row 1 is the first data row below the grid's header. Saving from the edit form
                // must therefore refresh the list it was opened from.
                Assert.Equal("C52300001", list.gridQuery1[1, "BookNumber"]);

                // These values are captured inside the dialog action because the grid is gone once
                // the dialog closes.
                object money = null, cap = null;
                List<object> waste = new List<object>();
                // The queue order follows the clicks below. Ft_Product is opened by the LossButton
                // inside Ft_Escape, so it is handled while Ft_Escape's action is still blocked in
                // that click.
                dialogs.When<Ft_Escape>(escape =>
                {
                    GridInput grid = Ui.Field<GridInput>(escape, "gridInputAddRow");
                    FtSteps.Cell(grid, 1, "CustomsMaterialCode", "P001");
                    FtSteps.Cell(grid, 1, "CustomsMaterialName", "E01");
                    FtSteps.Cell(grid, 1, "Quantity", "100");
                    FtSteps.Cell(grid, 1, "TaxUnitPrice", "12.5");
                    // WholeMoney is 100 × 12.5 = 1250. WholeMoneyCap is 1250 × 6.8 = 8500, using
                    // the export rate typed on the edit form.
                    money = grid[1, "WholeMoney"];
                    cap = grid[1, "WholeMoneyCap"];
                    // The second line is given no material name, yet it is still stored and still
                    // counts in the totals.
                    FtSteps.Cell(grid, 2, "CustomsMaterialCode", "P002");
                    FtSteps.Cell(grid, 2, "Quantity", "20");
                    FtSteps.Cell(grid, 2, "TaxUnitPrice", "30");
                    // Selecting the first line makes the unit consumption entered next belong to
                    // P001 / E01, which is what the waste list later shows.
                    grid.Row = 1;
                    FtSteps.Click(escape, "LossButton");
                    FtSteps.Click(escape, "ExitButton");
                }).When<Ft_Product>(product =>
                {
                    GridInput grid = Ui.Field<GridInput>(product, "gridInputAddRow");
                    FtSteps.Cell(grid, 1, "MaterialName", "S01");
                    FtSteps.Cell(grid, 1, "FormQuantity", "0.85");
                    FtSteps.Cell(grid, 1, "WasteQuantity", "0.05");
                    FtSteps.Click(product, "ExitButton");
                }).When<Ft_Material>(material =>
                {
                    GridInput grid = Ui.Field<GridInput>(material, "gridInputAddRow");
                    // This import line is 50 × 20 = 1000, the InWholeMoney asserted below.
                    FtSteps.Cell(grid, 1, "CustomsMaterialCode", "R001");
                    FtSteps.Cell(grid, 1, "Quantity", "50");
                    FtSteps.Cell(grid, 1, "TaxUnitPrice", "20");
                    FtSteps.Click(material, "ExitButton");
                }).When<Ft_WasteList>(wasteList =>
                {
                    waste.Add(wasteList.FindControl("lbBookNumber").Text);
                    // This is the count of data rows, excluding the grid's fixed header rows.
                    waste.Add(wasteList.gridQuery1.Rows.Count - wasteList.gridQuery1.Rows.Fixed);
                    waste.Add(wasteList.gridQuery1[1, "CustomsMaterialName"]);
                    waste.Add(wasteList.gridQuery1[1, "MaterialName"]);
                    FtSteps.Click(wasteList, "ExitButton");
                });
                // Each click returns only after its dialog, and any dialog nested inside it, has
                // been closed by the queued actions. The captured values are therefore complete
                // before they are asserted.
                FtSteps.Click(edit, "EscapeButton");
                FtSteps.Click(edit, "EntranceButton");
                FtSteps.Click(edit, "ConsumeButton");

                Assert.Equal(1250m, Convert.ToDecimal(money));
                Assert.Equal(8500m, Convert.ToDecimal(cap));
                // The export total is 1250 + 20 × 30 = 1850, and its capital amount is 1850 × 6.8
                // = 12580. The edit form updates both once the export dialog closes.
                Assert.Equal(1850m, decimal.Parse(edit.FindControl("OutWholeMoney").Text));
                Assert.Equal(12580m, decimal.Parse(edit.FindControl("OutWholeMoneyCap").Text));
                Assert.Equal(1000m, decimal.Parse(edit.FindControl("InWholeMoney").Text));
                Assert.Equal(new object[] { "C52300001", 1, "E01", "S01" }, waste.ToArray());
                string id = edit.FindControl("ApproveMainID").Text;
                // The lines and the new total are on the server without another SaveButton click,
                // so closing each dialog must have stored its lines.
                Assert.Equal(2, FtSteps.Stored("Ft_Escape_QueryAll", "ApproveMainID", id, "BaseSetDataTable").Rows.Count);
                Assert.Single(FtSteps.Stored("Ft_Material_QueryAll", "ApproveMainID", id, "BaseSetDataTable").Rows);
                Assert.Equal(1850m, Convert.ToDecimal(FtSteps.Stored("Ft_Approve_QueryOne", "ApproveMainID", id, "BillMainDataTable").Rows[0]["OutWholeMoney"]));
                // None of these steps may raise a message box.
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void CheckedApprovalRefusesEditAndDeleteIsChangedClosedAndOpened()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (FtDialogs dialogs = new FtDialogs())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Ft_ApproveList list;
                Ft_ApproveEdit edit = SavedApproval(dialogs, FtSteps.Desktop(), out list);
                // Checking fills CheckerName with the checking user's name.
                FtSteps.Click(edit, "CheckButton");
                Assert.Equal("张三", edit.FindControl("CheckerName").Text);
                FtSteps.Click(edit, "UpdateButton");
                FtSteps.Click(edit, "DelButton");
                // Update and delete are each refused with a message, in the order they were
                // clicked.
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！" }, messages.Texts.ToArray());
                // This starts as true so that the assertion also fails if the export dialog never
                // opens.
                bool exportEditable = true;
                dialogs.When<Ft_Escape>(escape =>
                {
                    exportEditable = Ui.Field<GridInput>(escape, "gridInputAddRow").AllowEditing;
                    FtSteps.Click(escape, "ExitButton");
                });
                FtSteps.Click(edit, "EscapeButton");
                Assert.False(exportEditable);

                // Change mode is OperationState 3. Only some header fields become editable:
                // ValidDate does and BookNumber stays read-only.
                FtSteps.Click(edit, "BecomeButton");
                Assert.Equal(3, edit.OperationState);
                Assert.False(((MyInputText)edit.FindControl("ValidDate")).ReadOnly);
                Assert.True(((MyInputText)edit.FindControl("BookNumber")).ReadOnly);
                FtSteps.Type(edit, "ValidDate", "2027-12-31");
                FtSteps.Click(edit, "SaveButton");
                Assert.Equal(2, edit.OperationState);
                string id = edit.FindControl("ApproveMainID").Text;
                // The changed date must be stored, not only shown on the form.
                DataTable stored = FtSteps.Stored("Ft_Approve_QueryOne", "ApproveMainID", id, "BillMainDataTable");
                Assert.Equal(new DateTime(2027, 12, 31), Convert.ToDateTime(stored.Rows[0]["ValidDate"]));

                // The close dialog needs both a reason code and a reason name before OK.
                dialogs.When<Ft_Close>(close =>
                {
                    FtSteps.Type(close, "CloseReasonCode", "01");
                    FtSteps.Type(close, "CloseReasonName", "合同完成");
                    Ui.Call(close, "OkButton_Click", null, EventArgs.Empty);
                });
                FtSteps.Click(edit, "CloseButton");
                Assert.Equal("张三", edit.FindControl("CloserName").Text);
                Assert.Equal("合同完成", edit.FindControl("CloseReasonName").Text);
                // A closed approval can be neither closed again nor unchecked.
                Assert.False(Ui.Field<ToolBarButton>(edit, "CloseButton").Enabled);
                Assert.False(Ui.Field<ToolBarButton>(edit, "AbandonCheckButton").Enabled);
                Assert.Equal("01", FtSteps.Stored("Ft_Approve_QueryOne", "ApproveMainID", id, "BillMainDataTable").Rows[0]["CloseReasonCode"]);
                // Opening clears the closer and enables closing again.
                FtSteps.Click(edit, "OpenButton");
                Assert.Equal(string.Empty, edit.FindControl("CloserName").Text);
                Assert.True(Ui.Field<ToolBarButton>(edit, "CloseButton").Enabled);
                // The two refusal messages above are the only ones; changing, closing and opening
                // add none.
                Assert.Equal(2, messages.Texts.Count);
            }
        }
    }
}
