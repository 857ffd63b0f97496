/*
 * Tests single pricing of issue lines. The list opens behind its condition dialog; Price opens a
 * matching dialog whose receipt grid is queried and ticked, and OK writes the matched cost back to
 * the list's FactOutMoney and FactPrice. Ui.When registers a handler for a dialog type, so each
 * handler is set up before the call that shows its dialog. Ticks go through StartEditing on the
 * SelectID column, and the asserts show that this toggles the box and fills or clears BcQuantity
 * and NoQuantity.
 */
using System;
using System.Collections.Generic;
using Xunit;
using ZENLEREX.Client.Chhs;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 038: issue lines priced one by one from the receipts they are matched with.
    /// </summary>
    public class Folder038Tests
    {
        /// <summary>
        /// The list after its opening condition dialog was answered with warehouse 01, current row on the first issue line (M001, 3 units).
        /// </summary>
        private static Chhs_SinglePriceList OpenList()
        {
            // Registered before the list is built, because the condition dialog is answered as
            // part of opening the list.
            Ui.When<Chhs_SinglePriceQc>(qc =>
            {
                qc.FindControl("WareHouseCode").Text = "01";
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            });
            Chhs_SinglePriceList list = new Chhs_SinglePriceList();
            list.Show();
            // Warehouse 01 gives exactly two issue lines; row 1, the first of them, is made
            // current so Price acts on it.
            Assert.Equal(2, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
            list.gridQuery1.Row = 1;
            return list;
        }

        /// <summary>
        /// Presses Price on the list and works the matching dialog: Query, then act on its receipt grid.
        /// </summary>
        private static void Price(Chhs_SinglePriceList list, Action<Chhs_SinglePrice, GridInput> act)
        {
            // QueryButton is pressed before act, so the receipt grid is filled when the test ticks
            // it. The toolbar press that opens the dialog comes after the handler is registered.
            Ui.When<Chhs_SinglePrice>(dlg =>
            {
                dlg.QueryButton.PerformClick();
                act(dlg, (GridInput)dlg.FindControl("Grid"));
            });
            Ui.Toolbar(list, "PriceButton");
        }

        private static void Tick(GridInput grid, int row)
        {
            // The bool StartEditing returns is not checked here; the tests rely only on the ticks
            // and quantities they assert afterwards.
            grid.StartEditing(row, grid.Cols["SelectID"].Index);
        }

        [Fact]
        public void AnIssueLineIsPricedFromTheReceiptsItIsMatchedWith()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_SinglePriceList list = OpenList();
                List<string> receipts = new List<string>();
                Price(list, (dlg, grid) =>
                {
                    // Records each receipt's InOutCode in grid order, so the test can assert the
                    // order in which receipts are offered.
                    for (int r = grid.Rows.Fixed; r < grid.Rows.Fixed + grid.AvailabilityDataRows; r++) receipts.Add((string)grid[r, "InOutCode"]);
                    // 2 of the first receipt at 4200, the last 1 from the 4 left of the second at 4300
                    Tick(grid, 1);
                    Tick(grid, 2);
                    // Worked: the line needs 3 units. Receipt 1 gives all 2 of its units and
                    // receipt 2 gives the last 1, leaving 3 of its 4 unmatched. The cost is 2 ×
                    // 4200 + 1 × 4300 = 12700, and the price is 12700 / 3 = 4233.3333 to four
                    // places.
                    Assert.Equal(2m, Convert.ToDecimal(grid[1, "BcQuantity"]));
                    Assert.Equal(1m, Convert.ToDecimal(grid[2, "BcQuantity"]));
                    Assert.Equal(3m, grid[2, "NoQuantity"]);
                    dlg.OkButton.PerformClick();
                });
                Assert.Equal(new[] { "RK202612001", "RK202612004", "RK202612007" }, receipts.ToArray());
                Assert.Equal(12700m, list.gridQuery1[1, "FactOutMoney"]);
                Assert.Equal(4233.3333m, list.gridQuery1[1, "FactPrice"]);
                Assert.Empty(messages.Texts);
                list.Close();
            }
        }

        [Fact]
        public void APricedLineIsUnmatchedAgain()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_SinglePriceList list = OpenList();
                Price(list, (dlg, grid) =>
                {
                    // Ticking only the second receipt takes all 3 units from it, so the cost is 3
                    // × 4300 = 12900.
                    Tick(grid, 2);
                    dlg.OkButton.PerformClick();
                });
                Assert.Equal(12900m, list.gridQuery1[1, "FactOutMoney"]);
                // Abandoning unmatches the line: both cost cells return to null and the one
                // confirmation message is shown.
                Ui.Toolbar(list, "AbandonButton");
                Assert.Equal(new[] { "反核销完毕！" }, messages.Texts.ToArray());
                Assert.Null(list.gridQuery1[1, "FactOutMoney"]);
                Assert.Null(list.gridQuery1[1, "FactPrice"]);
                list.Close();
            }
        }

        [Fact]
        public void SelectAllAndClearAllMatchTheReceiptsAsTickingByHandDoes()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_SinglePriceList list = OpenList();
                Price(list, (dlg, grid) =>
                {
                    // Select-all after a hand tick gives the same split as ticking by hand, 2 and
                    // then 1. The third receipt stays unticked because nothing is left to cover.
                    // Clear-all empties both quantities, so the following OK is refused as not
                    // fully matched.
                    Tick(grid, 1);
                    dlg.AllSelectButton.PerformClick();
                    Assert.Equal(2m, Convert.ToDecimal(grid[1, "BcQuantity"]));
                    Assert.Equal(1m, Convert.ToDecimal(grid[2, "BcQuantity"]));
                    Assert.Equal(false, grid[3, "SelectID"]);
                    dlg.AllClearButton.PerformClick();
                    Assert.Null(grid[1, "BcQuantity"]);
                    Assert.Null(grid[2, "BcQuantity"]);
                    dlg.OkButton.PerformClick();
                });
                Assert.Equal(new[] { "出库单未对应完毕！" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void TheLineMustBeMatchedInFullAndNoFurtherThanItsQuantity()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_SinglePriceList list = OpenList();
                bool stillOpen = false;
                Price(list, (dlg, grid) =>
                {
                    Tick(grid, 1);
                    // OK with only 2 of the 3 units matched is refused. The dialog stays visible
                    // with no SelectData, which is captured in stillOpen, and the handler goes on
                    // working the same grid.
                    dlg.OkButton.PerformClick();
                    stillOpen = dlg.Visible && dlg.SelectData == null;
                    // the second receipt covers the last unit; a third one has nothing left to cover
                    Tick(grid, 2);
                    Tick(grid, 3);
                    Assert.Equal(false, grid[3, "SelectID"]);
                    Assert.Null(grid[3, "BcQuantity"]);
                    // unticking the first gives its 2 units back
                    Tick(grid, 1);
                    Assert.Null(grid[1, "BcQuantity"]);
                    Assert.Equal(2m, grid[1, "NoQuantity"]);
                    // After receipt 1 gives its units back, 1 unit is covered by receipt 2, so
                    // receipt 3 is asked for the remaining 3 - 1 = 2.
                    Tick(grid, 3);
                    Assert.Equal(2m, Convert.ToDecimal(grid[3, "BcQuantity"]));
                });
                Assert.True(stillOpen);
                Assert.Equal(new[] { "出库单未对应完毕！" }, messages.Texts.ToArray());
                // The handler never presses OK again, so the one refusal message is all that is
                // shown and the list line stays unpriced.
                Assert.Null(list.gridQuery1[1, "FactOutMoney"]);
                list.Close();
            }
        }
    }
}
