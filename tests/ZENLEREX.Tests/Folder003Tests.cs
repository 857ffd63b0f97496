/*
 * Covers the month plan change bill against a test server: entering lines, saving, editing and
 * quitting the edit, checking and abandoning the check, deleting, and how amount, price and money
 * recompute one another. Open creates the bill in add state under the desktop that FtSteps
 * provides. FtSteps.Cell types into grid cells, Click presses buttons, and Stored queries the
 * server for what was saved. This lets each test compare the form with the stored rows.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder003Tests
    {
        /// <summary>
        /// The bill as the menu opens it: in add state, as a child of the desktop.
        /// </summary>
        private static Ft_MonthPlanChangeBill Open()
        {
            Ft_MonthPlanChangeBill bill = new Ft_MonthPlanChangeBill();
            // State 0 is set before Show, and the first test reads a new MonthPlanCode right after
            // Open.
            bill.OperationState = 0;
            bill.MdiParent = FtSteps.Desktop();
            bill.Show();
            return bill;
        }

        [Fact]
        public void MonthPlanChangeBillIsEnteredSavedAndBrowsed()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Ft_MonthPlanChangeBill bill = Open();
                Assert.StartsWith("6264202612", bill.FindControl("MonthPlanCode").Text);
                GridInput grid = (GridInput)bill.FindControl("Grid");
                FtSteps.Cell(grid, 1, "MaterialCode", "M001");
                FtSteps.Cell(grid, 1, "PlanAmount", "12");
                FtSteps.Cell(grid, 1, "PlanPrice", "3.5");
                FtSteps.Cell(grid, 2, "MaterialCode", "M002");
                FtSteps.Cell(grid, 2, "PlanAmount", "100");
                // A successful save leaves the bill in state 2.
                FtSteps.Click(bill, "SaveButton");
                Assert.Equal(2, bill.OperationState);

                FtSteps.Click(bill, "UpdateButton");
                FtSteps.Cell(grid, 1, "PlanAmount", "20");
                FtSteps.Click(bill, "QuitButton");
                Assert.Equal("冷轧钢板", grid[1, "MaterialName"]);
                Assert.Equal(12m, Convert.ToDecimal(grid[1, "PlanAmount"]));
                Assert.Equal(8500m, Convert.ToDecimal(grid[2, "PlanMoney"]));
                // Two sub rows are stored under the bill's MonthPlanMainID, one for each entered
                // line.
                Assert.Equal(2, FtSteps.Stored("Ft_MonthPlanChange_QueryOne", "MonthPlanMainID", bill.FindControl("MonthPlanMainID").Text, "BillSubDataTable").Rows.Count);
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void CheckedBillRefusesEditAndDeleteUntilTheCheckIsAbandoned()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Ft_MonthPlanChangeBill bill = Open();
                FtSteps.Cell((GridInput)bill.FindControl("Grid"), 1, "MaterialCode", "M002");
                FtSteps.Cell((GridInput)bill.FindControl("Grid"), 1, "PlanAmount", "5");
                FtSteps.Click(bill, "SaveButton");
                string id = bill.FindControl("MonthPlanMainID").Text;
                // After checking, Update and Delete are both refused. The bill stays in state 2,
                // and its main row is still stored.
                FtSteps.Click(bill, "CheckButton");
                Assert.Equal("张三", bill.FindControl("CheckerName").Text);
                FtSteps.Click(bill, "UpdateButton");
                FtSteps.Click(bill, "DelButton");
                Assert.Equal(2, bill.OperationState);
                Assert.Single(FtSteps.Stored("Ft_MonthPlanChange_QueryOne", "MonthPlanMainID", id, "BillMainDataTable").Rows);

                // Once the check is abandoned, the confirmed delete adds its question as the third
                // message. It removes the stored main row and empties MonthPlanCode.
                FtSteps.Click(bill, "AbandonCheckButton");
                Assert.Equal(string.Empty, bill.FindControl("CheckerName").Text);
                messages.Answer = DialogResult.Yes;
                FtSteps.Click(bill, "DelButton");
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！", "是否删除当前单据？" }, messages.Texts.ToArray());
                Assert.Empty(FtSteps.Stored("Ft_MonthPlanChange_QueryOne", "MonthPlanMainID", id, "BillMainDataTable").Rows);
                Assert.Equal(string.Empty, bill.FindControl("MonthPlanCode").Text);
            }
        }

        [Fact]
        public void LineAmountAndPlanPriceFollowEachOther()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                GridInput grid = (GridInput)Open().FindControl("Grid");
                // Money is amount times price: 12 × 3.5 = 42. Entering money 54 recomputes the
                // price as 54 / 12 = 4.5. With an amount of 0, money is emptied, and entering
                // money 10 then leaves the price empty instead of dividing by zero.
                FtSteps.Cell(grid, 1, "PlanAmount", "12");
                FtSteps.Cell(grid, 1, "PlanPrice", "3.5");
                Assert.Equal(42m, Convert.ToDecimal(grid[1, "PlanMoney"]));
                FtSteps.Cell(grid, 1, "PlanMoney", "54");
                Assert.Equal(4.5m, Convert.ToDecimal(grid[1, "PlanPrice"]));
                FtSteps.Cell(grid, 1, "PlanAmount", "0");
                Assert.Null(grid[1, "PlanMoney"]);
                FtSteps.Cell(grid, 1, "PlanMoney", "10");
                Assert.Null(grid[1, "PlanPrice"]);
            }
        }
    }
}
