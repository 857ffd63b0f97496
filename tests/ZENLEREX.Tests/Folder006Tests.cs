/*
 * Drives the shipping-record screens end to end against a test server: a new bill quotes a line
 * from the export-task pick dialog, is saved, is found through the query dialog, is reopened for
 * browsing and is then deleted. Modal dialogs are answered by handlers registered on FtDialogs
 * before the click that opens them. Message boxes are captured by Messages, whose Answer decides
 * each confirmation. The second test checks that confirming the pick dialog with no line ticked
 * leaves the bill without lines or customer.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder006Tests
    {
        /// <summary>
        /// The pick dialog's query, with the given line ticked (0: none).
        /// </summary>
        private static void Pick(Ft_SendExportDsc pick, int row)
        {
            Ui.Call(pick, "QueryButton_Click", null, EventArgs.Empty);
            GridInput grid = (GridInput)pick.FindControl("Grid");
            if (row > 0) grid.StartEditing(row, grid.Cols["Select"].Index);
            Ui.Call(pick, "OkButton_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void ShippingRecordQuotesAnExportTaskAndIsQueriedBrowsedAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (FtDialogs dialogs = new FtDialogs())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = FtSteps.Desktop();
                Ft_SendRecordList list = new Ft_SendRecordList();
                list.MdiParent = desktop;
                list.Show();
                FtSteps.Click(list, "AddButton");
                Ft_SendRecordBill bill = (Ft_SendRecordBill)desktop.ActiveMdiChild;
                // Registered before QuoteButton is clicked, because the pick dialog opens modally
                // inside that click and must already have its handler.
                dialogs.When<Ft_SendExportDsc>(pick => Pick(pick, 1));
                FtSteps.Click(bill, "QuoteButton");
                GridInput grid = (GridInput)bill.FindControl("Grid");
                Assert.Equal("华东商贸有限公司", bill.FindControl("CusName").Text);
                Assert.Equal("WX202612001", grid[1, "TaskCode"]);
                // Only the send quantity is typed; the customer and task code asserted above came
                // from the quoted line alone.
                FtSteps.Cell(grid, 1, "SendQuantity", "15");
                FtSteps.Click(bill, "SaveButton");
                string code = bill.FindControl("SendRecordCode").Text;
                Assert.StartsWith("6251202612", code);

                // The query dialog filters by customer code, so the saved bill is the only match.
                // A row count of 2 is the fixed header row plus that one data row.
                dialogs.When<Ft_SendRecordQc>(qc =>
                {
                    FtSteps.Type(qc, "CusCode", "C001");
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                });
                FtSteps.Click(list, "QueryButton");
                Assert.Equal(2, list.gridQuery1.Rows.Count);
                Assert.Equal(code, list.gridQuery1[1, "SendRecordCode"]);
                list.gridQuery1.Row = 1;
                FtSteps.Click(list, "BrowseButton");
                Ft_SendRecordBill browsed = (Ft_SendRecordBill)desktop.ActiveMdiChild;
                // Browse opens a separate bill window, so the quantity checked next is read back
                // from the server and not from the form that saved it.
                Assert.NotSame(bill, browsed);
                Assert.Equal(15m, Convert.ToDecimal(((GridInput)browsed.FindControl("Grid"))[1, "SendQuantity"]));

                // Yes answers the delete confirmation. After the refresh only the fixed row is
                // left, and that confirmation is the only message of the whole test.
                messages.Answer = DialogResult.Yes;
                FtSteps.Click(browsed, "DelButton");
                FtSteps.Click(list, "RefreshButton");
                Assert.Equal(1, list.gridQuery1.Rows.Count);
                Assert.Equal(new[] { "是否删除当前单据？" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void PickWithNoTickedLineQuotesNothing()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (FtDialogs dialogs = new FtDialogs())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Ft_SendRecordBill bill = new Ft_SendRecordBill();
                bill.OperationState = 0;
                bill.MdiParent = FtSteps.Desktop();
                bill.Show();
                dialogs.When<Ft_SendExportDsc>(pick =>
                {
                    Pick(pick, 0);
                    // Cancel closes the dialog after the empty confirm. The refusal is then the
                    // only message, and the bill keeps no data rows and an empty customer code.
                    Ui.Call(pick, "CancelOperationButton_Click", null, EventArgs.Empty);
                });
                FtSteps.Click(bill, "QuoteButton");
                Assert.Equal(new[] { "请选定一条作业单分录！" }, messages.Texts.ToArray());
                Assert.Equal(0, ((GridInput)bill.FindControl("Grid")).AvailabilityDataRows);
                Assert.Equal(string.Empty, bill.FindControl("CusCode").Text);
            }
        }
    }
}
