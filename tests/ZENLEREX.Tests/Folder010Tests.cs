/*
 * Exercises the Chhs_Dispose form on its two tabs: the first lists warehouses open in the current
 * period and closes the ticked ones, the second lists closed warehouses and reopens the last
 * closed period. Switching tabs changes the period label and swaps which of OkButton and
 * DefaultButton is visible. The last test checks that every close or reopen with nothing ticked is
 * refused with the same message.
 */
using Xunit;
using ZENLEREX.Client.Chhs;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 010: month-end closing and reopening of warehouses for the cost period.
    /// </summary>
    public class Folder010Tests
    {
        private static Chhs_Dispose Open()
        {
            Chhs_Dispose frm = new Chhs_Dispose();
            frm.Show();
            return frm;
        }

        /// <summary>
        /// Finds the tab control by name; index 0 is the open-warehouse tab and index 1 the closed
        /// one.
        /// </summary>
        private static Crownwood.Magic.Controls.TabControl Tab(Chhs_Dispose frm)
        {
            return (Crownwood.Magic.Controls.TabControl)frm.FindControl("Dispose_Tab");
        }

        [Fact]
        public void TickedOpenWarehousesAreClosedForTheCurrentPeriod()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_Dispose frm = Open();
                GridInput open = (GridInput)frm.FindControl("DisposeWareHouseNo");
                Assert.Equal("会计期间: 2026.12", frm.FindControl("lblkjqj").Text);
                Assert.Equal("01", open[1, "WareHouseCode"]);
                // StartEditing on the Select column ticks the first warehouse, as a click would.
                open.StartEditing(1, open.Cols["Select"].Index);
                frm.OkButton.PerformClick();
                Assert.Equal(new[] { "月末结帐完毕！" }, messages.Texts.ToArray());
                frm.Close();
            }
        }

        [Fact]
        public void OnTheClosedTabTheLastClosedPeriodIsReopened()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_Dispose frm = Open();
                Tab(frm).SelectedIndex = 1;
                // This tab shows the previous period, the one that would be reopened, and only
                // DefaultButton is offered.
                Assert.Equal("会计期间: 2026.11", frm.FindControl("lblkjqj").Text);
                Assert.False(frm.OkButton.Visible);
                Assert.True(frm.DefaultButton.Visible);
                // AllSelectButton ticks every row of the closed grid; only the first row is
                // checked here.
                Ui.Call(frm, "AllSelectButton_Click", null, System.EventArgs.Empty);
                Assert.Equal(true, ((GridInput)frm.FindControl("DisposeWareHouseYes"))[1, "Select"]);
                frm.DefaultButton.PerformClick();
                Assert.Equal(new[] { "恢复月末结帐完毕！" }, messages.Texts.ToArray());

                // Back on the first tab, the label returns to the current period and OkButton is
                // visible again.
                Tab(frm).SelectedIndex = 0;
                Assert.Equal("会计期间: 2026.12", frm.FindControl("lblkjqj").Text);
                Assert.True(frm.OkButton.Visible);
                frm.Close();
            }
        }

        [Fact]
        public void AtLeastOneWarehouseMustBeTicked()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Chhs_Dispose frm = Open();
                // Three refusals in order: nothing ticked at the start, again after select-all
                // followed by clear-all, and once on the reopen tab.
                frm.OkButton.PerformClick();
                Ui.Call(frm, "AllSelectButton_Click", null, System.EventArgs.Empty);
                Ui.Call(frm, "AllClearButton_Click", null, System.EventArgs.Empty);
                frm.OkButton.PerformClick();
                Tab(frm).SelectedIndex = 1;
                frm.DefaultButton.PerformClick();
                Assert.Equal(new[] { "至少选定一个仓库！", "至少选定一个仓库！", "至少选定一个仓库！" }, messages.Texts.ToArray());
                frm.Close();
            }
        }
    }
}
