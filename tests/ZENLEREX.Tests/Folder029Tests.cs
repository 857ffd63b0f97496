/*
 * Tests for the contract payment and payment plan forms, run against a TestServer with shown
 * messages captured by Messages. Each test logs in as 001, opens a form with the contract fields
 * set, and types rows into its gridInputAddRow grid. Leaving a row saves it. The test then closes
 * and reopens the form to check what the server kept, and checks the messages collected.
 */
using System;
using Xunit;
using ZENLEREX.Client.Prj;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 029: the payments and the payment plan of a contract, opened as the menu opens them (contract HT2026001:
    /// amount 100000, prepaid 20000).
    /// </summary>
    public class Folder029Tests
    {
        /// <summary>
        /// compactMainID is the only value that varies, so a test can open other contracts. Every
        /// other field describes HT2026001 (amount 100000, prepaid 20000) and is set before Show.
        /// </summary>
        private static Prj_ContractPayment OpenPayments(string compactMainID)
        {
            Prj_ContractPayment frm = new Prj_ContractPayment();
            frm.sContractCompactMainID = compactMainID;
            frm.sContractCompactCode = "HT2026001";
            frm.sMoney = "100000";
            frm.sSupplierName = "华兴建材有限公司";
            frm.sCompactNum = "HXJC-2026-018";
            frm.sPreMoney = "20000";
            frm.Show();
            return frm;
        }

        private static Prj_PlanPayment OpenPlan()
        {
            // The plan form always opens contract 2901 with the same amount and prepaid money as
            // the payment form.
            Prj_PlanPayment frm = new Prj_PlanPayment();
            frm.sPlanCompactMainID = "2901";
            frm.sPlanCompactCode = "HT2026001";
            frm.sMoney = "100000";
            frm.sPreMoney = "20000";
            frm.Show();
            return frm;
        }

        /// <summary>
        /// Fills a row as the user does and moves to the next row, which saves it.
        /// </summary>
        private static void EnterRow(GridInput grid, int row, string dateColumn, DateTime date, string moneyColumn, decimal money)
        {
            // The row is made current before typing, so that moving to row + 1 afterwards leaves
            // it and triggers the save.
            grid.Row = row;
            Gl.Type(grid, row, dateColumn, date);
            Gl.Type(grid, row, moneyColumn, money);
            grid.Row = row + 1;
        }

        [Fact]
        public void PaymentsAreSavedWithTheirRunningTotalsChangedAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Prj_ContractPayment frm = OpenPayments("2901");
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Assert.True(grid.Enabled);
                Assert.Equal("华兴建材有限公司", frm.FindControl("SupplierName").Text);
                EnterRow(grid, 1, "PayDate", new DateTime(2026, 12, 18), "PayMoney", 30000m);
                EnterRow(grid, 2, "PayDate", new DateTime(2027, 1, 18), "PayMoney", 40000m);
                // The running total includes the prepaid money: 20000 + 30000 + 40000 = 90000, and
                // 100000 - 90000 = 10000 is left unpaid.
                Assert.Equal("90000", grid[2, "CumulateMoney"].ToString());
                Assert.Equal("10000", grid[2, "NoPayMoney"].ToString());
                grid.Row = 1;
                Gl.Type(grid, 1, "PayMoney", 35000m);
                // Leaving row 1 saves the change, and row 2's total becomes 20000 + 35000 + 40000
                // = 95000.
                grid.Row = 2;
                Assert.Equal("95000", grid[2, "CumulateMoney"].ToString());
                frm.Close();

                frm = OpenPayments("2901");
                grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                // After reopening, both saved rows come back from the server with the edited
                // 35000, and the contract code is filled into each row.
                Assert.Equal(2, grid.AvailabilityDataRows);
                Assert.Equal(35000m, Convert.ToDecimal(grid[1, "PayMoney"]));
                Assert.Equal("HT2026001", grid[1, "CompactCode"]);
                grid.Row = 1;
                // The private delete method runs on the current row, row 1.
                Ui.Call(frm, "DeleteRowOperation");
                frm.Close();

                frm = OpenPayments("2901");
                grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                // Only the 40000 payment is left, and it has moved up to row 1.
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal(40000m, Convert.ToDecimal(grid[1, "PayMoney"]));
                // The whole save, edit and delete sequence must run without any message.
                Assert.Empty(messages.Texts);
                frm.Close();
            }
        }

        [Fact]
        public void APaymentOverTheContractAmountOrOnAPaidDateIsDroppedUnsaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Prj_ContractPayment frm = OpenPayments("2901");
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                EnterRow(grid, 1, "PayDate", new DateTime(2026, 12, 18), "PayMoney", 30000m);
                // Here 20000 + 30000 + 60000 = 110000 goes over 100000, so row 2 is dropped and
                // the over-amount message is shown.
                EnterRow(grid, 2, "PayDate", new DateTime(2027, 1, 18), "PayMoney", 60000m);
                Assert.Equal(1, grid.AvailabilityDataRows);
                // The date repeats row 1's date, so this row is dropped too, with the
                // duplicate-date message as the second text.
                EnterRow(grid, 2, "PayDate", new DateTime(2026, 12, 18), "PayMoney", 10000m);
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal(new[] { "累计付款金额不能大于合同金额！", "付款日期不能有重复！" }, messages.Texts.ToArray());
                // The server holds one payment for 2901, which shows that neither rejected row was
                // stored.
                Assert.Equal(1, Gl.Query("Prj_ContractPayment_QueryAll", "BaseSetDataTable", "CompactMainID", "2901").Rows.Count);
                // a saved payment changed to another one's date is the one removed, not the last line
                EnterRow(grid, 2, "PayDate", new DateTime(2027, 1, 18), "PayMoney", 10000m);
                // Row 2 was saved with 10000 (total 60000). Row 1 now takes row 2's date.
                EnterRow(grid, 1, "PayDate", new DateTime(2027, 1, 18), "PayMoney", 30000m);
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal(10000m, Convert.ToDecimal(grid[1, "PayMoney"]));
                frm.Close();
            }
        }

        [Fact]
        public void PaymentsCanBeEnteredOnlyForAnExistingCheckedOpenContract()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // Only 2901 is expected to enable the grid. 2902 and 2903 are expected to keep it
                // disabled, and so is 2999. Messages are captured here but not checked.
                foreach (string id in new[] { "2901", "2902", "2903", "2999" })
                {
                    Prj_ContractPayment frm = OpenPayments(id);
                    Assert.Equal(id == "2901", Ui.Field<GridInput>(frm, "gridInputAddRow").Enabled);
                    frm.Close();
                }
            }
        }

        [Fact]
        public void PlannedPaymentsAreSavedChangedAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Prj_PlanPayment frm = OpenPlan();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                grid.Row = 1;
                // The check name is typed first, so it is saved together with the date and money
                // of row 1.
                Gl.Type(grid, 1, "CheckName", "张三");
                EnterRow(grid, 1, "PlanPayDate", new DateTime(2026, 12, 20), "PlanPayMoney", 30000m);
                // 20000 + 30000 + 50000 = 100000 equals the contract amount and is accepted.
                // Compare the 50001 in the test below.
                EnterRow(grid, 2, "PlanPayDate", new DateTime(2027, 1, 20), "PlanPayMoney", 50000m);
                grid.Row = 1;
                Gl.Type(grid, 1, "PlanPayMoney", 25000m);
                grid.Row = 2;
                // Deleting row 2 leaves only the edited first line.
                Ui.Call(frm, "DeleteRowOperation");
                frm.Close();

                frm = OpenPlan();
                grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal(25000m, Convert.ToDecimal(grid[1, "PlanPayMoney"]));
                Assert.Equal("张三", grid[1, "CheckName"]);
                // The saved line carries the contract's main ID, which the form took from
                // sPlanCompactMainID.
                Assert.Equal("2901", grid[1, "CompactMainID"].ToString());
                Assert.Empty(messages.Texts);
                frm.Close();
            }
        }

        [Fact]
        public void APlannedPaymentOverTheContractAmountOrOnAPlannedDateIsDroppedUnsaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Prj_PlanPayment frm = OpenPlan();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                EnterRow(grid, 1, "PlanPayDate", new DateTime(2026, 12, 20), "PlanPayMoney", 30000m);
                // This line repeats row 1's date, so it is dropped with the plan's duplicate-date
                // message.
                EnterRow(grid, 2, "PlanPayDate", new DateTime(2026, 12, 20), "PlanPayMoney", 10000m);
                // Here 20000 + 30000 + 50001 = 100001 goes over 100000 by one, so the line is
                // dropped with the over-amount message. The messages are expected in the order the
                // lines were entered.
                EnterRow(grid, 2, "PlanPayDate", new DateTime(2027, 1, 20), "PlanPayMoney", 50001m);
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal(new[] { "日期不能有重复！", "累计计划付款金额不能大于合同金额！" }, messages.Texts.ToArray());
                Assert.Equal(1, Gl.Query("Prj_PlanPayment_QueryAll", "BaseSetDataTable", "CompactMainID", "2901").Rows.Count);
                // a saved line changed to another line's date is the one removed, not the last line
                EnterRow(grid, 2, "PlanPayDate", new DateTime(2027, 1, 20), "PlanPayMoney", 10000m);
                // Row 1 takes the date of the saved 10000 line, so row 1 is removed and the 10000
                // line moves up to row 1.
                EnterRow(grid, 1, "PlanPayDate", new DateTime(2027, 1, 20), "PlanPayMoney", 30000m);
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal(10000m, Convert.ToDecimal(grid[1, "PlanPayMoney"]));
                frm.Close();
            }
        }
    }
}
