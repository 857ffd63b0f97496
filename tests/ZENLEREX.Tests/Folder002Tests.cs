/*
 * Exercises the batch provisional costing form and its reversal form against a test server. Query
 * registers a handler for the condition dialog before pressing the form's Query button. The
 * handler ticks the warehouse rows it is given, confirms, and hands back the dialog's
 * QueryCondition, so tests can inspect the period and the chosen warehouses that were sent.
 * Receipts flattens the result grid into a space-separated list of receipt codes with a star after
 * each ticked row. One string comparison therefore checks both which receipts were listed and
 * which stayed ticked after a save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Chhs;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 002: batch provisional costing of receipts and its reversal, each with its condition dialog.
    /// </summary>
    public class Folder002Tests
    {
        /// <summary>
        /// Presses Query on the form and answers the condition dialog: ticks the given warehouses and presses OK.
        /// </summary>
        private static DataSet Query<TQc>(Form frm, params string[] wareHouses) where TQc : FrmQueryConditionInput
        {
            // This stays null if the dialog never appears. Otherwise it takes whatever
            // QueryCondition holds after OK, which the last test finds null when OK is refused.
            DataSet condition = null;
            Ui.When<TQc>(qc =>
            {
                GridInput grid = (GridInput)qc.FindControl("Grid");
                // Rows are matched by their WareHouseCode against the given codes. StartEditing on
                // the Select cell is how these tests tick a row, so passing no codes confirms with
                // nothing ticked.
                for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                {
                    if (Array.IndexOf(wareHouses, grid[r, "WareHouseCode"]) >= 0) grid.StartEditing(r, grid.Cols["Select"].Index);
                }
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                condition = qc.QueryCondition;
            });
            Ui.Toolbar(frm, "QueryButton");
            return condition;
        }

        private static string Receipts(GridInput grid)
        {
            string s = string.Empty;
            // Only available data rows are read, starting at the first non-fixed row. An empty
            // grid yields an empty string after Trim, and a ticked second row of two yields
            // "RK202612001 RK202612002*".
            for (int r = grid.Rows.Fixed; r < grid.Rows.Fixed + grid.AvailabilityDataRows; r++)
                s += grid[r, "InOutCode"] + (true.Equals(grid[r, "Select"]) ? "*" : "") + " ";
            return s.Trim();
        }

        [Fact]
        public void ReceiptsOfTheTickedWarehouseAreListedAndTheTickedOnesCostedProvisionally()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_EvalDeal frm = new Chhs_EvalDeal();
                frm.Show();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                // Ticking only warehouse 01 sends exactly one Table1 row and lists that
                // warehouse's two receipts.
                DataSet condition = Query<Chhs_EvalDealQc>(frm, "01");
                Assert.Equal("2026.12", GetQueryConditionValue.GetValue(condition.Tables["QueryCondition"], "KjYearPeriod"));
                Assert.Equal("01", condition.Tables["Table1"].Rows[0]["WareHouseCode"]);
                Assert.Equal(1, condition.Tables["Table1"].Rows.Count);
                Assert.Equal("RK202612001 RK202612002", Receipts(grid));

                // Only the second data row is ticked, so after saving only it carries the star.
                grid.StartEditing(2, grid.Cols["Select"].Index);
                Ui.Toolbar(frm, "SaveButton");
                Assert.Equal(new[] { "暂估完毕！" }, messages.Texts.ToArray());
                Assert.Equal("RK202612001 RK202612002*", Receipts(grid));
                frm.Close();
            }
        }

        [Fact]
        public void AllProvisionallyCostedReceiptsAreRestored()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_EvalDealRes frm = new Chhs_EvalDealRes();
                frm.Show();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Query<Chhs_EvalDealResQc>(frm);
                // No warehouse is passed for the reversal, yet the query still lists two receipts.
                Assert.Equal("RK202611015 RK202611018", Receipts(grid));
                // Select-all ticks every listed receipt, so after the save both codes carry a
                // star.
                Ui.Toolbar(frm, "AllSelectButton");
                Ui.Toolbar(frm, "SaveButton");
                Assert.Equal(new[] { "恢复暂估完毕！" }, messages.Texts.ToArray());
                Assert.Equal("RK202611015* RK202611018*", Receipts(grid));
                frm.Close();
            }
        }

        [Fact]
        public void NothingIsCostedWhileNoReceiptIsTicked()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_EvalDeal frm = new Chhs_EvalDeal();
                frm.Show();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                // Saving before any query, and again after select-all followed by cancel-all, must
                // produce no message at all. This shows that neither save costs anything.
                Ui.Toolbar(frm, "SaveButton");
                Query<Chhs_EvalDealQc>(frm, "01", "02");
                Assert.Equal("RK202612001 RK202612002 RK202612003", Receipts(grid));
                Ui.Toolbar(frm, "AllSelectButton");
                Ui.Toolbar(frm, "AllCancelButton");
                Ui.Toolbar(frm, "SaveButton");
                Assert.Empty(messages.Texts);
                frm.Close();
            }
        }

        [Fact]
        public void WithoutACurrentPeriodTheConditionDialogRefusesToQuery()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // the period calendar holds no open period any more
                DataTable dt = FrmList.NewQueryConditionTable();
                dt.Rows.Add(new object[] { "KjYear", "2026" });
                DataSet dsReturn;
                Assert.True(FrmList.Execute("Chhs_WareHouse_Delete", new DataTable[] { dt }, out dsReturn));

                Chhs_EvalDealRes frm = new Chhs_EvalDealRes();
                frm.Show();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                bool stillOpen = false;
                Ui.When<Chhs_EvalDealResQc>(qc =>
                {
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                    stillOpen = qc.Visible && qc.QueryCondition == null;
                });
                Ui.Toolbar(frm, "QueryButton");
                Assert.True(stillOpen);
                Assert.Equal(new[] { "\"当前会计期间\"不能为空,请在会计日历表中设置本公司的开帐日期或设置新的会计期间！" }, messages.Texts.ToArray());
                Assert.Equal(0, grid.AvailabilityDataRows);
                frm.Close();
            }
        }
    }
}
