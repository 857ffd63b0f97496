/*
 * Drives the purchase order form, and the pickers, dialogs and lists reached from it, against a
 * test server, checking what a user would see after each step. CgOrder supplies the two shared
 * starting points: Open logs in and shows an empty order inside a desktop form, and SavedFromPlan
 * builds on it to save an order quoted from a plan line. Each test runs inside its own TestServer
 * and a Messages scope, which collects the message box texts shown along the way, and both are
 * disposed when the test ends. The answer to any dialog is registered with Ui.When before the
 * press that opens that dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Cg;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Purchase orders: the order as the menu opens it, and its steps.
    /// </summary>
    internal static class CgOrder
    {
        /// <summary>
        /// Logs in as 001 and opens a new order on a desktop, as the menu entry does (OperationState=0 before Show).
        /// </summary>
        public static Cg_OrderBill Open(TestServer server, out Form desktop)
        {
            // The assertion stops the test at the login, before any form is created.
            Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
            desktop = Ui.Desktop();
            Cg_OrderBill bill = new Cg_OrderBill();
            // Set before Show. Throughout these tests, 0 is a new, unsaved order and 2 is a saved
            // one.
            bill.OperationState = 0;
            // The bill is an MDI child of the desktop, so when a test closes the desktop at its
            // end, WinForms closes the bill too.
            bill.MdiParent = desktop;
            bill.Show();
            return bill;
        }

        /// <summary>
        /// A new order of supplier S001 quoting the M001 line of plan 11102026110001 at the tax-inclusive price 4600 and rate 0.13, saved.
        /// </summary>
        public static Cg_OrderBill SavedFromPlan(TestServer server, out Form desktop)
        {
            Cg_OrderBill bill = Open(server, out desktop);
            XsAct.Type(bill, "SupplierCode", "S001");
            // Registered before PlanButton_Click opens the picker. The handler narrows the plan
            // lines to material M001 and takes every line listed.
            Ui.When<Cg_OrderReferPlanDsc>(pick =>
            {
                pick.FindControl("MaterialCode").Text = "M001";
                XsAct.PickAll(pick);
            });
            // The private click handler is called by name with a null sender, in place of a real
            // button click.
            Ui.Call(bill, "PlanButton_Click", null, EventArgs.Empty);
            // The rate is entered before the tax-inclusive price so the line is computed with
            // both. The quoted quantity of 30 yields the amounts the first test checks.
            XsAct.Cell(XsAct.Grid(bill), 1, "TaxRate", "0.13");
            XsAct.Cell(XsAct.Grid(bill), 1, "TaxPriceYb", "4600");
            // Saving through the toolbar assigns the order code and moves the bill to
            // OperationState 2.
            Ui.Toolbar(bill, "SaveButton");
            return bill;
        }
    }

    /// <summary>
    /// Every test starts a fresh TestServer, so the same codes and sequence numbers come back in
    /// each test. For example, the first new order always ends in 0001.
    /// </summary>
    public class Folder015Tests
    {
        [Fact]
        public void OrderQuotedFromAPlanIsSavedWithItsAmounts()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.SavedFromPlan(server, out desktop);
                GridInput grid = XsAct.Grid(bill);
                // An empty list shows that quoting and saving raised no warning or refusal.
                Assert.Empty(messages.Texts);
                Assert.Equal(2, bill.OperationState);
                Assert.Equal("11302026120001", XsAct.Text(bill, "OrderCode"));
                Assert.Equal("11102026110001", XsAct.Text(bill, "PlanCode"));
                Assert.Equal("2026-12-14", XsAct.Text(bill, "BillDate"));
                // Saving does not check the order, so the checker is still blank.
                Assert.Equal("", XsAct.Text(bill, "CheckerName"));
                // Neither the supplier material code nor the quantity was typed; both come over
                // with the quoted plan line.
                Assert.Equal("AG-LZ10", grid[1, "SupMaterialCode"]);
                Assert.Equal(30m, Convert.ToDecimal(grid[1, "Quantity"]));
                // Traced: 30 × 4600 = 138000 tax-inclusive. Net is 138000 / 1.13 = 122123.893…,
                // held at two places as 122123.89. Tax is the remainder, 138000 − 122123.89 =
                // 15876.11, so net plus tax gives back the inclusive total exactly.
                Assert.Equal(138000m, Convert.ToDecimal(grid[1, "MoneyTotalYb"]));
                Assert.Equal(122123.89m, Convert.ToDecimal(grid[1, "MoneyYb"]));
                Assert.Equal(15876.11m, Convert.ToDecimal(grid[1, "TaxMoneyYb"]));
                desktop.Close();
            }
        }

        [Fact]
        public void OrderQuotedFromAQuotationApprovalTakesItsSupplierAndPrices()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.Open(server, out desktop);
                // XsAct.PickAll is passed as the handler itself, so the quotation picker takes
                // every line it lists, with no filter.
                Ui.When<Cg_OrderReferConfirmDsc>(XsAct.PickAll);
                Ui.Call(bill, "ConfirmButton_Click", null, EventArgs.Empty);
                // Quoting a quotation approval fills the header from it, including its code and
                // the supplier's name, and also the line prices.
                Assert.Equal("XJ202612001", XsAct.Text(bill, "ConfirmCode"));
                Assert.Equal("北方钢管厂", XsAct.Text(bill, "SupplierName"));
                Assert.Equal(28815m, Convert.ToDecimal(XsAct.Grid(bill)[1, "MoneyTotalBb"]));
                Assert.Equal(85m, Convert.ToDecimal(XsAct.Grid(bill)[1, "PriceYb"]));
                desktop.Close();
            }
        }

        [Fact]
        public void CurrencyCheckFillsTheRateAndLocksItForTheStandardCurrency()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.Open(server, out desktop);
                // Both fields are blanked so the check must fill them again, instead of leaving
                // the values the form opened with.
                bill.FindControl("AccRate").Text = "";
                bill.FindControl("StandardFlag").Text = "";
                // The private check is called by name. With no foreign currency entered it sets
                // rate 1 and standard flag 1, and locks the rate.
                Ui.Call(bill, "ExecuteJuageOjbectSql");
                Assert.Equal("1", XsAct.Text(bill, "AccRate"));
                Assert.Equal("1", XsAct.Text(bill, "StandardFlag"));
                Assert.True(((MyInputText)bill.FindControl("AccRate")).ReadOnly);
                // Typing a currency runs the check again. For USD the rate becomes 7.1 and the
                // field becomes editable.
                XsAct.Type(bill, "ForeignCurrCode", "USD");
                Assert.Equal("7.1", XsAct.Text(bill, "AccRate"));
                Assert.False(((MyInputText)bill.FindControl("AccRate")).ReadOnly);
                desktop.Close();
            }
        }

        [Fact]
        public void CheckAsksAboutHistoryPricesOnlyWhenTheServerHasSome()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.SavedFromPlan(server, out desktop);
                // First attempt: the history price dialog lists an earlier order, and Cancel stops
                // the check, so the checker stays blank.
                Ui.When<Cg_OrderHistoryPriceList>(h =>
                {
                    Assert.Equal("11302026110001", h.gridQuery1[1, "OLDORDERCODE"]);
                    Ui.Toolbar(h, "CancleButton");
                });
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("", XsAct.Text(bill, "CheckerName"));
                // Second attempt: OK on the same dialog lets the check go through.
                Ui.When<Cg_OrderHistoryPriceList>(h => Ui.Toolbar(h, "OkButton"));
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("张三", XsAct.Text(bill, "CheckerName"));
                // A checked order offers Close, but Check is no longer available.
                Assert.True(XsAct.Enabled(bill, "CloseButton"));
                Assert.False(XsAct.Enabled(bill, "CheckButton"));
                // A new order for S002 and material M002 is saved and checked with no dialog
                // handler registered. This covers the case where the server has no earlier prices
                // to show.
                Ui.Toolbar(bill, "AddButton");
                XsAct.Type(bill, "SupplierCode", "S002");
                XsAct.Cell(XsAct.Grid(bill), 1, "MaterialCode", "M002");
                XsAct.Cell(XsAct.Grid(bill), 1, "Quantity", "10");
                Ui.Toolbar(bill, "SaveButton");
                // The second order saved on this server takes the next sequence number.
                Assert.Equal("11302026120002", XsAct.Text(bill, "OrderCode"));
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("张三", XsAct.Text(bill, "CheckerName"));
                desktop.Close();
            }
        }

        [Fact]
        public void CheckedOrderRefusesEditingAndDeletionButIsChangedClosedAndOpened()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.SavedFromPlan(server, out desktop);
                Ui.When<Cg_OrderHistoryPriceList>(h => Ui.Toolbar(h, "OkButton"));
                Ui.Toolbar(bill, "CheckButton");
                // On a checked order, Update and Delete each show only a refusal. These are the
                // first two texts asserted at the end.
                Ui.Toolbar(bill, "UpdateButton");
                Ui.Toolbar(bill, "DelButton");
                // BGengButton still lets the quantity of a checked order be edited and saved.
                Ui.Toolbar(bill, "BGengButton");
                XsAct.Cell(XsAct.Grid(bill), 1, "Quantity", "25");
                Ui.Toolbar(bill, "SaveButton");
                Assert.Equal(25m, Convert.ToDecimal(XsAct.Grid(bill)[1, "Quantity"]));
                // The amount is recomputed from the unchanged tax-inclusive price: 25 × 4600 =
                // 115000.
                Assert.Equal(115000m, Convert.ToDecimal(XsAct.Grid(bill)[1, "MoneyTotalYb"]));
                Assert.Equal("张三", XsAct.Text(bill, "ChangerName"));
                // The close dialog opens on this bill's code. A reason is entered and saved; that
                // reason is shown on the bill afterwards.
                Ui.When<Cg_OrderBillClose>(d =>
                {
                    Assert.Equal("11302026120001", d.FindControl("OrderCode").Text);
                    ((MyInputText)d.FindControl("CloseReason")).TextBoxText = "供应商停产";
                    d.SaveButton.PerformClick();
                });
                Ui.Toolbar(bill, "CloseButton");
                // ClosedownFlag 2 marks the closed order, and 0 marks it open again.
                Assert.Equal("2", XsAct.Text(bill, "ClosedownFlag"));
                Assert.Equal("供应商停产", XsAct.Text(bill, "CloseReason"));
                Assert.True(XsAct.Enabled(bill, "OpenButton"));
                // Deleting a closed order is refused with its own message, separate from the
                // checked-order refusal.
                Ui.Toolbar(bill, "DelButton");
                // Opening goes through the same close dialog without a reason, and it clears the
                // closer's name.
                Ui.When<Cg_OrderBillClose>(d => d.SaveButton.PerformClick());
                Ui.Toolbar(bill, "OpenButton");
                Assert.Equal("0", XsAct.Text(bill, "ClosedownFlag"));
                Assert.Equal("", XsAct.Text(bill, "CloserName"));
                // Messages keeps the texts in the order they were shown. This pins down which
                // steps were refused, and shows that no other step raised a message.
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！", "成功关闭！", "当前单据已关闭,不能删除！", "成功打开！" },
                    messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void SpecialApprovalChecksTheOrderAndAbandonCheckUndoesIt()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.SavedFromPlan(server, out desktop);
                // TPiButton fills both the passer and the checker in one step, then disables
                // itself and enables AbandonCheck.
                Ui.Toolbar(bill, "TPiButton");
                Assert.Equal("张三", XsAct.Text(bill, "PasserName"));
                Assert.Equal("张三", XsAct.Text(bill, "CheckerName"));
                Assert.False(XsAct.Enabled(bill, "TPiButton"));
                Assert.True(XsAct.Enabled(bill, "AbandonCheckButton"));
                // AbandonCheck empties the Checker field, and Update becomes available again.
                Ui.Toolbar(bill, "AbandonCheckButton");
                Assert.Equal("", XsAct.Text(bill, "Checker"));
                Assert.True(XsAct.Enabled(bill, "UpdateButton"));
                desktop.Close();
            }
        }

        [Fact]
        public void PriceListShowsThePastPricesOfTheLinesMaterial()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.SavedFromPlan(server, out desktop);
                // The price list is for the material of the current row, so row 1 is made current
                // first.
                XsAct.Grid(bill).Row = 1;
                Ui.Toolbar(bill, "PriceButton");
                Cg_OrderPriceList prices = null;
                // The toolbar press does not return the price list, so it is found among the open
                // forms; if several match, the last one is kept.
                foreach (Form f in Application.OpenForms) if (f is Cg_OrderPriceList) prices = (Cg_OrderPriceList)f;
                // The count includes the fixed header row, and data starts at row 1. So 2 means
                // one past price, at 4500.
                Assert.Equal(2, prices.gridQuery1.Rows.Count);
                Assert.Equal(4500m, Convert.ToDecimal(prices.gridQuery1[1, "TaxPriceYb"]));
                // Querying again with the shorter material code M00 widens the list to three data
                // rows.
                Ui.When<Cg_OrderPriceQc>(qc => { qc.FindControl("MaterialCode").Text = "M00"; qc.OkButton.PerformClick(); });
                Ui.Toolbar(prices, "QueryButton");
                Assert.Equal(4, prices.gridQuery1.Rows.Count);
                prices.Close();
                desktop.Close();
            }
        }

        [Fact]
        public void DeliveryDateBeforeTheOrderDateIsRefused()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.Open(server, out desktop);
                XsAct.Type(bill, "SupplierCode", "S001");
                XsAct.Cell(XsAct.Grid(bill), 1, "MaterialCode", "M001");
                XsAct.Cell(XsAct.Grid(bill), 1, "Quantity", "2");
                // The delivery date lies before the order's bill date, so the save is refused. The
                // bill stays in state 0, and that is the only message shown.
                XsAct.Cell(XsAct.Grid(bill), 1, "DeliveryDate", "2026-12-01");
                Ui.Toolbar(bill, "SaveButton");
                Assert.Equal(0, bill.OperationState);
                Assert.Equal(new[] { "\"交货日期\"不可小于\"订单日期\"！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void WithoutARateEditingAQuantityClearsTheLinesAmounts()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Form desktop;
                Cg_OrderBill bill = CgOrder.Open(server, out desktop);
                GridInput grid = XsAct.Grid(bill);
                XsAct.Cell(grid, 1, "MaterialCode", "M002");
                // While the rate is present, 113 × 10 = 1130.
                XsAct.Cell(grid, 1, "TaxPriceYb", "113");
                XsAct.Cell(grid, 1, "Quantity", "10");
                Assert.Equal(1130m, Convert.ToDecimal(grid[1, "MoneyTotalYb"]));
                // Once the rate is blanked, the next quantity edit computes nothing. It empties
                // the quantity, the price and the total of the line.
                bill.FindControl("AccRate").Text = "";
                XsAct.Cell(grid, 1, "Quantity", "20");
                Assert.Null(grid[1, "Quantity"]);
                Assert.Null(grid[1, "MoneyTotalYb"]);
                Assert.Null(grid[1, "TaxPriceYb"]);
                desktop.Close();
            }
        }

        [Fact]
        public void MoneyDetailShowsTheOrdersPaymentsAndTotal()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // The detail form gets the order id, order code and supplier name before Show, and
                // it needs no desktop.
                Cg_OrderMoneyDetail detail = new Cg_OrderMoneyDetail();
                detail.OrderMainID = 8621;
                detail.sOrderCode = "11302026110001";
                detail.sSupplierName = "鞍山钢铁公司";
                detail.Show();
                // The payments grid is a private field, so it is read through Ui.Field.
                GridInput grid = Ui.Field<GridInput>(detail, "gridInputAddRow");
                // The header shows the order amount. The grid lists the payments by bill code, and
                // row 2 is a 20000 payment.
                Assert.Equal("50000", detail.FindControl("MoneyYb").Text);
                Assert.Equal("鞍山钢铁公司", detail.FindControl("SupplierName").Text);
                Assert.Equal("FK202611001", grid[1, "BillCode"]);
                Assert.Equal(20000m, Convert.ToDecimal(grid[2, "MoneyYb"]));
                detail.Close();
            }
        }

        [Fact]
        public void OverdueLinesTakeANewDeliveryDate()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // The allot form reads its conditions from a Name/Value table named
                // QueryCondition. Here a single condition selects order main id 8621.
                DataTable query = new DataTable("QueryCondition");
                query.Columns.Add("Name");
                query.Columns.Add("Value");
                query.Rows.Add(new object[] { "OrderMainID", "8621" });
                Cg_OrderAllotSingle allot = new Cg_OrderAllotSingle();
                allot.OrderAllotQuery = query;
                allot.Show();
                Assert.Equal("11302026110001", XsAct.Grid(allot)[1, "OrderCode"]);
                // The overdue line gets a new delivery date, and the save confirms it.
                XsAct.Cell(XsAct.Grid(allot), 1, "DeliveryDate", "2027-01-15");
                Ui.Toolbar(allot, "SaveButton");
                Assert.Equal(new[] { "保存成功！" }, messages.Texts.ToArray());
                // A second form over the same query loads the line again, so the asserted date
                // must have been stored, not just left in the grid.
                allot = new Cg_OrderAllotSingle();
                allot.OrderAllotQuery = query;
                allot.Show();
                Assert.Equal(new DateTime(2027, 1, 15), Convert.ToDateTime(XsAct.Grid(allot)[1, "DeliveryDate"]));
                allot.Close();
            }
        }
    }
}
