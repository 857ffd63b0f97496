/*
 * Tests the freight bill through the XsAct and Ui helpers. The first test adds a bill with a
 * carrier and one grid line referring to a shipping note, saves it, finds it with a partial
 * carrier name and browses it back with the same number and amount. The second test saves with an
 * unknown note and no carrier and expects both refusals in order, with the bill left in add state.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Xs;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder011Tests
    {
        [Fact]
        public void FreightBillIsAddedQueriedAndBrowsed()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_FreightBillList list = XsAct.Open<Xs_FreightBillList>(desktop);
                Ui.Toolbar(list, "AddButton");
                Xs_FreightBill bill = (Xs_FreightBill)desktop.ActiveMdiChild;
                GridInput grid = XsAct.Grid(bill);
                XsAct.Type(bill, "CarrierName", "顺达物流");
                XsAct.Cell(grid, 1, "ConsignCode", "14502026100001");
                XsAct.Cell(grid, 1, "FreightMoney", "600");
                Ui.Toolbar(bill, "SaveButton");
                // State 2 after save; the number is assigned on save, and the grid line now
                // carries a customer name that was never typed.
                Assert.Equal(2, bill.OperationState);
                Assert.Equal("14602026120001", XsAct.Text(bill, "FreightBillCode"));
                Assert.Equal("华东商贸有限公司", grid[1, "CusName"]);
                bill.Close();
                // Registered before QueryButton opens the dialog; part of the carrier name is
                // enough to find the bill.
                Ui.When<Xs_FreightBillQc>(qc => { qc.FindControl("CarrierName").Text = "顺达"; XsAct.Ok(qc); });
                Ui.Toolbar(list, "QueryButton");
                Assert.Equal("顺达物流", list.gridQuery1[1, "CarrierName"]);
                list.gridQuery1.Row = 1;
                Ui.Toolbar(list, "BrowseButton");
                bill = (Xs_FreightBill)desktop.ActiveMdiChild;
                Assert.Equal("14602026120001", XsAct.Text(bill, "FreightBillCode"));
                Assert.Equal(600m, Convert.ToDecimal(XsAct.Grid(bill)[1, "FreightMoney"]));
                Assert.Empty(messages.Texts);
                desktop.Close();
            }
        }

        [Fact]
        public void FreightBillNeedsACarrierAndAKnownNote()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Xs_FreightBillList list = XsAct.Open<Xs_FreightBillList>(desktop);
                Ui.Toolbar(list, "AddButton");
                Xs_FreightBill bill = (Xs_FreightBill)desktop.ActiveMdiChild;
                XsAct.Cell(XsAct.Grid(bill), 1, "ConsignCode", "14509999990001");
                XsAct.Cell(XsAct.Grid(bill), 1, "FreightMoney", "600");
                Ui.Toolbar(bill, "SaveButton");
                // OperationState stays 0, so the bill is still being added; the unknown note is
                // reported before the empty carrier.
                Assert.Equal(0, bill.OperationState);
                Assert.Equal(new[] { "发货单号14509999990001不存在！", "承运单位不允许为空！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }
    }
}
