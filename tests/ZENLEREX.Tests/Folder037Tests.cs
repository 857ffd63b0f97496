/*
 * Tests the budget period scheme form, which shows one grid row per month for a chosen year and
 * budget type, each with its budget period number. Tests log in, open the form directly and find
 * its controls by name. SaveButtonOperation is called by reflection, and the Messages scope
 * records the save confirmations so they can be counted.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Bud;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 037: the budget periods of a year and budget type.
    /// </summary>
    public class Folder037Tests
    {
        /// <summary>
        /// Showing the form runs its load, which fills gridInputAddRow for the default year and
        /// budget type before any test reads it.
        /// </summary>
        private static Bud_PeriodScheme Open()
        {
            Bud_PeriodScheme frm = new Bud_PeriodScheme();
            frm.Show();
            return frm;
        }

        /// <summary>
        /// Setting these two controls is enough to refill the grid; the row counts asserted after
        /// each call depend on it.
        /// </summary>
        private static void Choose(Bud_PeriodScheme frm, int year, string budgetType)
        {
            ((HNumericUpDown)CommonFunction.FindControl(frm, "KjYear")).Value = year;
            ((InputComboBox)CommonFunction.FindControl(frm, "BudgetTypeCode")).SelectedValue = budgetType;
        }

        private static string BudPeriods(GridInput grid)
        {
            // Joins the BudPeriod of every data row, starting at the first non-fixed row, with a
            // space after each. Empty cells convert to empty strings, so twelve rows without
            // periods still trim to string.Empty, as the second query expects.
            string s = string.Empty;
            for (int r = grid.Rows.Fixed; r < grid.Rows.Fixed + grid.AvailabilityDataRows; r++)
                s += Convert.ToString(grid[r, "BudPeriod"]) + " ";
            return s.Trim();
        }

        [Fact]
        public void PeriodsSetForAYearAndBudgetTypeAreSavedAndQueriedAgain()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Bud_PeriodScheme frm = Open();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Assert.Equal(12, grid.AvailabilityDataRows);
                Assert.Equal(2026, Convert.ToInt32(grid[1, "KjYear"]));
                // Integer division (r + 2) / 3 maps rows 1-3 to 1, 4-6 to 2, 7-9 to 3 and 10-11 to
                // 4. Row 12 gets 4 through the editor, which gives "1 1 1 2 2 2 3 3 3 4 4 4".
                for (int r = 1; r < 12; r++)
                    grid[r, "BudPeriod"] = (r + 2) / 3;
                // the last period is still in the cell editor when save is pressed
                Assert.True(grid.StartEditing(12, grid.Cols["BudPeriod"].Index));
                grid.Editor.Text = "4";
                // Saving twice must succeed both times; the reopened form then proves that the
                // value still in the editor was saved too.
                Ui.Call(frm, "SaveButtonOperation");
                Ui.Call(frm, "SaveButtonOperation");
                Assert.Equal(new[] { "保存完毕！", "保存完毕！" }, messages.Texts.ToArray());
                frm.Close();

                frm = Open();
                grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Assert.Equal("1 1 1 2 2 2 3 3 3 4 4 4", BudPeriods(grid));
                // The same year under budget type 02 keeps twelve month rows but no periods, so
                // periods are stored per year and budget type.
                Choose(frm, 2026, "02");
                Assert.Equal(12, grid.AvailabilityDataRows);
                Assert.Equal(string.Empty, BudPeriods(grid));
                frm.Close();
            }
        }

        [Fact]
        public void AYearWithoutPeriodsShowsNoRowsAndSavesNothing()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Bud_PeriodScheme frm = Open();
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                // Year 2027 has no rows at all, and saving an empty grid shows no message.
                // Switching back to 2026 must bring the twelve rows again.
                Choose(frm, 2027, "01");
                Assert.Equal(0, grid.AvailabilityDataRows);
                Ui.Call(frm, "SaveButtonOperation");
                Assert.Empty(messages.Texts);
                Choose(frm, 2026, "01");
                Assert.Equal(12, grid.AvailabilityDataRows);
                frm.Close();
            }
        }
    }
}
