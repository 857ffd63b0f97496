/*
 * Drives the report-template forms (the catalogue, the template card, the parameter grid, the
 * rights grid and the dataset list) against a new TestServer in each test, so every test starts
 * from the same seeded data and none depends on another's changes. Each test first asserts that
 * Ui.Login with "001"/"001" reports LoginOK, opens a form with Show and takes the steps a user
 * would. It then checks both what the form's grids show and what the server returns through
 * Gl.Query for the same key. Cards that open from a toolbar button are filled inside the lambda
 * given to Ui.When around that button press.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.CR;
using ZENLEREX.Client.GR;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 025: the report-template catalogue with its template, parameter, dataset and right editors.
    /// </summary>
    public class Folder025Tests
    {
        /// <summary>
        /// One template, CW001, goes through add, update and delete, so each step relies on the row
        /// the step before it left.
        /// </summary>
        [Fact]
        public void CatalogueShowsTheSortsAndAddsChangesAndDeletesATemplate()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                CR_ReportModelList list = new CR_ReportModelList();
                list.Show();
                // Nodes[0] is the root of the sort tree, and its children are the sorts, shown as
                // name with the code in brackets, for example "销售报表(01)".
                TreeNode root = list.treeView1.Nodes[0];
                Assert.Equal("模板类别", root.Text);
                Assert.Equal("销售报表(01)", root.Nodes[0].Text);
                // With the root selected the grid is already filled, and row 1 holds the seeded
                // template XS001.
                Assert.Equal("XS001", list.gridQuery1[1, "ReportModelCode"]);
                list.treeView1.SelectedNode = root.Nodes[1];
                // Selecting the second sort reloads the grid, and a row count equal to Rows.Fixed
                // means only header rows remain, so that sort has no templates yet.
                Assert.Equal(list.gridQuery1.Rows.Fixed, list.gridQuery1.Rows.Count);
                Assert.False(list.gridQuery1.Cols["ReportModelSortName"].Visible);

                // The card opened by AddButton must already show the selected sort's name "财务报表",
                // which is how the new template is tied to that sort.
                using (Ui.When<CR_ReportModelEdit>(edit =>
                {
                    Assert.Equal("财务报表", edit.FindControl("ReportModelSortName").Text);
                    edit.FindControl("ReportModelCode").Text = "CW001";
                    edit.FindControl("ReportModelName").Text = "费用明细表";
                    ((InputComboBox)edit.FindControl("ReportModelTypeCode")).SelectedValue = "01";
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                }))
                    Ui.Toolbar(list, "AddButton");
                // After the save the grid for this sort, empty before, has CW001 as its first row.
                Assert.Equal("CW001", list.gridQuery1[1, "ReportModelCode"]);

                // UpdateButton edits the current row, so row 1 (CW001) is made current first.
                list.gridQuery1.Row = 1;
                using (Ui.When<CR_ReportModelEdit>(edit =>
                {
                    Assert.Equal("费用明细表", edit.FindControl("ReportModelName").Text);
                    edit.FindControl("ReportModelName").Text = "部门费用明细表";
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                }))
                    Ui.Toolbar(list, "UpdateButton");
                Assert.Equal("部门费用明细表", list.gridQuery1[1, "ReportModelName"]);
                // The stored row still has sort code "02", the sort selected before the add, so
                // the update did not move the template out of its sort.
                Assert.Equal("02", Gl.Query("CR_ReportModel_QueryOne", "BaseSetDataTable", "ReportModelCode", "CW001").Rows[0]["ReportModelSortCode"]);

                // Answer is set to Yes before DelButton is pressed; afterwards the grid holds
                // header rows only and QueryOne finds no row for CW001.
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(list, "DelButton");
                Assert.Equal(list.gridQuery1.Rows.Fixed, list.gridQuery1.Rows.Count);
                Assert.Equal(0, Gl.Query("CR_ReportModel_QueryOne", "BaseSetDataTable", "ReportModelCode", "CW001").Rows.Count);
                list.Close();
            }
        }

        /// <summary>
        /// A parameter row is stored only once its DataType is filled, an edit to an existing row
        /// replaces that row, and DeleteRowOperation removes the current row.
        /// </summary>
        [Fact]
        public void ParameterRowIsSavedWithItsTypeOnlyAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                CR_ModelParameter parameters = new CR_ModelParameter();
                parameters.ReportModelCode = "XS001";
                parameters.Show();
                GridInput grid = Ui.Field<GridInput>(parameters, "gridInputAddRow");
                Assert.Equal("会计年度", grid[1, "ParameterName"]);
                // Row 3 is the first empty row after XS001's two seeded parameters in rows 1 and
                // 2, so typing there adds a third parameter.
                Gl.Type(grid, 3, "ParameterCode", "客户编码");
                Gl.Type(grid, 3, "ParameterName", "客户");
                // The arguments are built here with row 3, rather than raised by the grid, so that
                // Cancel can be read after the handler returns.
                GridInput.RowChangeEventArgs e = new GridInput.RowChangeEventArgs(3, 1, "ParameterCode");
                Ui.Call(parameters, "gridInputAddRow_RowEditChange", grid, e);
                // Cancel is set and the message names row 3 with the allowed types 1, 2 and 3, so
                // a row without a data type is kept in the grid and is not stored.
                Assert.True(e.Cancel);
                Assert.Equal("第3行类型(1字符2日期3数值)不能为空！", messages.Texts[0]);
                Gl.Type(grid, 3, "DataType", "1");
                // With DataType "1" the same row passes and is stored as the third of XS001's
                // parameters.
                Gl.LeaveRow(parameters, "gridInputAddRow_RowEditChange", grid, 3);
                DataTable stored = Gl.Query("CR_ModelParameter_QueryAll", "BaseSetDataTable", "ReportModelCode", "XS001");
                Assert.Equal(3, stored.Rows.Count);
                Assert.Equal("客户编码", stored.Rows[2]["ParameterCode"]);

                // 修改已有的参数替换该行,不增加行
                Gl.Type(grid, 1, "ParameterValue", "2026");
                // Grid row 1 is the first stored row, so the new value appears in Rows[0] while
                // the count stays at 3.
                Gl.LeaveRow(parameters, "gridInputAddRow_RowEditChange", grid, 1);
                stored = Gl.Query("CR_ModelParameter_QueryAll", "BaseSetDataTable", "ReportModelCode", "XS001");
                Assert.Equal(3, stored.Rows.Count);
                Assert.Equal("2026", stored.Rows[0]["ParameterValue"]);

                // DeleteRowOperation acts on the current row, so row 3 (客户编码) is made current
                // first, and afterwards only the two seeded rows remain.
                grid.Row = 3;
                Ui.Call(parameters, "DeleteRowOperation");
                Assert.Equal(2, Gl.Query("CR_ModelParameter_QueryAll", "BaseSetDataTable", "ReportModelCode", "XS001").Rows.Count);
                parameters.Close();
            }
        }

        /// <summary>
        /// The rights grid lists users for one template; each row is stored when it is left, an
        /// existing user's row is updated and a typed new user is added.
        /// </summary>
        [Fact]
        public void RightsOfATemplateAreChangedAndAddedRowByRow()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                CR_ReportModelRight rights = new CR_ReportModelRight();
                rights.ReportModelCode = "XS001";
                rights.ReportModelName = "客户销售汇总表";
                rights.Show();
                // The caption is built from the ReportModelCode and ReportModelName set before
                // Show.
                Assert.Equal("->[模板编码：XS001,模板名称：客户销售汇总表]", rights.Text);
                GridInput grid = Ui.Field<GridInput>(rights, "gridInputFixedRow");
                Assert.Equal("李四", grid[2, "UserName"]);
                // Row 2 is the existing user 李四, and ticking UseRight and then leaving the row
                // stores the change.
                Gl.Type(grid, 2, "UseRight", true);
                Gl.LeaveRow(rights, "gridInputFixedRow_RowEditChange", grid, 2);
                Gl.Type(grid, 3, "UserCode", "000");
                Gl.Type(grid, 3, "UserName", "系统管理员");
                Gl.LeaveRow(rights, "gridInputFixedRow_RowEditChange", grid, 3);
                DataTable stored = Gl.Query("CR_ReportModelRight_QueryAll", "BaseSetDataTable", "ReportModelCode", "XS001");
                // The stored order is 001, 002 and then the added 000, so the new row comes after
                // the existing ones and is not sorted by code.
                Assert.Equal(new[] { "001", "002", "000" }, Array.ConvertAll(stored.Select(), r => r["UserCode"].ToString()));
                Assert.Equal("True", stored.Rows[1]["UseRight"]);
                // Row 1 (user 001) is never touched in this test, so its True comes from the
                // seeded data.
                Assert.Equal("True", stored.Rows[0]["UseRight"]);
                rights.Close();
            }
        }

        /// <summary>
        /// The template is opened from the catalogue as a report, and a second dataset added
        /// through its dataset list shows up as a second tab.
        /// </summary>
        [Fact]
        public void TemplateOpenedFromTheCatalogueDefinesItsDatasets()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                CR_ReportModelList list = new CR_ReportModelList();
                list.Show();
                list.gridQuery1.Row = 1;
                using (Folder018Tests.Parameters("2026", "12"))
                    Ui.Toolbar(list, "ModelButton");
                CommonReport report = Folder018Tests.OpenReport();
                // On a report opened through ModelButton the dataset button must be visible.
                Assert.True(Ui.Field<ToolBarButton>(report, "DataSetButton").Visible);
                using (Ui.When<CR_ReportModelDatasetList>(datasets =>
                {
                    GridInput grid = Ui.Field<GridInput>(datasets, "gridInputAddRow");
                    // Row 2 follows the one existing dataset, 客户销售汇总, so this adds a second
                    // dataset.
                    Gl.Type(grid, 2, "DatasetCode", "XsCusDetail");
                    Gl.Type(grid, 2, "DatasetName", "客户销售明细");
                    Gl.LeaveRow(datasets, "gridInputAddRow_RowEditChange", grid, 2);
                }))
                using (Folder018Tests.Parameters("2026", "12"))
                    Ui.Toolbar(report, "DataSetButton");
                TabControl tabs = Ui.Field<TabControl>(report, "tabControlData");
                // There is one tab per dataset, in stored order: the existing summary first and
                // the added detail second.
                Assert.Equal(new[] { "客户销售汇总", "客户销售明细" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text });
                Assert.Equal(1, Folder018Tests.Data(report).Rows.Count - 1);
                report.Close();
                list.Close();
            }
        }
    }
}
