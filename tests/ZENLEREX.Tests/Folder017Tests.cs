/*
 * Tests the batch cost estimate of receipts. A query answered through its condition dialog fills
 * the grid, and typing a price or an amount recomputes the rest of the line before Save stores it.
 * The dialog's warehouse ticks and display options decide which receipts are listed and which
 * optional columns appear. Query registers the dialog answer before pressing Query, and Type edits
 * a cell through the grid's own editor, as a user would.
 */
using System;
using Xunit;
using ZENLEREX.Client.Chhs;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 017: the batch cost estimate of receipts and its condition dialog.
    /// </summary>
    public class Folder017Tests
    {
        /// <summary>
        /// Presses Query and answers the condition dialog: the warehouses to tick and the display options (IsPackage…, "0"/"1").
        /// </summary>
        private static void Query(Chhs_EvalBatch frm, string wareHouse, string isPackage, string isGrade, string isProductNumber)
        {
            Ui.When<Chhs_EvalBatchQc>(qc =>
            {
                ((InputComboBox)qc.FindControl("IsPackage")).SelectedValue = isPackage;
                ((InputComboBox)qc.FindControl("IsGrade")).SelectedValue = isGrade;
                ((InputComboBox)qc.FindControl("IsProductNumber")).SelectedValue = isProductNumber;
                GridInput grid = (GridInput)qc.FindControl("Grid");
                // Starting at Rows.Fixed skips the header rows. Rows whose WareHouseCode equals
                // the given code are ticked through StartEditing on their Select cell.
                for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                {
                    if (wareHouse == (string)grid[r, "WareHouseCode"]) grid.StartEditing(r, grid.Cols["Select"].Index);
                }
                // The private OK handler is called by name rather than through a click.
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            });
            Ui.Toolbar(frm, "QueryButton");
        }

        private static void Type(GridInput grid, int row, string column, string text)
        {
            // Either assertion fails the test if the cell cannot be edited or the grid rejects the
            // value.
            Assert.True(grid.StartEditing(row, grid.Cols[column].Index));
            grid.Editor.Text = text;
            Assert.True(grid.FinishEditing());
        }

        private static Chhs_EvalBatch Open()
        {
            Chhs_EvalBatch frm = new Chhs_EvalBatch();
            frm.Show();
            return frm;
        }

        [Fact]
        public void EstimatedPricesOfTheListedReceiptsAreSavedAndQueriedAgain()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_EvalBatch frm = Open();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                // With no warehouse ticked and only the product-number option on, two receipts are
                // listed, and ProductNumber is the only optional column shown.
                Query(frm, null, "0", "0", "1");
                Assert.Equal(2, grid.AvailabilityDataRows);
                Assert.True(grid.Cols["ProductNumber"].Visible);
                Assert.False(grid.Cols["PackageName"].Visible);
                Assert.False(grid.Cols["GradeName"].Visible);

                // The line's quantity is 3, so 3 × 4250 = 12750.
                Type(grid, 1, "FactPrice", "4250");
                Assert.Equal(12750m, grid[1, "FactInMoney"]);
                Ui.Toolbar(frm, "SaveButton");
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());

                // With warehouse 01 ticked, package and grade shown and product number hidden,
                // only the saved receipt is listed, with its stored price and amount.
                Query(frm, "01", "1", "1", "0");
                Assert.Equal(1, grid.AvailabilityDataRows);
                Assert.Equal("RK202612005", grid[1, "InOutCode"]);
                Assert.Equal(4250m, grid[1, "FactPrice"]);
                Assert.Equal(12750m, grid[1, "FactInMoney"]);
                Assert.True(grid.Cols["PackageName"].Visible);
                Assert.True(grid.Cols["GradeName"].Visible);
                Assert.False(grid.Cols["ProductNumber"].Visible);
                frm.Close();
            }
        }

        [Fact]
        public void AnAmountSetsTheRoundedPriceAndItsRemainderWhichAPriceClearsAgain()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_EvalBatch frm = Open();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Query(frm, "02", "0", "0", "0");
                // 300 at 16.6667 come to 5000.01, one cent more than the amount typed
                Type(grid, 1, "FactInMoney", "5000");
                // The line's quantity is 300, so 5000 / 300 = 16.666…, held at four places. The
                // leftover cent is recorded as DiffMoney −0.01.
                Assert.Equal(16.6667m, grid[1, "FactPrice"]);
                Assert.Equal(-0.01m, grid[1, "DiffMoney"]);
                // Typing a price recomputes the amount, 300 × 17 = 5100, and empties DiffMoney.
                Type(grid, 1, "FactPrice", "17");
                Assert.Equal(5100m, grid[1, "FactInMoney"]);
                Assert.Null(grid[1, "DiffMoney"]);
                // without a quantity no price follows from the amount
                grid[1, "FactInQuantity"] = 0m;
                Type(grid, 1, "FactInMoney", "300");
                // With quantity 0, the price is left empty.
                Assert.Null(grid[1, "FactPrice"]);
                frm.Close();
            }
        }
    }
}
