/*
 * Tests the chart-of-accounts list and edit forms, and holds Gl, the helpers other general-ledger
 * tests share to query the server directly and to simulate grid editing. Edit forms opened through
 * OpenEdit are given the list's current row condition and result table, and the tests check that
 * saves and deletes then show in the list grid. Gl.Query reads back what the server stored,
 * independent of any form. The tests cover the account tree, adding, editing and deleting a child
 * account, refusal of a code outside the code scheme, and a field editable only while its flag is
 * checked.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Cwzz;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// What the general-ledger tests (folders 008, 019-022) read back from the stand-in.
    /// </summary>
    internal static class Gl
    {
        /// <summary>
        /// Builds the input DataSet for the named object code and adds a QueryCondition table of
        /// Name/Value rows taken pairwise from nameValue, so nameValue must have even length. The
        /// call through the web service must succeed or the test fails; the named table of the
        /// result is returned.
        /// </summary>
        public static DataTable Query(string objectCode, string table, params string[] nameValue)
        {
            DataSet dsIn = new AccessDataSet().CreatInDataSet(objectCode);
            DataTable qc = dsIn.Tables.Add("QueryCondition");
            qc.Columns.Add("Name");
            qc.Columns.Add("Value");
            for (int i = 0; i < nameValue.Length; i += 2) qc.Rows.Add(nameValue[i], nameValue[i + 1]);
            DataSet dsOut = null;
            Assert.True(StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsOut));
            return dsOut.Tables[table];
        }

        /// <summary>
        /// Types a value into a cell as the user would: the grid's after-edit runs (reference lookup, CellEditChange).
        /// </summary>
        public static void Type(GridInput grid, int row, string col, object value)
        {
            // Setting the cell alone raises no edit events, so OnAfterEdit is called by hand with
            // the row and the column's index.
            grid[row, col] = value;
            Ui.Call(grid, "OnAfterEdit", new C1.Win.C1FlexGrid.RowColEventArgs(row, grid.Cols[col].Index));
        }

        /// <summary>
        /// Calls the form's row-change handler with arguments aimed at the first non-fixed column
        /// of the given row. refused is whether the handler is expected to cancel the move; the
        /// test fails if Cancel differs.
        /// </summary>
        public static void LeaveRow(Form form, string handler, GridInput grid, int row, bool refused = false)
        {
            GridInput.RowChangeEventArgs e = new GridInput.RowChangeEventArgs(row, grid.Cols.Fixed, grid.Cols[grid.Cols.Fixed].Name);
            Ui.Call(form, handler, grid, e);
            Assert.Equal(refused, e.Cancel);
        }
    }

    public class Folder008Tests
    {
        /// <summary>
        /// State 0 opens a blank edit for adding. Any other state first refreshes the list's
        /// BrowseRowQueryCondition from the current grid row so the edit loads that account. In
        /// both cases the edit gets the list's QueryReturnTable as QueryData.
        /// </summary>
        private static Cwzz_AccCodeEdit OpenEdit(Cwzz_AccCodeList list, int state)
        {
            Cwzz_AccCodeEdit edit = new Cwzz_AccCodeEdit();
            if (state != 0)
            {
                list.UpdateBrowseRowQueryCondition();
                edit.QueryCondition = list.BrowseRowQueryCondition;
            }
            edit.OperationState = state;
            edit.QueryData = list.QueryReturnTable;
            edit.Show();
            return edit;
        }

        [Fact]
        public void ChartOfAccountsShowsItsTreeAndLocatesTheAccount()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccCodeList list = new Cwzz_AccCodeList();
                list.Show();
                TreeNode root = list.treeView1.Nodes[0];
                Assert.Equal("会计科目", root.Text);
                // Node texts are the name followed by the code in parentheses; Nodes[1] is the
                // second top-level account and its first child is asserted below it.
                TreeNode bank = root.Nodes[1];
                Assert.Equal("银行存款(1002)", bank.Text);
                Assert.Equal("工商银行(100201)", bank.Nodes[0].Text);
                // Selecting a tree node moves the list grid's current row to that account.
                list.treeView1.SelectedNode = bank.Nodes[0];
                Assert.Equal("100201", list.gridQuery1[list.gridQuery1.Row, "AccCode"]);
                list.Close();
            }
        }

        [Fact]
        public void AccountIsAddedUnderItsParentEditedAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccCodeList list = new Cwzz_AccCodeList();
                list.Show();
                Cwzz_AccCodeEdit edit = OpenEdit(list, 0);
                // With the 4-2-2 scheme, a six-digit code is a second-level child of its first
                // four digits, which the stored CodeLevel 2 and ParentCode 1002 confirm below.
                Assert.Equal("4-2-2", edit.FindControl("ShowCodeScheme").Text);
                edit.FindControl("AccCode").Text = "100202";
                edit.FindControl("AccName").Text = "建设银行";
                Ui.Call(edit, "SaveButton_Click", null, System.EventArgs.Empty);
                edit.Close();
                DataRow saved = Gl.Query("Cwzz_AccCode_QueryOneReal", "BaseSetDataTable", "TempCode", "100202").Rows[0];
                Assert.Equal("2", saved["CodeLevel"].ToString());
                Assert.Equal("1002", saved["ParentCode"]);
                Assert.Equal("建设银行", saved["TempName"]);
                // Data rows only, fixed rows subtracted: seven after the add, six after the
                // delete.
                Assert.Equal(7, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);

                // The new account is the last grid row; state 1 opens it for editing.
                list.gridQuery1.Row = list.gridQuery1.Rows.Count - 1;
                edit = OpenEdit(list, 1);
                Assert.Equal("建设银行", edit.FindControl("AccName").Text);
                edit.FindControl("AccName").Text = "建行";
                Ui.Call(edit, "SaveButton_Click", null, System.EventArgs.Empty);
                edit.Close();
                Assert.Equal("建行", list.gridQuery1[list.gridQuery1.Rows.Count - 1, "TempName"]);

                messages.Answer = DialogResult.Yes;
                // DeleteButtonOperation asks for confirmation, answered Yes above, and removes the
                // current row, which is still the edited account.
                Ui.Call(list, "DeleteButtonOperation");
                Assert.Equal(0, Gl.Query("Cwzz_AccCode_QueryOneReal", "BaseSetDataTable", "TempCode", "100202").Rows.Count);
                Assert.Equal(6, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                list.Close();
            }
        }

        [Fact]
        public void CodeOutsideTheSchemeIsRefusedAndNothingIsSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccCodeEdit edit = new Cwzz_AccCodeEdit();
                edit.Show();
                // Five digits match no level of the 4-2-2 scheme, so the save is refused with one
                // message and the server holds no such account.
                edit.FindControl("AccCode").Text = "10020";
                edit.FindControl("AccName").Text = "五位";
                Ui.Call(edit, "SaveButton_Click", null, System.EventArgs.Empty);
                edit.Close();
                Assert.Equal(new[] { "编码不符合编码方案！" }, messages.Texts.ToArray());
                Assert.Equal(0, Gl.Query("Cwzz_AccCode_QueryAll", "BaseSetDataTable", "AccCode", "10020").Rows.Count);
            }
        }

        [Fact]
        public void AuxiliaryDetailIsOpenOnlyWhileItsFlagIsChecked()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccCodeEdit edit = new Cwzz_AccCodeEdit();
                edit.Show();
                // ForeignCurrCode starts read-only; unchecking ForeignFlag both locks it again and
                // clears the value typed while it was open.
                MyInputText curr = (MyInputText)edit.FindControl("ForeignCurrCode");
                Assert.True(curr.ReadOnly);
                ((InputCheckBox)edit.FindControl("ForeignFlag")).Checked = true;
                Assert.False(curr.ReadOnly);
                curr.Text = "USD";
                ((InputCheckBox)edit.FindControl("ForeignFlag")).Checked = false;
                Assert.True(curr.ReadOnly);
                Assert.Equal("", curr.Text);
                edit.Close();
            }
        }
    }
}
