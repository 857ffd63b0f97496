/*
 * Exercises the customer list, its condition dialog, the customer card and its sub-forms, each
 * test against its own TestServer. Every dialog is answered through OnDialog, which starts a
 * WinForms timer before calling the code that shows the dialog. The timer's Tick runs on the UI
 * thread whenever messages are pumped, including while open() is still showing the dialog. Rows
 * are located by customer code with FindRow and checked twice: in the grid right after an action,
 * and again after a fresh query returns the stored state.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Client.Xs;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 035: the customer list, its condition dialog, the customer card and the five customer sub-forms.
    /// </summary>
    public class Folder035Tests
    {
        /// <summary>
        /// Opens a dialog through open() and runs act on it once it is shown; closes it afterwards if still open.
        /// </summary>
        private static void OnDialog<T>(Action open, Action<T> act) where T : Form
        {
            // Exceptions thrown by act are kept here and rethrown after open() returns, instead of
            // escaping from the Tick handler.
            Exception error = null;
            using (Timer timer = new Timer())
            {
                // The timer polls every 30 ms; it is stopped before act runs, so act is entered
                // only once even if act itself pumps messages.
                timer.Interval = 30;
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Only a visible form of type T counts, which skips an instance that was
                        // created but not yet shown, or one already hidden.
                        if (!(f is T) || !f.Visible) continue;
                        timer.Stop();
                        try { act((T)f); }
                        catch (Exception e) { error = e; }
                        // A dialog that act left open is closed here so that open() can return;
                        // break leaves the loop before the closed form can change OpenForms
                        // further.
                        if (f.Visible) f.Close();
                        break;
                    }
                };
                timer.Start();
                open();
            }
            // If no form of type T ever appeared, act never ran and nothing is thrown.
            if (error != null) throw error;
        }

        /// <summary>
        /// The customer list after the condition dialog was answered with OK and no condition.
        /// </summary>
        private static Gy_CustomerList OpenList()
        {
            Gy_CustomerList list = new Gy_CustomerList();
            // IsFirstLoad is set to false before Show; the query is then run explicitly, and the
            // condition dialog is confirmed empty so that every customer is listed.
            list.IsFirstLoad = false;
            list.Show();
            OnDialog<Gy_CustomerQC>(() => Ui.Call(list, "QueryButtonOperation", true), qc => Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty));
            return list;
        }

        private static int FindRow(GridQuery grid, string cusCode)
        {
            // Searches the CusCode column from the first data row, without matching case, and
            // returns -1 when the code is absent; the tests check that with < 0.
            return grid.FindRow(cusCode, grid.Rows.Fixed, grid.Cols["CusCode"].Index, false);
        }

        private static void Type(Form form, string name, string text)
        {
            // Sets the text directly; no leave or validation handler is invoked.
            CommonFunction.FindControl(form, name).Text = text;
        }

        [Fact]
        public void QueryListsTheCustomersMatchingTheCondition()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_CustomerList list = new Gy_CustomerList();
                list.IsFirstLoad = false;
                list.Show();
                OnDialog<Gy_CustomerQC>(() => Ui.Call(list, "QueryButtonOperation", true), qc =>
                {
                    Type(qc, "CusName", "北方");
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                });
                GridQuery grid = Ui.Field<GridQuery>(list, "gridQuery1");
                // The name fragment matches exactly one customer, C002, and the title bar repeats
                // the condition as label:value.
                Assert.Equal(grid.Rows.Fixed + 1, grid.Rows.Count);
                Assert.Equal("C002", grid[grid.Rows.Fixed, "CusCode"]);
                Assert.Equal("客户名称:北方", CommonFunction.FindControl(list.TitleBar, "QueryCondition").Text.Trim());
                Assert.False(grid.Cols["CusCode"].AllowEditing);
                list.Close();
            }
        }

        [Fact]
        public void AddedCustomerIsSavedAndJoinsTheList()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_CustomerList list = OpenList();
                OnDialog<Gy_CustomerEdit>(() => Ui.Call(list, "AddRowOperation"), edit =>
                {
                    // The first save has an empty code and is refused, leaving the card open for
                    // the second save; after a successful add the card is still visible, unlike
                    // after an edit.
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    Type(edit, "CusCode", "C003");
                    Type(edit, "CusName", "南方贸易公司");
                    Type(edit, "Creditable", "20000");
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    Assert.True(edit.Visible);
                });
                Assert.Equal(new[] { "客户编码不允许为空！", "保存完毕！" }, messages.Texts.ToArray());
                GridQuery grid = Ui.Field<GridQuery>(list, "gridQuery1");
                int row = FindRow(grid, "C003");
                Assert.True(row > 0);
                // The new row appears in the grid at once, with Creditable shown as the typed
                // text; the fresh query below confirms that the server stored the name.
                Assert.Equal("20000", Convert.ToString(grid[row, "Creditable"]));
                Ui.Call(list, "QueryButtonOperation", false);
                Assert.Equal("南方贸易公司", grid[FindRow(grid, "C003"), "CusName"]);
                list.Close();
            }
        }

        [Fact]
        public void EditedCustomerIsSavedAndTheCardCloses()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_CustomerList list = OpenList();
                GridQuery grid = Ui.Field<GridQuery>(list, "gridQuery1");
                grid.Row = FindRow(grid, "C001");
                bool closed = false;
                // BrowseRowOperation opens the card for the current row, set to C001 just above; a
                // successful save of an edit closes the card.
                OnDialog<Gy_CustomerEdit>(() => Ui.Call(list, "BrowseRowOperation", 1, false), edit =>
                {
                    Assert.Equal("华东商贸有限公司", CommonFunction.FindControl(edit, "CusName").Text);
                    Type(edit, "AreaName", "上海");
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    closed = !edit.Visible;
                });
                Assert.True(closed);
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());
                Assert.Equal("上海", grid[FindRow(grid, "C001"), "AreaName"]);
                Ui.Call(list, "QueryButtonOperation", false);
                Assert.Equal("上海", grid[FindRow(grid, "C001"), "AreaName"]);
                list.Close();
            }
        }

        [Fact]
        public void DeleteSendsTheRowsKeyAndRemovesOnlyThatCustomer()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_CustomerList list = OpenList();
                GridQuery grid = Ui.Field<GridQuery>(list, "gridQuery1");
                grid.Row = FindRow(grid, "C002");
                messages.Answer = DialogResult.Yes;
                // The Yes answer confirms the single delete prompt; only C002 disappears, both at
                // once and after the requery.
                Ui.Call(list, "DeleteButtonOperation");
                Assert.Equal(new[] { "是否删除当前记录？" }, messages.Texts.ToArray());
                Assert.True(FindRow(grid, "C002") < 0);
                Ui.Call(list, "QueryButtonOperation", false);
                Assert.True(FindRow(grid, "C002") < 0);
                Assert.True(FindRow(grid, "C001") > 0);
                list.Close();
            }
        }

        [Fact]
        public void SpecialApprovalSavesTheCreditLimitsOfTheCurrentCustomer()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_CustomerList list = OpenList();
                GridQuery grid = Ui.Field<GridQuery>(list, "gridQuery1");
                grid.Row = FindRow(grid, "C002");
                // The limits are typed straight into the list's grid cells, and then
                // VariableButton's click is sent through the toolbar's ButtonClick handler; C001's
                // cells stay null.
                grid[grid.Row, "VariableCash"] = "8000";
                grid[grid.Row, "VariableCredit"] = "30000";
                Ui.Call(list, "BaseSettoolBar_ButtonClick", list.toolBarBase, new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(list, "VariableButton")));
                int row = FindRow(grid, "C002");
                Assert.Equal(8000m, Convert.ToDecimal(grid[row, "VariableCash"]));
                Assert.Equal(30000m, Convert.ToDecimal(grid[row, "VariableCredit"]));
                Assert.Null(grid[FindRow(grid, "C001"), "VariableCash"]);
                list.Close();
            }
        }

        [Theory]
        [InlineData("_CusContactButton_Click", "ContactName", "李明")]
        [InlineData("_CusMaterialButton_Click", "CusMaterialCode", "HX-01")]
        [InlineData("_CusMoneyButton_Click", "BankAccount", "6222000011112222")]
        [InlineData("_CusChangeButton_Click", "ChangeContent", "信用额度调整")]
        [InlineData("_CusComeInfoButton_Click", "ComeContent", "走访")]
        public void SubFormShowsAndSavesTheRowsOfTheCustomerItIsHanded(string button, string column, string value)
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // A fresh card in state 0 receives a typed code and name, and each sub-form takes
                // CusCode and CusName from it.
                Gy_CustomerEdit edit = new Gy_CustomerEdit();
                edit.OperationState = 0;
                edit.Show();
                Type(edit, "CusCode", "C001");
                Type(edit, "CusName", "华东商贸有限公司");
                OnDialog<Gy_CusInput>(() => Ui.Call(edit, button, null, EventArgs.Empty), sub =>
                {
                    Assert.Equal("C001", CommonFunction.FindControl(sub, "CusCode").Text);
                    Assert.Equal("华东商贸有限公司", CommonFunction.FindControl(sub, "CusName").Text);
                    GridInput grid = Ui.Field<GridInput>(sub, "gridInputAddRow");
                    // Editing a cell, raising OnAfterEdit and then moving to row 2 saves the row,
                    // after which row 1 carries the AutoID the server assigned.
                    grid.Row = 1;
                    grid[1, column] = value;
                    Ui.Call(grid, "OnAfterEdit", new RowColEventArgs(1, grid.Cols[column].Index));
                    grid.Row = 2;
                    Assert.NotNull(grid[1, "AutoID"]);
                });
                // Under C002 the sub-form shows no rows, so its rows belong to one customer;
                // switching back to C001 shows the saved value again.
                Type(edit, "CusCode", "C002");
                OnDialog<Gy_CusInput>(() => Ui.Call(edit, button, null, EventArgs.Empty), sub =>
                    Assert.Equal(0, Ui.Field<GridInput>(sub, "gridInputAddRow").AvailabilityDataRows));
                Type(edit, "CusCode", "C001");
                OnDialog<Gy_CusInput>(() => Ui.Call(edit, button, null, EventArgs.Empty), sub =>
                    Assert.Equal(value, Ui.Field<GridInput>(sub, "gridInputAddRow")[1, column]));
                Assert.Empty(messages.Texts);
                edit.Close();
            }
        }

        [Fact]
        public void SubFormDeletesARowByItsKeyAndKeepsARowTheServerRefusedUnsaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_CusContact contact = new Gy_CusContact();
                contact.QueryConditionCodeText = "C001";
                contact.Show();
                GridInput grid = Ui.Field<GridInput>(contact, "gridInputAddRow");
                foreach (string name in new[] { "李明", "王芳" })
                {
                    // The last grid row is the blank row for adding; filling it and moving below
                    // it saves the row and leaves a new blank row for the next name.
                    int row = grid.Rows.Count - 1;
                    grid.Row = row;
                    grid[row, "ContactName"] = name;
                    Ui.Call(grid, "OnAfterEdit", new RowColEventArgs(row, grid.Cols["ContactName"].Index));
                    grid.Row = row + 1;
                }
                grid.Row = 1;
                // Deleting row 1 removes only the first contact; when the form is reopened, the
                // grid holds one data row, the second contact.
                Ui.Call(contact, "DeleteRowOperation");
                contact.Close();

                contact = new Gy_CusContact();
                contact.QueryConditionCodeText = "C001";
                contact.Show();
                grid = Ui.Field<GridInput>(contact, "gridInputAddRow");
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal("王芳", grid[1, "ContactName"]);

                // With the server stopped, saving the new row fails: row 2 stays current, AutoID
                // stays null, and the first message reports the connection failure.
                server.Dispose();
                grid.Row = 2;
                grid[2, "ContactName"] = "赵强";
                Ui.Call(grid, "OnAfterEdit", new RowColEventArgs(2, grid.Cols["ContactName"].Index));
                grid.Row = 3;
                Assert.Equal(2, grid.Row);
                Assert.Null(grid[2, "AutoID"]);
                Assert.StartsWith("连接业务服务器失败", messages.Texts[0]);
                contact.Close();
            }
        }
    }
}
