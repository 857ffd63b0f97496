/*
 * Exercises the setup screens for account types, for the items attached to a type, and for the
 * item accounts listed under a type. Each test runs against a test server after logging in as 001.
 * Forms are created, given their query condition through properties, shown, and then driven by
 * calling their handlers by name and typing into their grids. Results are checked both on screen
 * and by querying the stored tables directly. OpenAccounts and TypeLine are shared by the
 * item-account tests: the first opens the account list for type 03, and the second types a
 * complete line into a chosen row.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Cwzz;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder019Tests
    {
        /// <summary>The item accounts of type 03 (往来科目), as 科目类型 → 科目 opens them.</summary>
        internal static Cwzz_AccTypeItemAccList OpenAccounts()
        {
            // Only the type code is set; the tests that use this still see type 03's lines, so the
            // name is not needed to load them.
            Cwzz_AccTypeItemAccList accounts = new Cwzz_AccTypeItemAccList();
            accounts.QueryConditionCodeText = "03";
            accounts.Show();
            return accounts;
        }

        /// <summary>Types the line 1122 / D01 / C001 into a row, as a user would.</summary>
        internal static void TypeLine(GridInput lines, int row)
        {
            // Account, department and customer are the columns type 03 shows, as the item test
            // checks; entering all three makes the line complete.
            Gl.Type(lines, row, "AccCode", "1122");
            Gl.Type(lines, row, "DeptCode", "D01");
            Gl.Type(lines, row, "CusCode", "C001");
        }

        [Fact]
        public void AccountTypeIsAddedRenamedAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccTypeList list = new Cwzz_AccTypeList();
                list.Show();
                Cwzz_AccTypeEdit edit = new Cwzz_AccTypeEdit();
                // The edit form is given the list's QueryReturnTable, and after the save the
                // list's grid shows code 04 in row 4 without a refresh.
                edit.QueryData = list.QueryReturnTable;
                // OperationState 0 is used here to add a type, and 1 further down to change the
                // row selected in the list.
                edit.OperationState = 0;
                edit.Show();
                edit.FindControl("AccTypeCode").Text = "04";
                edit.FindControl("AccTypeName").Text = "费用科目";
                Ui.Call(edit, "SaveButton_Click", null, System.EventArgs.Empty);
                edit.Close();
                // Rows 1 to 3 hold the existing types, so the new one appears as row 4.
                Assert.Equal("04", list.gridQuery1[4, "AccTypeCode"]);

                list.gridQuery1.Row = 4;
                // Row is set first and the condition is updated from it; only then is
                // BrowseRowQueryCondition handed to the edit form.
                list.UpdateBrowseRowQueryCondition();
                edit = new Cwzz_AccTypeEdit();
                edit.QueryCondition = list.BrowseRowQueryCondition;
                edit.OperationState = 1;
                edit.QueryData = list.QueryReturnTable;
                edit.Show();
                edit.FindControl("AccTypeName").Text = "期间费用";
                Ui.Call(edit, "SaveButton_Click", null, System.EventArgs.Empty);
                // A save in change mode hides the form, whereas the form used for adding above is
                // closed by the test.
                Assert.False(edit.Visible);
                Assert.Equal("期间费用", list.gridQuery1[4, "AccTypeName"]);
                // A type added by the user is stored with FixedFlag "False", and the delete below
                // removes it; the preset type in row 1 is refused.
                Assert.Equal("False", Gl.Query("Cwzz_AccType_QueryOne", "BaseSetDataTable", "AccTypeCode", "04").Rows[0]["FixedFlag"]);

                messages.Answer = DialogResult.Yes;
                // DeleteButtonOperation acts on the current row, which is still row 4.
                Ui.Call(list, "DeleteButtonOperation");
                Assert.Equal(0, Gl.Query("Cwzz_AccType_QueryOne", "BaseSetDataTable", "AccTypeCode", "04").Rows.Count);
                list.gridQuery1.Row = 1;
                Ui.Call(list, "DeleteButtonOperation");
                // The refusal is the last message, because the messages collected earlier include
                // the first delete's confirmation.
                Assert.Equal("系统预设固定项目不能删除！", messages.Texts[messages.Texts.Count - 1]);
                Assert.Equal(1, Gl.Query("Cwzz_AccType_QueryOne", "BaseSetDataTable", "AccTypeCode", "01").Rows.Count);
                list.Close();
            }
        }

        [Fact]
        public void ItemAddedToATypeShowsItsColumnsAmongTheTypesAccountsAndIsDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccTypeItem items = new Cwzz_AccTypeItem();
                items.QueryConditionCodeText = "03";
                items.QueryConditionNameText = "往来科目";
                items.Show();
                GridInput grid = Ui.Field<GridInput>(items, "gridInputAddRow");
                // Row 1 already holds the customer item of type 03, and row 2 is the empty add
                // row.
                Assert.Equal("客户", grid[1, "CombinItemName"]);
                // Typing code 01 fills in the item name, 部门.
                Gl.Type(grid, 2, "CombinItemCode", "01");
                Assert.Equal("部门", grid[2, "CombinItemName"]);
                // Leaving the row saves it, and the AccTypeItemID filled in afterwards shows that
                // the server stored it.
                Gl.LeaveRow(items, "gridInputAddRow_RowEditChange", grid, 2);
                Assert.NotNull(grid[2, "AccTypeItemID"]);
                items.Close();

                Cwzz_AccTypeItemAccList accounts = new Cwzz_AccTypeItemAccList();
                accounts.QueryConditionCodeText = "03";
                accounts.QueryConditionNameText = "往来科目";
                accounts.Show();
                GridInput lines = Ui.Field<GridInput>(accounts, "gridInputAddRow");
                // With a department and a customer item on type 03, the account list shows those
                // columns and hides the supplier one, so its columns follow the type's items.
                Assert.True(lines.Cols["DeptCode"].Visible);
                Assert.True(lines.Cols["CusName"].Visible);
                Assert.False(lines.Cols["SupplierCode"].Visible);
                // AvailabilityDataRows counts the filled lines: the two stored accounts.
                Assert.Equal(2, lines.AvailabilityDataRows);
                accounts.Close();

                items = new Cwzz_AccTypeItem();
                items.QueryConditionCodeText = "03";
                items.Show();
                grid = Ui.Field<GridInput>(items, "gridInputAddRow");
                grid.Row = 2;
                messages.Answer = DialogResult.Yes;
                // Deleting row 2 removes the department item added above; the single item left has
                // CombinItemCode 04, so the customer item of row 1 is stored under code 04.
                Ui.Call(items, "DeleteRowOperation");
                DataTable left = Gl.Query("Cwzz_AccTypeItem_QueryAll", "GridColHiddenDataTable", "AccTypeCode", "03");
                Assert.Equal(1, left.Rows.Count);
                Assert.Equal("04", left.Rows[0]["CombinItemCode"]);
                items.Close();
            }
        }

        [Fact]
        public void NewItemAccountLineIsAddedAndAChangedOneUpdatedNotAddedAgain()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccTypeItemAccList accounts = OpenAccounts();
                GridInput lines = Ui.Field<GridInput>(accounts, "gridInputAddRow");
                // The account of existing row 1 is changed to 1002; the stored count stays at 2
                // and customer C001 is kept, so leaving the row updated the line instead of adding
                // one.
                Gl.Type(lines, 1, "AccCode", "1002");
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 1);
                DataTable stored = Gl.Query("Cwzz_AccTypeItemAccList_QueryAll", "BaseSetDataTable", "AccTypeCode", "03");
                Assert.Equal(2, stored.Rows.Count);
                Assert.Equal("1002", stored.Rows[0]["AccCode"]);
                Assert.Equal("C001", stored.Rows[0]["CusCode"]);

                // Row 3 is the empty row after the two stored lines.
                TypeLine(lines, 3);
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 3);
                // Leaving the row fills in the names from the codes: D01 gives 采购部 and C001 gives
                // 华东商贸有限公司.
                Assert.Equal(new object[] { "采购部", "华东商贸有限公司" }, new[] { lines[3, "DeptName"], lines[3, "CusName"] });
                // the typed line is changed at once, and again after 刷新
                Gl.Type(lines, 3, "CusCode", "C002");
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 3);
                // After the refresh row 3 is reloaded from storage, and the department change that
                // follows is saved against that stored line.
                Ui.Toolbar(accounts, "RefreshButton");
                Gl.Type(lines, 3, "DeptCode", "D01");
                Gl.LeaveRow(accounts, "gridInputAddRow_RowEditChange", lines, 3);
                accounts.Close();
                accounts = OpenAccounts();
                lines = Ui.Field<GridInput>(accounts, "gridInputAddRow");
                // Three lines means that none of the changes to row 3 added a line; it ends with
                // D01 and C002, shown as 采购部 and 北方实业公司.
                Assert.Equal(3, lines.AvailabilityDataRows);
                Assert.Equal(new object[] { "1122", "采购部", "北方实业公司" }, new[] { lines[3, "AccCode"], lines[3, "DeptName"], lines[3, "CusName"] });
                accounts.Close();
            }
        }

        [Fact]
        public void ItemAccountDialogRefusesAMissingAccountAndADescendingRange()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwzz_AccTypeItemAccQc qc = new Cwzz_AccTypeItemAccQc();
                // With state "1" and sCusCode "1" the customer range is editable and the
                // department range read-only, as the next two assertions check.
                qc.state = "1";
                qc.sCusCode = "1";
                qc.Show();
                Assert.False(((MyInputText)qc.FindControl("CusCodeStart")).ReadOnly);
                Assert.True(((MyInputText)qc.FindControl("DeptCodeStart")).ReadOnly);
                // The first OK, with no account, gives the first message; the second, with the
                // descending range C002 to C001, gives the second; QueryCondition stays null after
                // both.
                Ui.Call(qc, "OkButton_Click", null, System.EventArgs.Empty);
                qc.FindControl("AccCode").Text = "1122";
                qc.FindControl("CusCodeStart").Text = "C002";
                qc.FindControl("CusCodeEnd").Text = "C001";
                Ui.Call(qc, "OkButton_Click", null, System.EventArgs.Empty);
                Assert.Null(qc.QueryCondition);
                // The range C002 to C009 ascends, so this OK is accepted.
                qc.FindControl("CusCodeEnd").Text = "C009";
                Ui.Call(qc, "OkButton_Click", null, System.EventArgs.Empty);
                Assert.Equal(new[] { "会计科目不能为空！", "客户编码应从小到大！" }, messages.Texts.ToArray());
                // The accepted condition is a DataSet whose QueryCondition table holds Name/Value
                // rows; the state row carries "1" through.
                Assert.Equal("1", qc.QueryCondition.Tables["QueryCondition"].Select("Name='state'")[0]["Value"]);
            }
        }
    }
}
