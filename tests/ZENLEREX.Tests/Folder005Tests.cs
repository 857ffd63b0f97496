/*
 * Tests the report paragraph list, the edit dialog it opens for add and update, and the indicators
 * form for one paragraph. FindRow looks up a paragraph code in the list's Paragraph column from
 * the first data row, and a negative result means the code is absent. Options finds the visible
 * indicators form among the desktop's MDI children after the list's Select button opens it.
 * OpenIndicators builds a BillInfo table holding a single Paragraph row and opens the indicators
 * form directly with that table and a graph mode. Edit dialogs are driven by handlers registered
 * with Ui.When before the button that opens them is pressed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Pre;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 005: the report paragraphs, their edit dialog and their indicators (选项).
    /// </summary>
    public class Folder005Tests
    {
        private static int FindRow(Pre_ModelParaList list, string paragraph)
        {
            // A negative result means the paragraph is not listed, and the delete test relies on
            // that.
            return list.gridQuery1.FindRow(paragraph, list.gridQuery1.Rows.Fixed, list.gridQuery1.Cols["Paragraph"].Index, false);
        }

        private static Pre_ModelParaDsc Options(Form desktop)
        {
            foreach (Form f in desktop.MdiChildren)
            {
                // Hidden forms are skipped, and null is returned when no indicators form is
                // visible.
                if (f is Pre_ModelParaDsc && f.Visible) return (Pre_ModelParaDsc)f;
            }
            return null;
        }

        private static Pre_ModelParaDsc OpenIndicators(string paragraph, string graphMode)
        {
            // The form reads its paragraph from a Name/Value table. A single Paragraph row is
            // enough for it to show the paragraph and load its indicators, as the later call for
            // paragraph 01 finds two.
            DataTable info = new DataTable("BillInfo");
            info.Columns.Add("Name");
            info.Columns.Add("Value");
            info.Rows.Add("Paragraph", paragraph);
            Pre_ModelParaDsc dsc = new Pre_ModelParaDsc();
            // Both the query table and the graph mode are set before Show, so the form has them
            // when it opens.
            dsc.ModelParaDscQuery = info;
            dsc.GraphMode = graphMode;
            dsc.Show();
            return dsc;
        }

        [Fact]
        public void AddedParagraphNeedsTableOrGraphAndJoinsTheList()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Pre_ModelParaList list = new Pre_ModelParaList();
                list.Show();
                Assert.Equal("经营成果", list.gridQuery1[FindRow(list, "01"), "ParagraphName"]);
                bool open = false;
                // The using scope limits the handler to the edit dialog that the AddButton press
                // opens.
                using (Ui.When<Pre_ModelParaEdit>(edit =>
                {
                    edit.FindControl("Paragraph").Text = "02";
                    edit.FindControl("ParagraphName").Text = "财务状况";
                    InputComboBox mode = (InputComboBox)edit.FindControl("GraphMode");
                    Assert.True(mode.ReadOnly);
                    // A first save with neither the data table nor the graph chosen is refused.
                    // Ticking IsShowGraph unlocks GraphMode, and the second save succeeds while
                    // the dialog stays visible.
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    ((InputCheckBox)edit.FindControl("IsShowGraph")).Checked = true;
                    Assert.False(mode.ReadOnly);
                    mode.SelectedValue = "03";
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    open = edit.Visible;
                }))
                    Ui.Toolbar(list, "AddButton");
                Assert.True(open);
                Assert.Equal(new[] { "显示数据表和显示图形必选一个！", "保存完毕！" }, messages.Texts.ToArray());
                // The new row's GraphMode shows in the list right away, and its name is checked
                // after a refresh.
                Assert.Equal("03", list.gridQuery1[FindRow(list, "02"), "GraphMode"]);
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal("财务状况", list.gridQuery1[FindRow(list, "02"), "ParagraphName"]);
                list.Close();
            }
        }

        [Fact]
        public void ParagraphWithoutGraphLosesItsGraphModeAndIsDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Pre_ModelParaList list = new Pre_ModelParaList();
                list.Show();
                list.gridQuery1.Row = FindRow(list, "01");
                bool open = true;
                // Unticking IsShowGraph clears GraphMode and locks it again. The save then closes
                // the dialog, which is why open ends false.
                using (Ui.When<Pre_ModelParaEdit>(edit =>
                {
                    InputComboBox mode = (InputComboBox)edit.FindControl("GraphMode");
                    Assert.Equal("01", mode.SelectedValue);
                    ((InputCheckBox)edit.FindControl("IsShowGraph")).Checked = false;
                    Assert.Null(mode.SelectedValue);
                    Assert.True(mode.ReadOnly);
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    open = edit.Visible;
                }))
                    Ui.Toolbar(list, "UpdateButton");
                Assert.False(open);
                Ui.Toolbar(list, "RefreshButton");
                int row = FindRow(list, "01");
                // After the refresh, the row keeps no GraphMode, and IsShowGraph reads as the text
                // False.
                Assert.Null(list.gridQuery1[row, "GraphMode"]);
                Assert.Equal("False", list.gridQuery1[row, "IsShowGraph"].ToString());

                // Answering Yes to the delete question removes the paragraph, so after the refresh
                // FindRow no longer finds it.
                messages.Answer = DialogResult.Yes;
                list.gridQuery1.Row = row;
                Ui.Toolbar(list, "DelButton");
                Ui.Toolbar(list, "RefreshButton");
                Assert.True(FindRow(list, "01") < 0);
                Assert.Equal(new[] { "保存完毕！", "是否删除当前记录？" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void IndicatorsOfAParagraphAreChangedAndDeletedFromItsOptions()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = Ui.Desktop();
                Pre_ModelParaList list = new Pre_ModelParaList();
                list.MdiParent = desktop;
                list.Show();
                list.gridQuery1.Row = FindRow(list, "01");
                // Select opens the indicators of paragraph 01 in state 2 with grid editing off.
                // Update then turns editing on.
                Ui.Toolbar(list, "SelectButton");
                Pre_ModelParaDsc dsc = Options(desktop);
                GridInput grid = (GridInput)dsc.FindControl("gridInputAddRow");
                Assert.Equal(2, grid.AvailabilityDataRows);
                Assert.Equal("财务指标", dsc.FindControl("TargetSortName").Text);
                Assert.Equal(2, dsc.OperationState);
                Assert.False(grid.AllowEditing);

                Ui.Toolbar(dsc, "UpdateButton");
                Assert.True(grid.AllowEditing);
                // Typing code 0103 in the third row fills its target name and item name. After
                // saving and deleting row 1, reopening the form shows 0102 and 0103, and the new
                // row has a ParaId.
                Gl.Type(grid, 3, "TargetCode", "0103");
                Assert.Equal("资产负债率", grid[3, "TargetName"]);
                Assert.Equal("总公司", grid[3, "ItemName"]);
                Ui.Toolbar(dsc, "SaveButton");
                grid.Row = 1;
                Ui.Toolbar(dsc, "DelButton");
                dsc.Close();

                Ui.Toolbar(list, "SelectButton");
                dsc = Options(desktop);
                grid = (GridInput)dsc.FindControl("gridInputAddRow");
                Assert.Equal(2, grid.AvailabilityDataRows);
                Assert.Equal("0102", grid[1, "TargetCode"]);
                Assert.Equal("0103", grid[2, "TargetCode"]);
                Assert.NotNull(grid[2, "ParaId"]);
                Assert.Equal(new[] { "保存成功！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void NewIndicatorsNeedATypeAndInPieModeShareTheFirstRowsItem()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // Opened directly for paragraph 02 with graph mode 03, the form starts in add
                // state 0 with the paragraph filled in.
                Pre_ModelParaDsc dsc = OpenIndicators("02", "03");
                Assert.Equal(0, dsc.OperationState);
                Assert.Equal("02", dsc.FindControl("Paragraph").Text);
                GridInput grid = (GridInput)dsc.FindControl("gridInputAddRow");
                Gl.Type(grid, 1, "TargetCode", "0101");
                Gl.Type(grid, 1, "ItemCode", "02");
                Gl.Type(grid, 1, "ItemName", "分公司");
                // In graph mode 03, typing the second row's target code copies the first row's
                // ItemName into it.
                Gl.Type(grid, 2, "TargetCode", "0102");
                Assert.Equal("分公司", grid[2, "ItemName"]);
                // The first save is refused because the indicator type is empty. After
                // TargetSortCode is set to 01, the save succeeds, the form moves to state 2, the
                // type name fills in, and row 1 gains a ParaId.
                Ui.Toolbar(dsc, "SaveButton");
                dsc.FindControl("TargetSortCode").Text = "01";
                Ui.Toolbar(dsc, "SaveButton");
                Assert.Equal(new[] { "指标类型不能为空！", "保存成功！" }, messages.Texts.ToArray());
                Assert.Equal(2, dsc.OperationState);
                Assert.Equal("财务指标", dsc.FindControl("TargetSortName").Text);
                Assert.NotNull(grid[1, "ParaId"]);
                dsc.Close();

                // Reopening paragraph 01 with mode 01 loads its two stored indicators.
                dsc = OpenIndicators("01", "01");
                Assert.Equal(2, ((GridInput)dsc.FindControl("gridInputAddRow")).AvailabilityDataRows);
                dsc.Close();
            }
        }
    }
}
