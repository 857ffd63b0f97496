/*
 * Drives the sales-return slip list and slip forms end to end against a test server. Each test
 * logs in, opens the list as an MDI child of the desktop, adds slips through the list's add
 * operation, and then queries, browses, edits, checks or deletes them. It does this by pressing
 * toolbar buttons and by calling private handlers by name. OpenList, AddSlip, LastSlip and Query
 * all work through the same desktop: a slip opened from the list is found as the newest
 * Kf_SellExitBill among the desktop's MDI children. So AddSlip must run after OpenList, and it
 * reads its slip before anything else opens one. Message texts are gathered by the Messages scope,
 * and its Answer is set to Yes before each delete so that the confirmation goes through.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Kf;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Sales-return slips (folder 001) from the list, as the desktop opens them.
    /// </summary>
    public class Folder001Tests
    {
        /// <summary>
        /// The list is attached to the desktop before Show. Slips the list opens are later looked
        /// up among the desktop's MDI children.
        /// </summary>
        private static Kf_SellExitBillList OpenList(Form desktop)
        {
            Kf_SellExitBillList list = new Kf_SellExitBillList();
            list.MdiParent = desktop;
            list.Show();
            return list;
        }

        /// <summary>
        /// Last() throws when no slip is open, so call this only after an action that opens one.
        /// The newest child is taken because earlier slips stay open while more are added.
        /// </summary>
        private static Kf_SellExitBill LastSlip(Form desktop)
        {
            return desktop.MdiChildren.OfType<Kf_SellExitBill>().Last();
        }

        /// <summary>
        /// Adds a slip from the list with the given (material, quantity, price) lines and saves it.
        /// </summary>
        private static Kf_SellExitBill AddSlip(Form desktop, Kf_SellExitBillList list, string customer, params object[] lines)
        {
            // The list's add operation opens a new slip on the desktop, and the next line picks it
            // up as the newest child.
            Ui.Call(list, "AddRowOperation");
            Kf_SellExitBill slip = LastSlip(desktop);
            slip.FindControl("CusCode").Text = customer;
            slip.FindControl("WareHouseCode").Text = "01";
            GridInput grid = (GridInput)slip.FindControl("Grid");
            // lines is a flat run of (material, quantity, price) triples, so its length divided by
            // three gives the line count. For example, the six values "M001", 2, 4500, "M002", 10,
            // 90 give two lines. A trailing partial triple is dropped by the integer division.
            grid.Rows.Count = grid.Rows.Fixed + lines.Length / 3;
            for (int i = 0; i < lines.Length / 3; i++)
            {
                // Triple i is read from positions 3i, 3i+1 and 3i+2, so the second line takes
                // lines[3], lines[4] and lines[5]. It is written from grid row 1 onward, together
                // with warehouse 01.
                grid[i + 1, "MaterialCode"] = lines[3 * i];
                grid[i + 1, "DefaultWareHouseCode"] = "01";
                grid[i + 1, "FactOutQuantity"] = lines[3 * i + 1];
                grid[i + 1, "FactPrice"] = lines[3 * i + 2];
            }
            // Whether the save succeeded is not checked here. Callers read OperationState or the
            // recorded messages, as the invalid-line test does when it passes a null quantity.
            Ui.Toolbar(slip, "SaveButton");
            return slip;
        }

        private static void Query(Kf_SellExitBillList list, string customer)
        {
            // The handler is registered before the query operation opens the condition dialog. It
            // fills the customer filter and confirms. An empty customer lists every slip, as the
            // counts of two and then three below show.
            Ui.When<Kf_SellExitBillQc>(qc =>
            {
                qc.FindControl("CusCode").Text = customer;
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            });
            Ui.Call(list, "QueryButtonOperation", true);
        }

        [Fact]
        public void SlipIsNumberedSavedFoundBrowsedAndPaged()
        {
            // Three slips are saved here: two for C001 and one for C002. Their codes run
            // consecutively from 12232026120001 to 12232026120003, and the browse steps below rely
            // on that order.
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Kf_SellExitBillList list = OpenList(desktop);
                Kf_SellExitBill first = AddSlip(desktop, list, "C001", "M001", 2m, 4500m, "M002", 10m, 90m);
                // A saved slip is left in state 2. A slip whose save is refused stays at 0, as the
                // invalid-line test shows.
                Assert.Equal(2, first.OperationState);
                Assert.Equal("12232026120001", first.FindControl("InOutCode").Text);
                AddSlip(desktop, list, "C002", "M002", 5m, 92m);
                AddSlip(desktop, list, "C001", "M001", 1m, 4400m);

                Query(list, "C001");
                // The fixed header rows are subtracted so that only data rows are compared.
                Assert.Equal(2, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                Query(list, "");
                Assert.Equal(3, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);

                // Row 1 is the first data row. Double-clicking it opens that slip in a new form,
                // which carries C001's two lines and the first line's price of 4500.
                list.gridQuery1.Row = 1;
                Ui.Call(list, "gridBaseSetQuery_DoubleClick", null, EventArgs.Empty);
                Kf_SellExitBill browsed = LastSlip(desktop);
                GridInput grid = (GridInput)browsed.FindControl("Grid");
                Assert.Equal("C001", browsed.FindControl("CusCode").Text);
                Assert.Equal(2, grid.AvailabilityDataRows);
                Assert.Equal(4500m, grid[1, "FactPrice"]);

                // Navigation follows the queried order. Down from the first slip reaches C002's
                // slip, and End reaches the third code. HeadRow and TopRow are both pressed before
                // the check that the first code is shown again.
                Ui.Toolbar(browsed, "DownRowButton");
                Assert.Equal("C002", browsed.FindControl("CusCode").Text);
                Ui.Toolbar(browsed, "EndRowButton");
                Assert.Equal("12232026120003", browsed.FindControl("InOutCode").Text);
                Ui.Toolbar(browsed, "HeadRowButton");
                Ui.Toolbar(browsed, "TopRowButton");
                Assert.Equal("12232026120001", browsed.FindControl("InOutCode").Text);

                // The changed quantity is saved and then read back after moving to the last slip
                // and returning, so the assertion sees the value the slip holds after navigation.
                Ui.Toolbar(browsed, "UpdateButton");
                grid[1, "FactOutQuantity"] = 3m;
                Ui.Toolbar(browsed, "SaveButton");
                Ui.Toolbar(browsed, "EndRowButton");
                Ui.Toolbar(browsed, "HeadRowButton");
                Assert.Equal(3m, ((GridInput)browsed.FindControl("Grid"))[1, "FactOutQuantity"]);
                Assert.Empty(messages.Texts);

                // Answering Yes to the delete confirmation removes the shown slip. The list drops
                // from three rows to two, and the form moves on to the C002 slip.
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(browsed, "DelButton");
                Assert.Equal(2, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                Assert.Equal("C002", browsed.FindControl("CusCode").Text);
            }
        }

        [Fact]
        public void CheckedSlipRefusesChangeAndDeleteUntilTheCheckIsAbandoned()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Kf_SellExitBillList list = OpenList(desktop);
                Kf_SellExitBill slip = AddSlip(desktop, list, "C001", "M001", 2m, 4500m);
                // Checking fills CheckerName both on the slip and in the queried list row, and the
                // list's CheckerName column is visible.
                Ui.Toolbar(slip, "CheckButton");
                Assert.Equal("张三", slip.FindControl("CheckerName").Text);
                Query(list, "");
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);
                // While the slip is checked, Update and Delete are each refused with one message,
                // and the slip stays in state 2.
                Ui.Toolbar(slip, "UpdateButton");
                Ui.Toolbar(slip, "DelButton");
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！" }, messages.Texts.ToArray());
                Assert.Equal(2, slip.OperationState);

                // Abandoning the check clears Checker. After that, a confirmed delete leaves the
                // list with only its fixed rows.
                Ui.Toolbar(slip, "AbandonCheckButton");
                Assert.Equal("", slip.FindControl("Checker").Text);
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(slip, "DelButton");
                Query(list, "");
                Assert.Equal(list.gridQuery1.Rows.Fixed, list.gridQuery1.Rows.Count);
            }
        }

        [Fact]
        public void SavingAnInvalidLineOrAnotherWarehouseSendsNothing()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Kf_SellExitBillList list = OpenList(desktop);
                Kf_SellExitBill slip = AddSlip(desktop, list, "C001", "M001", null, 4500m);
                Assert.Equal(0, slip.OperationState);
                Assert.Equal("第1行实退数量不能为空！", messages.Texts.Single());

                // This slip is saved for warehouse 01 and then switched to 02 before checking. The
                // check is refused with a warehouse-permission message, and the query still finds
                // only this one saved slip.
                Kf_SellExitBill other = AddSlip(desktop, list, "C001", "M001", 1m, 4500m);
                other.FindControl("WareHouseCode").Text = "02";
                Ui.Toolbar(other, "CheckButton");
                Assert.Equal("无此仓库权限！", messages.Texts.Last());
                Query(list, "");
                Assert.Equal(1, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
            }
        }

        [Fact]
        public void LinesAreQuotedFromReturnOrdersAndOutSlipsAndStockIsLookedUp()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Kf_SellExitBillList list = OpenList(desktop);
                Ui.Call(list, "AddRowOperation");
                Kf_SellExitBill slip = LastSlip(desktop);
                GridInput grid = (GridInput)slip.FindControl("Grid");

                // The return-order dialog handler queries C001, selects all its lines and
                // confirms. Quoting then fills ConsignCode, makes the customer read-only and
                // brings in two lines.
                Ui.When<Kf_SellExitBillDsc>(dsc =>
                {
                    dsc.FindControl("CusCode").Text = "C001";
                    Ui.Call(dsc, "QueryButton_Click", null, EventArgs.Empty);
                    Ui.Call(dsc, "AllSelectButton_Click", null, EventArgs.Empty);
                    Ui.Call(dsc, "OkButton_Click", null, EventArgs.Empty);
                });
                Ui.Call(slip, "QuoteButtonOperation");
                Assert.Equal("XT202612001", slip.FindControl("ConsignCode").Text);
                Assert.True(((MyInputText)slip.FindControl("CusCode")).ReadOnly);
                Assert.Equal(2, grid.AvailabilityDataRows);

                // Quoting from an out slip replaces the earlier quote. OutBillCode is set,
                // ConsignCode is emptied, and the grid keeps only the single M002 line found for
                // C002.
                Ui.When<Kf_SellExitBillOutDsc>(dsc =>
                {
                    dsc.FindControl("CusCode").Text = "C002";
                    dsc.FindControl("CusName").Text = "";
                    Ui.Call(dsc, "QueryButton_Click", null, EventArgs.Empty);
                    Ui.Call(dsc, "AllSelectButton_Click", null, EventArgs.Empty);
                    Ui.Call(dsc, "OkButton_Click", null, EventArgs.Empty);
                });
                Ui.Call(slip, "menuOut_Click", null, EventArgs.Empty);
                Assert.Equal("XC202612005", slip.FindControl("OutBillCode").Text);
                Assert.Equal("", slip.FindControl("ConsignCode").Text);
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal("M002", grid[1, "MaterialCode"]);

                // The stock lookup works on the current grid row, so row 1 is selected first. The
                // message names warehouse 01, material M002 and its on-hand quantity.
                grid.Row = 1;
                Ui.Call(slip, "menuItemNowQuantity_Click", null, EventArgs.Empty);
                Assert.Equal("仓库(01),物料(M002),现有库存量为: 420.0000！", messages.Texts.Last());
            }
        }

        [Fact]
        public void CopyStartsANewSlipFromTheSelectedOne()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Kf_SellExitBillList list = OpenList(desktop);
                AddSlip(desktop, list, "C001", "M001", 2m, 4500m, "M002", 10m, 90m);
                Query(list, "");
                list.gridQuery1.Row = 1;
                // Copying opens a new unsaved slip (state 0) with the next code in sequence and
                // the source's customer, and its Copy flag already reads false. Saving it brings
                // the list to two slips.
                Ui.Toolbar(list, "CopyButton");
                Kf_SellExitBill copy = LastSlip(desktop);
                Assert.Equal(0, copy.OperationState);
                Assert.False(copy.Copy);
                Assert.Equal("12232026120002", copy.FindControl("InOutCode").Text);
                Assert.Equal("C001", copy.FindControl("CusCode").Text);
                Ui.Toolbar(copy, "SaveButton");
                Query(list, "");
                Assert.Equal(2, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
            }
        }
    }
}
