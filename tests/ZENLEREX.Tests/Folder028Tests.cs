/*
 * These are UI-level xUnit tests for the payroll category forms, run against a TestServer after
 * logging in as user 001. Each test opens the category list or the employee grid of category 01
 * and presses toolbar buttons. The handler passed to Ui.When runs on the dialog that the following
 * toolbar click opens, and it drives that dialog while it is open. Results are checked three ways:
 * on the grids, through rows read back from the server with FrmList.Execute, and through the
 * message texts that Messages collects.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.PM;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 028: payroll categories, their employees with paying bank and account, and the bank file columns.
    /// </summary>
    public class Folder028Tests
    {
        /// <summary>
        /// The list is shown without blocking so the test can keep driving it, and every caller
        /// closes it when done.
        /// </summary>
        private static PM_SortList OpenList()
        {
            PM_SortList list = new PM_SortList();
            list.Show();
            return list;
        }

        /// <summary>
        /// The search starts at Rows.Fixed so header rows are never matched. It is case-insensitive
        /// and returns -1 when no row holds the value, which the deletion and bank-column tests
        /// rely on.
        /// </summary>
        private static int FindRow(C1.Win.C1FlexGrid.C1FlexGrid grid, string column, string value)
        {
            return grid.FindRow(value, grid.Rows.Fixed, grid.Cols[column].Index, false);
        }

        /// <summary>
        /// StartEditing is asserted, so a read-only cell fails the test here. FinishEditing commits
        /// the text and lets the grid's own checks run; in the account test that commit is what
        /// empties the cell.
        /// </summary>
        internal static void TypeCell(GridInput grid, int row, string column, string text)
        {
            grid.Select(row, grid.Cols[column].Index);
            Assert.True(grid.StartEditing(row, grid.Cols[column].Index));
            grid.Editor.Text = text;
            grid.FinishEditing();
        }

        /// <summary>
        /// The employees of category 01 as the employee grid opens them from the list's 人员 button.
        /// </summary>
        private static PM_SortEmp OpenEmployees(Action<PM_SortEmp> act)
        {
            // The EmpButton acts on the current list row, so category 01 must be selected before
            // the click.
            PM_SortList list = OpenList();
            list.gridQuery1.Row = FindRow(list.gridQuery1, "SortCode", "01");
            // The form is captured so the method can prove the employee grid really opened. The
            // checks in act run while that form is still open.
            PM_SortEmp opened = null;
            using (Ui.When<PM_SortEmp>(emp =>
            {
                opened = emp;
                act(emp);
            }))
                Ui.Toolbar(list, "EmpButton");
            list.Close();
            Assert.NotNull(opened);
            return opened;
        }

        /// <summary>
        /// This reads category 01's employees straight from the server, bypassing the grid, so the
        /// tests see what was actually stored. Each condition row holds a field name and a value.
        /// </summary>
        private static DataTable StoredEmployees()
        {
            DataTable key = FrmList.NewQueryConditionTable();
            key.Rows.Add(new object[] { "SortCode", "01" });
            DataSet dsReturn;
            Assert.True(FrmList.Execute("PM_SortEmp_QueryAll", new DataTable[] { key }, out dsReturn));
            return dsReturn.Tables["BaseSetDataTable"];
        }

        /// <summary>
        /// The filter quotes the person code as a string literal. Indexing [0] throws when the
        /// person is absent, which fails the test.
        /// </summary>
        private static DataRow Employee(DataTable employees, string personCode)
        {
            return employees.Select("PersonCode = '" + personCode + "'")[0];
        }

        [Fact]
        public void AddedCategoryJoinsTheList()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                // Every test logs in with user and password 001. The returned LoginOK must be true
                // before any form can be opened.
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                PM_SortList list = OpenList();
                using (Ui.When<PM_SortEdit>(edit =>
                {
                    edit.FindControl("SortCode").Text = "02";
                    edit.FindControl("SortName").Text = "临时工";
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    // The edit dialog is still visible after saving, so adding does not close it.
                    Assert.True(edit.Visible);
                }))
                    Ui.Toolbar(list, "AddButton");
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());
                // A refresh is needed before the new row appears. The category added through the
                // edit dialog then shows as an ordinary, non-summary category.
                Ui.Toolbar(list, "RefreshButton");
                int row = FindRow(list.gridQuery1, "SortCode", "02");
                Assert.Equal("临时工", list.gridQuery1[row, "SortName"]);
                Assert.Equal(false, list.gridQuery1[row, "TotalSortFlag"]);
                list.Close();
            }
        }

        [Fact]
        public void EditedCategoryIsSavedButASummaryCategoryIsNeitherEditedNorDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                PM_SortList list = OpenList();
                // UpdateButton edits the current row, so category 01 is selected first; the edit
                // dialog opens with its stored name.
                list.gridQuery1.Row = FindRow(list.gridQuery1, "SortCode", "01");
                using (Ui.When<PM_SortEdit>(edit =>
                {
                    Assert.Equal("正式职工", edit.FindControl("SortName").Text);
                    edit.FindControl("SortName").Text = "在编职工";
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                }))
                    Ui.Toolbar(list, "UpdateButton");
                // No refresh is done here, because the list row already shows the saved name after
                // the dialog closes.
                Assert.Equal("在编职工", list.gridQuery1[FindRow(list.gridQuery1, "SortCode", "01"), "SortName"]);

                // Category 09 is a summary category. Update and delete both refuse it with a
                // message and open no dialog, so no Ui.When handler is registered. The row stays
                // in the list.
                list.gridQuery1.Row = FindRow(list.gridQuery1, "SortCode", "09");
                Ui.Toolbar(list, "UpdateButton");
                Ui.Toolbar(list, "DelButton");
                Assert.True(FindRow(list.gridQuery1, "SortCode", "09") > 0);
                Assert.Equal(new[] { "保存完毕！", "汇总查询类别不能修改！", "汇总查询类别不能删除！" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void DeletedCategoryLeavesTheList()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                PM_SortList list = OpenList();
                list.gridQuery1.Row = FindRow(list.gridQuery1, "SortCode", "01");
                // Yes answers the delete confirmation. That prompt is the only message, and after
                // a refresh category 01 is gone.
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(list, "DelButton");
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal(-1, FindRow(list.gridQuery1, "SortCode", "01"));
                Assert.Equal(new[] { "是否删除当前记录？" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void EmployeesGetAPayingBankAnAccountAndAreStoppedAndResumed()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                OpenEmployees(emp =>
                {
                    GridInput grid = Ui.Field<GridInput>(emp, "gridInputAddRow");
                    // The seeded category holds three employees, P001 to P003, and the count label
                    // shows that number.
                    Assert.Equal("人数:3", emp.FindControl("LblCount").Text);
                    Assert.Equal("正式职工", emp.FindControl("SortName").Text);
                    int row = FindRow(grid, "PersonCode", "P003");
                    grid.Select(row, grid.Cols["PersonName"].Index);
                    using (Ui.When<PM_EmpBank>(bank =>
                    {
                        TreeView banks = Ui.Field<TreeView>(bank, "tvwBank");
                        // The first bank node clears the paying bank, and the other two nodes are
                        // real banks. Choosing Nodes[2] stores bank code 02, as the stored check
                        // below confirms.
                        Assert.Equal(new[] { "清空代发银行", "工商银行", "建设银行" }, new[] { banks.Nodes[0].Text, banks.Nodes[1].Text, banks.Nodes[2].Text });
                        banks.SelectedNode = banks.Nodes[2];
                        Ui.Call(bank, "OkButton_Click", null, EventArgs.Empty);
                    }))
                        Ui.Toolbar(emp, "BankButton");
                    Assert.Equal("建设银行", grid[row, "BankName"]);
                    TypeCell(grid, row, "Accounts", "4367420003");
                    // The current row is moved off P003 after the account is typed. The stored
                    // checks after the grid closes expect that account to be saved by then.
                    grid.Row = row - 1;

                    // This range covers data rows 1 and 2, which are P001 and P002. StopButton
                    // stops every selected row, so both get StopFlag true while P003 stays false.
                    grid.Select(1, 1, 2, 1);
                    Ui.Toolbar(emp, "StopButton");
                });
                DataTable stored = StoredEmployees();
                Assert.Equal("02", Employee(stored, "P003")["BankCode"]);
                Assert.Equal("4367420003", Employee(stored, "P003")["Accounts"]);
                Assert.Equal("True", Convert.ToString(Employee(stored, "P001")["StopFlag"]));
                Assert.Equal("True", Convert.ToString(Employee(stored, "P002")["StopFlag"]));
                Assert.Equal("False", Convert.ToString(Employee(stored, "P003")["StopFlag"]));

                // A fresh open shows the stored stop flag of P001. ResumeButton then clears the
                // flag for the selected P002 only.
                OpenEmployees(emp =>
                {
                    GridInput grid = Ui.Field<GridInput>(emp, "gridInputAddRow");
                    Assert.Equal(true, grid[FindRow(grid, "PersonCode", "P001"), "StopFlag"]);
                    grid.Select(FindRow(grid, "PersonCode", "P002"), 1);
                    Ui.Toolbar(emp, "ResumeButton");
                });
                Assert.Equal("False", Convert.ToString(Employee(StoredEmployees(), "P002")["StopFlag"]));
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void TheSelectedEmployeesAreDeletedFromTheCategory()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                OpenEmployees(emp =>
                {
                    GridInput grid = Ui.Field<GridInput>(emp, "gridInputAddRow");
                    // Deletion works on one row and also on a range, without any confirmation
                    // message. After both deletions the grid and the stored category are empty.
                    grid.Select(FindRow(grid, "PersonCode", "P003"), 1);
                    Ui.Toolbar(emp, "DelButton");
                    grid.Select(FindRow(grid, "PersonCode", "P001"), 1, FindRow(grid, "PersonCode", "P002"), 1);
                    Ui.Toolbar(emp, "DelButton");
                    Assert.Equal(0, grid.AvailabilityDataRows);
                });
                Assert.Equal(0, StoredEmployees().Rows.Count);
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void EmployeesAreFoundByTheConditionsTypedInTheConditionGrid()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                OpenEmployees(emp =>
                {
                    // QueryButton opens a condition dialog. Row 1 of its condition grid takes a
                    // field name and a value, and this filter matches only P002. The count label
                    // follows the filtered rows.
                    using (Ui.When<PM_SortEmpAddQc>(qc =>
                    {
                        Assert.Equal("工资类别人员---查询", qc.Text);
                        GridInput conditions = (GridInput)qc.FindControl("QcInputGrid");
                        conditions[1, "Name"] = "PersonName";
                        conditions[1, "Value"] = "李华";
                        Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                    }))
                        Ui.Toolbar(emp, "QueryButton");
                    GridInput grid = Ui.Field<GridInput>(emp, "gridInputAddRow");
                    Assert.Equal(1, grid.AvailabilityDataRows);
                    Assert.Equal("P002", grid[1, "PersonCode"]);
                    Assert.Equal("人数:1", emp.FindControl("LblCount").Text);
                });
            }
        }

        [Fact]
        public void PersonsMatchingTheConditionAreAddedToTheCategoryOnce()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                OpenEmployees(emp =>
                {
                    // The same condition, P004, is added twice. The first add reports one new
                    // person; the second reports none because P004 is already in the category, so
                    // the count ends at 4 (3 seeded + 1).
                    for (int i = 0; i < 2; i++)
                        using (Ui.When<PM_SortEmpAddQc>(qc =>
                        {
                            GridInput conditions = (GridInput)qc.FindControl("QcInputGrid");
                            conditions[1, "Name"] = "PersonCode";
                            conditions[1, "Value"] = "P004";
                            Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                        }))
                            Ui.Toolbar(emp, "AddButton");
                    Assert.Equal("人数:4", emp.FindControl("LblCount").Text);
                });
                // The added person's account is stored with them, even though no account was typed
                // in this grid.
                Assert.Equal("4367420004", Employee(StoredEmployees(), "P004")["Accounts"]);
                Assert.Equal(new[] { "新增1人", "新增0人" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void AnAccountNeedsAPayingBankAndClearingTheBankClearsTheAccount()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                OpenEmployees(emp =>
                {
                    GridInput grid = Ui.Field<GridInput>(emp, "gridInputAddRow");
                    int row = FindRow(grid, "PersonCode", "P003");
                    // P003 has no paying bank at this point. The typed account is therefore
                    // refused with a message and the cell is left empty.
                    TypeCell(grid, row, "Accounts", "123");
                    Assert.Equal(string.Empty, grid[row, "Accounts"]);

                    grid.Select(FindRow(grid, "PersonCode", "P001"), 1);
                    using (Ui.When<PM_EmpBank>(bank =>
                    {
                        TreeView banks = Ui.Field<TreeView>(bank, "tvwBank");
                        // Node 0 clears the paying bank of P001. The stored row then has neither a
                        // bank code nor an account, so clearing the bank also clears the account.
                        banks.SelectedNode = banks.Nodes[0];
                        Ui.Call(bank, "OkButton_Click", null, EventArgs.Empty);
                    }))
                        Ui.Toolbar(emp, "BankButton");
                });
                DataRow p001 = Employee(StoredEmployees(), "P001");
                Assert.Equal(string.Empty, Convert.ToString(p001["BankCode"]));
                Assert.Equal(string.Empty, Convert.ToString(p001["Accounts"]));
                Assert.Equal(new[] { "没有代发银行，不必录入帐号！" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void TheBankFileColumnsOfACategoryAreShownPerBankAndSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                PM_SortList list = OpenList();
                list.gridQuery1.Row = FindRow(list.gridQuery1, "SortCode", "01");
                using (Ui.When<PM_SortBank>(bank =>
                {
                    MyInputText bankCode = (MyInputText)bank.FindControl("BankCode");
                    bankCode.TextBoxText = "01";
                    // Setting TextBoxText does not raise the leave event, so the handler is called
                    // directly to load the columns for the typed bank.
                    Ui.Call(bank, "Generated_TextChangedLeave", bankCode, EventArgs.Empty);
                    GridInput grid = Ui.Field<GridInput>(bank, "gridInputAddRow");
                    Assert.Equal(3, grid.AvailabilityDataRows);
                    // Bank 01 has three file columns, and the column whose item is the account
                    // cannot be edited.
                    Assert.False(grid.StartEditing(FindRow(grid, "ItemName", "帐号"), grid.Cols["ItemName"].Index));
                    TypeCell(grid, FindRow(grid, "ItemName", "实发工资"), "ItemName", "应发金额");
                    Ui.Toolbar(bank, "SaveButton");

                    // Bank 02 loads its own two columns without the renamed item. Switching back
                    // to 01 shows the rename again, which proves the columns are saved per bank.
                    bankCode.TextBoxText = "02";
                    Ui.Call(bank, "Generated_TextChangedLeave", bankCode, EventArgs.Empty);
                    Assert.Equal(2, grid.AvailabilityDataRows);
                    Assert.Equal(-1, FindRow(grid, "ItemName", "应发金额"));
                    bankCode.TextBoxText = "01";
                    Ui.Call(bank, "Generated_TextChangedLeave", bankCode, EventArgs.Empty);
                    Assert.Equal(3, grid.AvailabilityDataRows);
                    Assert.True(FindRow(grid, "ItemName", "应发金额") > 0);
                }))
                    Ui.Toolbar(list, "BankButton");
                // Only the save in the bank-column dialog produces a message, and it appears
                // exactly once.
                Assert.Equal(new[] { "保存成功！" }, messages.Texts.ToArray());
                list.Close();
            }
        }
    }
}
