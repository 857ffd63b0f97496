/*
 * Exercises the purchase plan list in its plain and handling modes, the plan bill opened from it,
 * the dialogs the handling mode uses to allot, release and split lines, and the requirement
 * summary editor. CgPlan gathers the steps the tests share: showing a list in a given state under
 * a desktop and querying it, ticking a row the way a click does, reading a cell as text, and
 * adding and saving a plan from the list. The state has to be set before Show, and a query has to
 * run before any rows can be read or ticked. Dialog answers are registered with Ui.When before the
 * press that opens the dialog.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Cg;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Purchase plans: the plan lists and their steps.
    /// </summary>
    internal static class CgPlan
    {
        /// <summary>
        /// Logs in as 001 and opens the list in the given state ("01" plans, "02" handling) on a desktop, queried without conditions.
        /// </summary>
        public static Cg_PlanList List(TestServer server, string state, out Form desktop)
        {
            Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
            desktop = Ui.Desktop();
            Cg_PlanList list = new Cg_PlanList();
            // State "01" shows the list without the Select column, and "02" shows that column so
            // rows can be ticked.
            list.sPlanListState = state;
            list.MdiParent = desktop;
            list.Show();
            // The list is queried once here, so callers can read rows straight away.
            Query(list);
            return list;
        }

        public static void Query(Cg_PlanList list)
        {
            // Accepting the condition dialog unchanged runs the query with no conditions.
            Ui.When<Cg_PlanQc>(qc => qc.OkButton.PerformClick());
            Ui.Toolbar(list, "QueryButton");
        }

        /// <summary>
        /// Ticks the list's row as a user clicks its 选择 cell.
        /// </summary>
        public static void Tick(Cg_PlanList list, int row)
        {
            // The click handler acts on the grid's current cell, so the row and the Select column
            // are made current first.
            list.gridQuery1.Row = row;
            list.gridQuery1.Col = list.gridQuery1.Cols["Select"].Index;
            Ui.Call(list, "gridBaseSetQuery_Click", list.gridQuery1, EventArgs.Empty);
        }

        public static string Cell(Cg_PlanList list, int row, string column)
        {
            object o = list.gridQuery1[row, column];
            // Empty cells read as "", which lets tests compare them against an empty string.
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// A new plan added from the list: material M002, quantity 200, saved.
        /// </summary>
        public static Cg_PlanBill NewPlan(Form desktop, Cg_PlanList list)
        {
            Ui.Toolbar(list, "AddButton");
            // Add does not return the new bill; it becomes the desktop's active child.
            Cg_PlanBill bill = (Cg_PlanBill)desktop.ActiveMdiChild;
            XsAct.Cell(XsAct.Grid(bill), 1, "MaterialCode", "M002");
            XsAct.Cell(XsAct.Grid(bill), 1, "Quantity", "200");
            Ui.Toolbar(bill, "SaveButton");
            return bill;
        }
    }

    /// <summary>
    /// Every test starts its own server, so each sees the same data: two plans with a plain query,
    /// the quoted plan being the second row.
    /// </summary>
    public class Folder016Tests
    {
        [Fact]
        public void MenuMethodsOpenThePlanListAndThePlanHandlingList()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // The menu methods show the list without returning it, so the most recently opened
                // form is taken.
                new Cg_PlanListShow().PlanList();
                Cg_PlanList list = (Cg_PlanList)Application.OpenForms[Application.OpenForms.Count - 1];
                Assert.Equal("采购计划列表", list.Text);
                Assert.False(list.gridQuery1.Cols["Select"].Visible);
                CgPlan.Query(list);
                // The three rows are the header row and two plans.
                Assert.Equal(3, list.gridQuery1.Rows.Count);
                Assert.Equal("11102026110001", CgPlan.Cell(list, 2, "PlanCode"));
                Assert.Equal("镀锌钢管", CgPlan.Cell(list, 2, "MaterialName"));
                list.Close();
                new Cg_PlanListShow().PlanDeal();
                list = (Cg_PlanList)Application.OpenForms[Application.OpenForms.Count - 1];
                Assert.Equal("采购计划处理", list.Text);
                Assert.True(list.gridQuery1.Cols["Select"].Visible);
                list.Close();
            }
        }

        [Fact]
        public void NewPlanIsPricedSavedCheckedAndListed()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Form desktop;
                Cg_PlanList list = CgPlan.List(server, "01", out desktop);
                Cg_PlanBill bill = CgPlan.NewPlan(desktop, list);
                // Material M002 gets plan price 85, so 200 × 85 = 17000.
                Assert.Equal(85m, Convert.ToDecimal(XsAct.Grid(bill)[1, "PlanPrice"]));
                Assert.Equal(17000m, Convert.ToDecimal(XsAct.Grid(bill)[1, "PlanMoneyBb"]));
                Assert.Equal(2, bill.OperationState);
                // The first plan saved on a fresh server takes the sequence ending in 0001.
                Assert.Equal("11102026120001", XsAct.Text(bill, "PlanCode"));
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("张三", XsAct.Text(bill, "CheckerName"));
                Ui.Toolbar(bill, "UpdateButton");
                Assert.Equal(new[] { "当前单据已审核,不能修改！" }, messages.Texts.ToArray());
                bill.Close();
                // After Refresh the new, checked plan appears as a third data row, which makes
                // four rows with the header. The CheckerName column is shown.
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal(4, list.gridQuery1.Rows.Count);
                Assert.Equal("11102026120001", CgPlan.Cell(list, 3, "PlanCode"));
                Assert.Equal("张三", CgPlan.Cell(list, 3, "CheckerName"));
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);
                desktop.Close();
            }
        }

        [Fact]
        public void PlanBillShowsTheCurrentStockOfTheLinesMaterial()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_PlanList list = CgPlan.List(server, "01", out desktop);
                Cg_PlanBill bill = CgPlan.NewPlan(desktop, list);
                XsAct.Grid(bill).Row = 1;
                // The stock list is for the current row's material and is taken as the newest open
                // form. It has one data row, with quantity 420.
                Ui.Toolbar(bill, "CgNowQuanButton");
                Cg_NowQuantityList stock = (Cg_NowQuantityList)Application.OpenForms[Application.OpenForms.Count - 1];
                Assert.Equal(2, stock.gridQuery1.Rows.Count);
                Assert.Equal(420m, Convert.ToDecimal(stock.gridQuery1[1, "NowQuantity"]));
                stock.Close();
                desktop.Close();
            }
        }

        [Fact]
        public void CheckedPlanIsClosedAndOpened()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_PlanList list = CgPlan.List(server, "01", out desktop);
                // Row 1 is an existing plan that is already checked, so Browse opens it with Close
                // enabled.
                list.gridQuery1.Row = 1;
                Ui.Toolbar(list, "BrowseButton");
                Cg_PlanBill bill = (Cg_PlanBill)desktop.ActiveMdiChild;
                Assert.Equal("11102026110001", XsAct.Text(bill, "PlanCode"));
                Assert.True(XsAct.Enabled(bill, "CloseButton"));
                Ui.Toolbar(bill, "CloseButton");
                Assert.Equal("2", XsAct.Text(bill, "ClosedownFlag"));
                // While the plan is closed, its check cannot be abandoned.
                Assert.False(XsAct.Enabled(bill, "AbandonCheckButton"));
                Ui.Toolbar(bill, "OpenButton");
                Assert.Equal("0", XsAct.Text(bill, "ClosedownFlag"));
                Assert.True(XsAct.Enabled(bill, "CloseButton"));
                desktop.Close();
            }
        }

        [Fact]
        public void TickedLineIsGivenASupplierABuyerAndAPurchaseMode()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Form desktop;
                Cg_PlanList list = CgPlan.List(server, "02", out desktop);
                // Pressed with nothing ticked, so it only shows the first message.
                Ui.Toolbar(list, "SupplyAllotButton");
                // Row 2 holds material M002. Row 1 is left unticked, which is why it has no
                // supplier at the end.
                CgPlan.Tick(list, 2);
                Ui.When<Cg_SupplyAllotSingle>(d =>
                {
                    Assert.Equal("M002", XsAct.Grid(d)[1, "MaterialCode"]);
                    XsAct.Type(d, "SupplierCode", "S002");
                    Ui.Toolbar(d, "SaveButton");
                });
                Ui.Toolbar(list, "SupplyAllotButton");
                // The release dialog refuses a save while the buyer is empty, then saves once P002
                // is entered.
                Ui.When<Cg_PlanXiada>(d =>
                {
                    Ui.Toolbar(d, "SaveButton");
                    XsAct.Type(d, "PersonCode", "P002");
                    Ui.Toolbar(d, "SaveButton");
                });
                Ui.Toolbar(list, "xdaButton");
                // The purchase mode is chosen in the combo box by its value, "02".
                Ui.When<Cg_PlanStockMode>(d =>
                {
                    ((InputComboBox)d.FindControl("StockMode")).SelectedValue = "02";
                    d.SaveButton.PerformClick();
                });
                Ui.Toolbar(list, "fshiButton");
                // After Refresh, row 2 carries the supplier, the buyer, the purchase mode and the
                // sender's name.
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal("S002", CgPlan.Cell(list, 2, "SupplierCode"));
                Assert.Equal("P002", CgPlan.Cell(list, 2, "PersonCode"));
                Assert.Equal("张三", CgPlan.Cell(list, 2, "SenderName"));
                Assert.Equal("02", CgPlan.Cell(list, 2, "StockMode"));
                Assert.Equal("", CgPlan.Cell(list, 1, "SupplierCode"));
                // The five texts, in order: the empty allot, the saved allot, the missing buyer,
                // the saved release and the saved purchase mode.
                Assert.Equal(new[] { "请先选中需要分配的采购计划！", "分配保存成功！", "\"业务员\"不能为空！", "下达保存成功！", "保存完毕！" },
                    messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void LineIsSplitAmongSuppliersOnlyWhenTheQuantitiesAddUp()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Form desktop;
                Cg_PlanList list = CgPlan.List(server, "02", out desktop);
                // After qxuanButton, Analyze finds more than one ticked line and refuses.
                // qxiaoButton is pressed before row 2 is ticked on its own.
                Ui.Toolbar(list, "qxuanButton");
                Ui.Toolbar(list, "AnalyzeButton");
                Ui.Toolbar(list, "qxiaoButton");
                CgPlan.Tick(list, 2);
                Ui.When<Cg_SupplyAllotMulti>(d =>
                {
                    // The ticked line has 500 to split among suppliers.
                    Assert.Equal("500", d.FindControl("AllotQuantity").Text);
                    GridInput grid = XsAct.Grid(d);
                    XsAct.Cell(grid, 1, "SupplierCode", "S001");
                    XsAct.Cell(grid, 1, "Quantity", "300");
                    XsAct.Cell(grid, 2, "SupplierCode", "S002");
                    XsAct.Cell(grid, 2, "Quantity", "150");
                    // The first save is refused because 300 + 150 = 450 falls short of 500. After
                    // row 2 is raised to 200 the parts make 500, and the save succeeds.
                    Ui.Toolbar(d, "SaveButton");
                    XsAct.Cell(grid, 2, "Quantity", "200");
                    Ui.Toolbar(d, "SaveButton");
                });
                Ui.Toolbar(list, "AnalyzeButton");
                Assert.Equal(new[] { "只能选中一条分录进行采购计划分解！", "分解前后的计划数量之和不等于可分解数量！", "分解保存成功！" },
                    messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void UncheckedLineCannotBeTicked()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_PlanList list = CgPlan.List(server, "01", out desktop);
                // The plan saved here is never checked, and it becomes row 3 of the handling list.
                CgPlan.NewPlan(desktop, list).Close();
                list.Close();
                list = new Cg_PlanList();
                list.sPlanListState = "02";
                list.MdiParent = desktop;
                list.Show();
                CgPlan.Query(list);
                // Ticking the unchecked row 3 leaves Select empty, while the checked row 1 takes
                // True.
                CgPlan.Tick(list, 3);
                Assert.Equal("", CgPlan.Cell(list, 3, "Select"));
                CgPlan.Tick(list, 1);
                Assert.Equal("True", CgPlan.Cell(list, 1, "Select"));
                desktop.Close();
            }
        }

        [Fact]
        public void RequirementSummaryKeepsTheDetainedQuantity()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cg_PlanSumEdit edit = new Cg_PlanSumEdit();
                edit.sPlanSumMainID = "8661";
                edit.Show();
                // The grid and the buttons are private, so they are reached through Ui.Field.
                // Toolbar presses are made by calling the handler with event args built from the
                // button.
                GridInput grid = Ui.Field<GridInput>(edit, "gridInputAddRow");
                Assert.Equal("M001", grid[1, "MaterialCode"]);
                // DetainQuan is typed only after the Detain press.
                Ui.Call(edit, "toolBarBase_ButtonClick", edit.toolBarBase, new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(edit, "DetainButton")));
                XsAct.Cell(grid, 2, "DetainQuan", "50");
                Ui.Call(edit, "toolBarBase_ButtonClick", edit.toolBarBase, new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(edit, "SaveButton")));
                edit.Close();
                // Reopening the same summary id loads it again, so the 50 read back is the stored
                // value.
                edit = new Cg_PlanSumEdit();
                edit.sPlanSumMainID = "8661";
                edit.Show();
                Assert.Equal(50m, Convert.ToDecimal(Ui.Field<GridInput>(edit, "gridInputAddRow")[2, "DetainQuan"]));
                Assert.Equal(new[] { "保存成功！" }, messages.Texts.ToArray());
                edit.Close();
            }
        }
    }
}
