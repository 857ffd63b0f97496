/*
 * Tests the material forms: a tree of material sorts with a grid of the selected sort's materials,
 * the query dialog, the material card and its grade, package and unit sub-grids. Forms opened with
 * ShowDialog are driven through OnDialog, which polls the open forms on a timer and runs a test
 * action once per form while its modal loop is up. Grid simulates mouse clicks and typing on
 * C1FlexGrid cells. Each test reads back the stored rows with Stored, keyed by MaterialCode, and
 * compares them with the grids and the texts collected in Messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Client.Kf;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Acts on each form of type T that the code shows with ShowDialog, once its modal loop runs: a form is
    /// acted on at the second tick that finds it with no message box open (a message box shown while the form
    /// loads pumps the timers before the load has ended).
    /// </summary>
    internal sealed class OnDialog<T> : IDisposable where T : Form
    {
        /// <summary>
        /// This is a Windows Forms timer, so its ticks run on the UI thread inside whatever message
        /// loop is running, including the modal loop of the dialog being waited for.
        /// </summary>
        private readonly Timer timer = new Timer();
        /// <summary>
        /// A form that has been acted on stays in seen, so it is handled once even if it stays open
        /// across later ticks.
        /// </summary>
        private readonly List<Form> seen = new List<Form>();
        /// <summary>
        /// Forms found on one tick wait here and are acted on only at the next tick that still
        /// finds them with no message box open.
        /// </summary>
        private readonly List<Form> waiting = new List<Form>();

        public OnDialog(Action<T> act)
        {
            timer.Interval = 30;
            timer.Tick += delegate
            {
                // The open forms are copied into a list first, because act may close forms while
                // the loop runs, and that would change Application.OpenForms.
                List<Form> open = new List<Form>(Forms());
                // Any open message box empties waiting, so a dialog that showed a message during
                // its load starts its two-tick wait again once the box has closed.
                if (open.Exists(f => f.GetType().Name == "MessageBoxForm"))
                {
                    waiting.Clear();
                    return;
                }
                foreach (Form f in open)
                {
                    // Forms of other types, hidden forms, forms not shown modally and forms
                    // already handled are skipped.
                    if (!(f is T) || !f.Visible || !f.Modal || seen.Contains(f)) continue;
                    // On first sighting the form is only recorded; for example, tick 1 adds the
                    // edit card to waiting, and tick 2, about 30 ms later, finds it again with no
                    // message box and runs act.
                    if (!waiting.Contains(f))
                    {
                        waiting.Add(f);
                        continue;
                    }
                    seen.Add(f);
                    act((T)f);
                    // When act leaves the dialog open it is closed here, so the ShowDialog call in
                    // the form under test returns.
                    if (f.Visible) f.Close();
                }
            };
            timer.Start();
        }

        public int Count
        {
            // Count is the number of dialogs acted on.
            get { return seen.Count; }
        }

        private static IEnumerable<Form> Forms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public void Dispose()
        {
            // After Dispose the polling stops, and a dialog opened later is not handled.
            timer.Stop();
            timer.Dispose();
        }
    }

    internal static class Grid
    {
        /// <summary>
        /// Presses and releases the left mouse button on a cell, as a user clicks it.
        /// </summary>
        public static void Click(C1FlexGridBase grid, int row, string col)
        {
            // ShowCell scrolls the cell into view so that GetCellRect gives its visible rectangle,
            // and the click lands on its centre.
            grid.ShowCell(row, grid.Cols[col].Index);
            Rectangle r = grid.GetCellRect(row, grid.Cols[col].Index);
            // For a cell at X 100 with width 60, Y 40 and height 20 the click point is (130, 50);
            // the same arguments go to OnMouseDown and then OnMouseUp as one click, so check-box
            // cells toggle as they would for a user.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            Ui.Call(grid, "OnMouseDown", e);
            Ui.Call(grid, "OnMouseUp", e);
        }

        /// <summary>
        /// Types a value into a cell through the grid's editor.
        /// </summary>
        public static void Type(C1FlexGridBase grid, int row, string col, string text)
        {
            // The assert makes a cell that cannot be edited fail the test instead of quietly
            // keeping its old value.
            Assert.True(grid.StartEditing(row, grid.Cols[col].Index));
            grid.Editor.Text = text;
            grid.FinishEditing();
        }

        public static string Text(C1FlexGridBase grid, int row, string col)
        {
            // An empty cell gives null instead of throwing, so callers can assert an empty row
            // with Assert.Null.
            object o = grid[row, col];
            return o == null ? null : o.ToString();
        }
    }

    public class Folder027Tests
    {
        private static Gy_MaterialTreeList OpenList(TestServer server)
        {
            // Login happens before the list is created.
            Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
            Gy_MaterialTreeList list = new Gy_MaterialTreeList();
            list.Show();
            return list;
        }

        private static void SelectNode(Gy_MaterialTreeList list, string path)
        {
            TreeNode node = list.treeView1.Nodes[0];
            // The path is split on '/' and each part matched exactly against the children of the
            // node before it, so "钢材(01)/管材(0102)" goes from the root to 钢材(01) and then to
            // 管材(0102).
            foreach (string text in path.Split('/')) node = Find(node.Nodes, text);
            list.treeView1.SelectedNode = node;
        }

        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes) if (n.Text == text) return n;
            // The exception carries the missing text, so a wrong path names the node that was not
            // found.
            throw new ArgumentException(text);
        }

        private static string Label(Form f)
        {
            // The LbCount label shows what the grid holds with its count, for example "管材(0102): 1
            // 条".
            return CommonFunction.FindControl(f, "LbCount").Text;
        }

        private static void Fill(Form f, string name, string text)
        {
            // Find searches nested containers too, and [0] throws when no control has that name.
            f.Controls.Find(name, true)[0].Text = text;
        }

        private static void Tick(Form f, string name, string handler)
        {
            ((InputCheckBox)f.Controls.Find(name, true)[0]).Checked = true;
            // The named handler is called after Checked is set, because that handler is where the
            // form responds to the box; null means no handler is called.
            if (handler != null) Ui.Call(f, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Clicks a toolbar button of the list.
        /// </summary>
        private static void Press(Gy_MaterialTreeList list, string button)
        {
            // The list's toolbar handler gets the named button, as a click on it would.
            Ui.Call(list, "BaseSettoolBar_ButtonClick", list.toolBarBase, new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(list, button)));
        }

        private static void Exit(Form f)
        {
            // ExitButton is sent to the form's toolbar handler, leaving a sub-dialog the way a
            // user does.
            Ui.Call(f, "toolBarBase_ButtonClick", null, new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(f, "ExitButton")));
        }

        private static DataTable Stored(string objectCode, string materialCode)
        {
            // The condition table has one row with MaterialCode, and a failed Execute fails the
            // test.
            DataTable dt = FrmList.NewQueryConditionTable();
            dt.Rows.Add(new object[] { "MaterialCode", materialCode });
            DataSet ds;
            Assert.True(FrmList.Execute(objectCode, new[] { dt }, out ds));
            return ds.Tables["BaseSetDataTable"];
        }

        [Fact]
        public void TreeShowsTheGroupsAndAGroupListsItsMaterials()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Gy_MaterialTreeList list = OpenList(server);
                TreeNode root = list.treeView1.Nodes[0];
                Assert.Equal("物料分类", root.Text);
                Assert.Equal(new[] { "板材(0101)", "管材(0102)" }, new[] { Find(root.Nodes, "钢材(01)").Nodes[0].Text, Find(root.Nodes, "钢材(01)").Nodes[1].Text });
                Assert.Equal("物料分类: 2 条", Label(list));
                SelectNode(list, "钢材(01)/管材(0102)");
                // A count of 2 is the header row plus the one material in 管材, M002.
                Assert.Equal(2, list.gridQuery1.Rows.Count);
                Assert.Equal("M002", Grid.Text(list.gridQuery1, 1, "MaterialCode"));
                Assert.Equal("DN50", Grid.Text(list.gridQuery1, 1, "Spec"));
                Assert.Equal("管材(0102): 1 条", Label(list));
                list.Close();
            }
        }

        [Fact]
        public void QueryDialogFindsMaterialsAndClosingItKeepsTheList()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Gy_MaterialTreeList list = OpenList(server);
                // The first query fills a name and confirms, so the grid shows only M001 and the
                // label reads "查询结果: 1 条".
                using (new OnDialog<Gy_MaterialQuery>(q =>
                {
                    Fill(q, "MaterialName", "冷轧钢板");
                    Ui.Call(q, "OkButton_Click", null, EventArgs.Empty);
                }))
                    Press(list, "QueryButton");
                Assert.Equal(2, list.gridQuery1.Rows.Count);
                Assert.Equal("M001", Grid.Text(list.gridQuery1, 1, "MaterialCode"));
                Assert.Equal("查询结果: 1 条", Label(list));
                // The second dialog is filled but not confirmed, and OnDialog then closes it; the
                // list still shows the earlier result.
                using (new OnDialog<Gy_MaterialQuery>(q => Fill(q, "MaterialCode", "M002")))
                    Press(list, "QueryButton");
                Assert.Equal("M001", Grid.Text(list.gridQuery1, 1, "MaterialCode"));
                list.Close();
            }
        }

        [Fact]
        public void NewMaterialIsSavedWithItsGradesPackagesAndUnitsAndTheFormIsReadyForTheNext()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Gy_MaterialTreeList list = OpenList(server);
                SelectNode(list, "钢材(01)/板材(0101)");
                // All four OnDialog handlers wrap the AddButton press, so they are active while
                // the card is open and catch the sub-dialogs that its buttons open inside its
                // modal loop.
                using (new OnDialog<Gy_MaterialGrade>(g =>
                {
                    GridInput grid = Ui.Field<GridInput>(g, "gridInputAddRow");
                    // The grade dialog already shows the card's code M003, which is the key its
                    // rows are stored under.
                    Assert.Equal("M003", g.Controls.Find("MaterialCode", true)[0].Text);
                    Grid.Type(grid, 1, "GradeCode", "A");
                    Grid.Type(grid, 1, "GradeName", "一等品");
                    // IsDefault is a check cell, so it is clicked rather than typed.
                    Grid.Click(grid, 1, "IsDefault");
                    Exit(g);
                }))
                using (new OnDialog<Gy_MaterialPackage>(p =>
                {
                    GridInput grid = Ui.Field<GridInput>(p, "gridInputAddRow");
                    Grid.Type(grid, 1, "PackageCode", "P1");
                    Grid.Type(grid, 1, "PackageName", "木托");
                    Exit(p);
                }))
                using (new OnDialog<Gy_MaterialUnit>(u =>
                {
                    GridInput grid = Ui.Field<GridInput>(u, "gridInputAddRow");
                    Grid.Type(grid, 1, "UnitCode", "03");
                    Grid.Type(grid, 1, "UnitName", "卷");
                    Grid.Type(grid, 1, "ConverRate", "5.2");
                    Exit(u);
                }))
                using (new OnDialog<Gy_MaterialEdit>(edit =>
                {
                    Fill(edit, "MaterialCode", "M003");
                    Fill(edit, "MaterialName", "热轧卷板");
                    Fill(edit, "Model", "3.0mm");
                    Fill(edit, "Sort", "0101");
                    Fill(edit, "PrimaryUnitName", "吨");
                    Tick(edit, "IsPurchase", null);
                    Ui.Call(edit, "_GradeButton_Click", null, EventArgs.Empty);
                    Ui.Call(edit, "_PackageButton_Click", null, EventArgs.Empty);
                    Ui.Call(edit, "_UnitButton_Click", null, EventArgs.Empty);
                    // The first save stores M003 and empties the inputs; the second is then
                    // refused with "物料编码不允许为空！" instead of storing M003 again.
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    // the inputs are empty again as on opening 新增, so saving again stores nothing twice
                    Assert.Equal("", edit.Controls.Find("MaterialName", true)[0].Text);
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                }))
                    Press(list, "AddButton");
                Assert.Equal(new[] { "保存完毕！", "物料编码不允许为空！" }, messages.Texts.ToArray());
                // M003 lands in row 2, after M001 in the same sort 板材.
                Assert.Equal("M003", Grid.Text(list.gridQuery1, 2, "MaterialCode"));
                Assert.Equal("3.0mm", Stored("Gy_Material_QueryOne", "M003").Rows[0]["Spec"]);
                DataTable grades = Stored("Gy_MaterialGrade_QueryAll", "M003");
                Assert.Equal("一等品", grades.Rows[0]["GradeName"]);
                Assert.Equal("True", grades.Rows[0]["IsDefault"].ToString());
                Assert.Equal("木托", Stored("Gy_MaterialPackage_QueryAll", "M003").Rows[0]["PackageName"]);
                Assert.Equal(5.2m, Convert.ToDecimal(Stored("Gy_MaterialUnit_QueryAll", "M003").Rows[0]["ConverRate"]));
                // M001 still has no grades, so the grade rows were stored under M003 only.
                Assert.Equal(0, Stored("Gy_MaterialGrade_QueryAll", "M001").Rows.Count);
                list.Close();
            }
        }

        [Fact]
        public void EditedMaterialReplacesItsRowAndKeepsItsOtherData()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Gy_MaterialTreeList list = OpenList(server);
                SelectNode(list, "钢材(01)/板材(0101)");
                list.gridQuery1.Row = 1;
                using (new OnDialog<Gy_MaterialEdit>(edit =>
                {
                    Assert.Equal("冷轧钢板", edit.Controls.Find("MaterialName", true)[0].Text);
                    Fill(edit, "MaterialName", "冷轧薄板");
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                }))
                    Press(list, "UpdateButton");
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());
                Assert.Equal("冷轧薄板", Grid.Text(list.gridQuery1, 1, "MaterialName"));
                DataTable stored = Stored("Gy_Material_QueryOne", "M001");
                Assert.Equal(1, stored.Rows.Count);
                // PlanPrice and DefaultWareHouseCode, which the test never changed, keep their
                // seeded values after the save, so the update does not blank them.
                Assert.Equal(4200m, Convert.ToDecimal(stored.Rows[0]["PlanPrice"]));
                Assert.Equal("01", stored.Rows[0]["DefaultWareHouseCode"]);
                list.Close();
            }
        }

        [Fact]
        public void DeletedMaterialLeavesTheListAndTheServer()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Gy_MaterialTreeList list = OpenList(server);
                SelectNode(list, "钢材(01)/板材(0101)");
                list.gridQuery1.Row = 1;
                messages.Answer = DialogResult.Yes;
                Press(list, "DelButton");
                Assert.Equal(new[] { "是否删除当前记录？" }, messages.Texts.ToArray());
                // A count of 1 leaves only the header row.
                Assert.Equal(1, list.gridQuery1.Rows.Count);
                Assert.Equal(0, Stored("Gy_Material_QueryOne", "M001").Rows.Count);
                list.Close();
            }
        }

        /// <summary>
        /// Each save is refused for one reason at a time, in the order the card checks them, and
        /// the card moves to the tab page that holds the field at fault.
        /// </summary>
        [Fact]
        public void SaveRefusesEachMissingOrConflictingEntryOnItsOwnPage()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_MaterialEdit edit = new Gy_MaterialEdit();
                edit.OperationState = 0;
                edit.Show();
                Crownwood.Magic.Controls.TabControl tab = (Crownwood.Magic.Controls.TabControl)edit.FindControl("SSTab");
                Fill(edit, "MaterialCode", "M009");
                Fill(edit, "Sort", "02");
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                Fill(edit, "MaterialName", "焊丝");
                Tick(edit, "IsCharge", "_InputCheckBoxButtonCharge_Click");
                // Page 2 is selected first so that the jump back to page 0, where ChargeSort sits,
                // can be seen.
                tab.SelectedIndex = 2;
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                Assert.Equal(0, tab.SelectedIndex);
                ((InputComboBox)edit.FindControl("ChargeSort")).Value = "02";
                Tick(edit, "DiffFlag", "_InputCheckBoxButtonDiff_Click");
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                // The missing DiffSortCode is on page 1.
                Assert.Equal(1, tab.SelectedIndex);
                Fill(edit, "DiffSortCode", "D1");
                // A plan material equal to the material's own code is refused.
                Fill(edit, "PlanSortMaterialCode", "M009");
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                Fill(edit, "PlanSortMaterialCode", "");
                Tick(edit, "IsPonderation", "_InputCheckBoxButtonPonderation_Click");
                // Ticking IsPonderation fills PonderationRate with "1000", and emptying it makes
                // the rate missing for the next save.
                Assert.Equal("1000", edit.FindControl("PonderationRate").Text);
                Fill(edit, "PonderationRate", "");
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                Fill(edit, "PonderationRate", "500");
                // With a rate of 500 every check passes, and the row is stored with ChargeSort
                // "02" and PonderationRate 500.
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                Assert.Equal(new[]
                {
                    "物料名称不允许为空！",
                    "物料属性为费用时,费用分类不能为空！",
                    "物料差异率按分类计算时,差异分类不能为空！",
                    "计划类物料不可以选择本身！",
                    "物料过磅管理时,换算率不能为空！",
                    "保存完毕！"
                }, messages.Texts.ToArray());
                DataRow stored = Stored("Gy_Material_QueryOne", "M009").Rows[0];
                Assert.Equal("02", stored["ChargeSort"]);
                Assert.Equal(500m, Convert.ToDecimal(stored["PonderationRate"]));
                edit.Close();
            }
        }

        [Fact]
        public void NoMaterialPropertyIsRefusedAndUntickingClearsTheDependentFields()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_MaterialEdit edit = new Gy_MaterialEdit();
                edit.OperationState = 0;
                edit.Show();
                Fill(edit, "MaterialCode", "M009");
                Fill(edit, "MaterialName", "焊丝");
                Fill(edit, "Sort", "02");
                Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "物料属性至少选择一个！" }, messages.Texts.ToArray());
                Tick(edit, "DiffFlag", "_InputCheckBoxButtonDiff_Click");
                Fill(edit, "DiffSortCode", "D1");
                ((InputCheckBox)edit.FindControl("DiffFlag")).Checked = false;
                // Unticking DiffFlag and calling its handler clears DiffSortCode and makes it
                // read-only; ChargeSort and PonderationRate stay locked because their boxes were
                // never ticked.
                Ui.Call(edit, "_InputCheckBoxButtonDiff_Click", null, EventArgs.Empty);
                Assert.Equal("", edit.FindControl("DiffSortCode").Text);
                Assert.True(((MyInputText)edit.FindControl("DiffSortCode")).ReadOnly);
                Assert.False(edit.FindControl("ChargeSort").Enabled);
                Assert.True(((MyInputText)edit.FindControl("PonderationRate")).ReadOnly);
                edit.Close();
            }
        }

        [Fact]
        public void BrowsingIsReadOnlyAndAGoneRecordBlocksSaving()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Gy_MaterialTreeList list = OpenList(server);
                SelectNode(list, "钢材(01)/板材(0101)");
                list.gridQuery1.Row = 1;
                bool saveEnabled = true, gridEditable = true, delEnabled = true;
                // The grade handler wraps the same press as the card's handler, so it catches the
                // grade dialog opened from the browsed card; results go into locals because the
                // asserts run after both dialogs have closed.
                using (new OnDialog<Gy_MaterialGrade>(g =>
                {
                    gridEditable = Ui.Field<GridInput>(g, "gridInputAddRow").AllowEditing;
                    delEnabled = Ui.Field<ToolBarButton>(g, "DelButton").Enabled;
                }))
                using (new OnDialog<Gy_MaterialEdit>(edit =>
                {
                    saveEnabled = edit.SaveButton.Enabled;
                    Ui.Call(edit, "_GradeButton_Click", null, EventArgs.Empty);
                }))
                    Press(list, "BrowseButton");
                Assert.False(saveEnabled);
                Assert.False(gridEditable);
                Assert.False(delEnabled);

                DataTable key = FrmList.NewQueryConditionTable();
                key.Rows.Add(new object[] { "MaterialCode", "M001" });
                DataSet ds;
                // M001 is deleted on the server while the list still shows it, so the card that
                // UpdateButton opens finds no record, reports "当前记录已被删除！" and keeps save disabled.
                Assert.True(FrmList.Execute("Gy_Material_Delete", new[] { key }, out ds));
                using (new OnDialog<Gy_MaterialEdit>(edit => saveEnabled = edit.SaveButton.Enabled))
                    Press(list, "UpdateButton");
                Assert.Equal(new[] { "当前记录已被删除！" }, messages.Texts.ToArray());
                Assert.False(saveEnabled);
                list.Close();
            }
        }

        [Fact]
        public void OnlyOneGradeIsDefaultAndDeletedRowsLeaveTheServer()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_MaterialGrade g = new Gy_MaterialGrade();
                g.QueryConditionCodeText = "M001";
                g.Show();
                GridInput grid = Ui.Field<GridInput>(g, "gridInputAddRow");
                Grid.Type(grid, 1, "GradeCode", "A");
                // Row 1 is made the default here; clicking IsDefault on row 2 later leaves row 1
                // as the only default, and the IsNotConformity click on row 3 after row 2's does
                // not set it.
                Grid.Click(grid, 1, "IsDefault");
                Grid.Type(grid, 2, "GradeCode", "B");
                Grid.Click(grid, 2, "IsDefault");
                Grid.Click(grid, 2, "IsNotConformity");
                Grid.Type(grid, 3, "GradeCode", "C");
                Grid.Click(grid, 3, "IsNotConformity");
                Assert.Equal("True", Grid.Text(grid, 1, "IsDefault"));
                Assert.NotEqual("True", Grid.Text(grid, 2, "IsDefault"));
                Assert.NotEqual("True", Grid.Text(grid, 3, "IsNotConformity"));
                // Only two rows are stored at this point, while row 3 is still being edited.
                Assert.Equal(2, Stored("Gy_MaterialGrade_QueryAll", "M001").Rows.Count);
                // The first delete acts on the current row 3 (C), and the second on row 1 (A), so
                // B moves up to row 1, row 2 is empty and only B remains on the server.
                Ui.Call(g, "DeleteRowOperation");
                grid.Row = 1;
                Ui.Call(g, "DeleteRowOperation");
                Assert.Equal("B", Grid.Text(grid, 1, "GradeCode"));
                Assert.Null(Grid.Text(grid, 2, "GradeCode"));
                DataTable stored = Stored("Gy_MaterialGrade_QueryAll", "M001");
                Assert.Equal(1, stored.Rows.Count);
                Assert.Equal("B", stored.Rows[0]["GradeCode"]);
                g.Close();
            }
        }
    }
}
