/*
 * Tests the line grid of Kf_SellExitBill, filled by SlipGrid with two rows and followed by an
 * empty one. The tests check which rows count as data, the column totals, and how a required cell
 * or a numeric cell refuses bad input, including the message it shows.
 */
using Xunit;
using ZENLEREX.Client.Kf;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// The rules of the layout-built line grid (the sales-return slip's), which every bill rests on.
    /// </summary>
    public class GridInputTests
    {
        private static GridInput SlipGrid()
        {
            GridInput grid = (GridInput)new Kf_SellExitBill().FindControl("Grid");
            grid[1, "MaterialCode"] = "M001";
            grid[1, "FactOutQuantity"] = 2m;
            grid[1, "FactOutMoney"] = 9000m;
            // Raising the count to 4 adds rows 2 and 3; row 2 is filled, with its quantity given
            // as the text "10", and row 3 stays empty.
            grid.Rows.Count = 4;
            grid[2, "MaterialCode"] = "M002";
            grid[2, "FactOutQuantity"] = "10";
            grid[2, "FactOutMoney"] = 900m;
            return grid;
        }

        [Fact]
        public void OnlyRowsWithDataCountAndAreTotalled()
        {
            GridInput grid = SlipGrid();
            // The empty row 3 is counted neither as a data row nor as a data-source row.
            Assert.Equal(2, grid.AvailabilityDataRows);
            Assert.Equal(2, grid.GridDataSource.Rows.Count);
            grid.SumOperation();
            // Money is 9000 + 900 = 9900; quantity is 2 + "10" = 12, so the text is totalled as a
            // number; a text column has no total and gives null.
            Assert.Equal(9900m, grid.GetSumColmnValue("FactOutMoney"));
            Assert.Equal(12m, grid.GetSumColmnValue("FactOutQuantity"));
            Assert.Null(grid.GetSumColmnValue("MaterialCode"));
        }

        [Fact]
        public void ARequiredCellLeftEmptyOrANumberMistypedIsRefused()
        {
            using (Messages messages = new Messages())
            {
                GridInput grid = SlipGrid();
                Assert.True(grid.DataValidity());
                grid[2, "FactOutQuantity"] = null;
                // A required cell left empty fails validation and makes its row, 2, the current
                // row.
                Assert.False(grid.DataValidity());
                Assert.Equal(2, grid.Row);
                grid[2, "FactOutQuantity"] = 10m;
                // the number column refuses the text and keeps its value, as the real grid does
                grid[1, "FactPrice"] = "abc";
                Assert.Null(grid[1, "FactPrice"]);
                Assert.True(grid.DataValidity());
                // Only the empty-quantity refusal is shown; the refused text in FactPrice raised
                // no message.
                Assert.Equal(new[] { "第2行实退数量不能为空！" }, messages.Texts.ToArray());
            }
        }
    }
}
