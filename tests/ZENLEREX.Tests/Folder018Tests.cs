/*
 * Drives the report screens against a test server: each test logs in as 001, opens a custom report
 * through ReportManagementOnMenu with a menu index or through the MyReport panel, and answers the
 * report's parameter dialog before the report form appears. Parameters fills the dialog's
 * parameter grid and presses OK. OpenReport finds the open CommonReport among the application's
 * forms. Data returns the grid on that report's first data tab. The dialog handler is always set
 * up in a using block around the call that opens the dialog, so it is in place before the dialog
 * appears and is disposed once that call returns.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.CR;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 018: a custom report opened from the menu with its parameters, and the report that a "my reports" panel opens.
    /// </summary>
    public class Folder018Tests
    {
        /// <summary>
        /// Answers the report's parameter dialog with these values and OK.
        /// </summary>
        public static Timer Parameters(params string[] values)
        {
            return Ui.When<ReportQueryCondition>(qc =>
            {
                // The header rows come first, so parameter i goes to row Rows.Fixed + i; with one
                // fixed row, "2026" lands in row 1 and "11" in row 2, the rows the other tests
                // address directly.
                GridInput grid = (GridInput)qc.FindControl("gridInputFixedRow");
                for (int i = 0; i < values.Length; i++)
                    grid[grid.Rows.Fixed + i, "ParameterValue"] = values[i];
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Returns the first CommonReport in Application.OpenForms, or null when none is open; the
        /// refusal test relies on the null.
        /// </summary>
        public static CommonReport OpenReport()
        {
            foreach (Form f in Application.OpenForms)
            {
                // Only the first match is returned, so each test closes its report so that a later
                // lookup cannot find an earlier one.
                if (f is CommonReport) return (CommonReport)f;
            }
            return null;
        }

        public static GridQuery Data(CommonReport report)
        {
            TabControl tabs = Ui.Field<TabControl>(report, "tabControlData");
            // The tab title is checked before the cast, so a different first tab fails on its
            // title rather than with an invalid cast.
            Assert.Equal("客户销售汇总", tabs.TabPages[0].Text);
            return (GridQuery)tabs.TabPages[0].Controls[0];
        }

        [Fact]
        public void ReportFromTheMenuShowsTheDataOfTheParametersEntered()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                ReportManagementOnMenu menu = new ReportManagementOnMenu();
                // XS001 is the index that opens a report; the refusal test shows that XS009 and
                // the int 1 do not.
                menu.MenuIndex = "XS001";
                // The handler exists only around this ReportManagement call, so it answers just
                // this opening, with year 2026 and period 11.
                using (Parameters("2026", "11"))
                    menu.ReportManagement();
                CommonReport report = OpenReport();
                Assert.Equal("客户销售汇总表", report.Text);
                GridQuery data = Data(report);
                // Subtracting Rows.Fixed leaves out the header; for 2026/11 two customers have
                // data.
                Assert.Equal(2, data.Rows.Count - data.Rows.Fixed);
                Assert.Equal("北方实业公司", data[2, "客户名称"]);

                // 再次查询时参数保留上次的值,只改期间
                using (Ui.When<ReportQueryCondition>(qc =>
                {
                    GridInput grid = (GridInput)qc.FindControl("gridInputFixedRow");
                    // Row 1 holds the year and row 2 the period, the order in which Parameters
                    // wrote them.
                    Assert.Equal("2026", grid[1, "ParameterValue"]);
                    grid[2, "ParameterValue"] = "12";
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                }))
                    Ui.Toolbar(report, "QueryButton");
                // The GridQuery fetched before the second query is still the one checked here, so
                // the report refills the same grid; period 12 leaves one row, with a sales amount
                // of 25000.
                Assert.Equal(1, data.Rows.Count - data.Rows.Fixed);
                Assert.Equal("25000", data[1, "销售金额"]);
                // Closing the report keeps OpenReport from finding it in a later test.
                report.Close();
            }
        }

        [Fact]
        public void ANumericParameterRefusesTextTypedIntoIt()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                ReportManagementOnMenu menu = new ReportManagementOnMenu();
                menu.MenuIndex = "XS001";
                using (Ui.When<ReportQueryCondition>(qc =>
                {
                    GridInput grid = (GridInput)qc.FindControl("gridInputFixedRow");
                    // Only the year is written straight into the cell; the period goes through the
                    // cell editor so that the number column is in effect.
                    grid[1, "ParameterValue"] = "2026";
                    // the period row makes the value column a number column as the cursor enters it
                    grid.Row = 2;
                    // "11" is entered first and then "abc" into the same cell; FinishEditing
                    // returns true both times, yet the cell keeps the earlier value.
                    foreach (string text in new[] { "11", "abc" })
                    {
                        Assert.True(grid.StartEditing(2, grid.Cols["ParameterValue"].Index));
                        grid.Editor.Text = text;
                        Assert.True(grid.FinishEditing());
                    }
                    // The stored value is the decimal 11m, not the string "11", so the number
                    // column converted the typed text.
                    Assert.Equal(11m, grid[2, "ParameterValue"]);
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                }))
                    menu.ReportManagement();
                // Rows.Count - 1 assumes one fixed row; 2026/11 again gives two data rows.
                Assert.Equal(2, Data(OpenReport()).Rows.Count - 1);
                OpenReport().Close();
            }
        }

        [Fact]
        public void MenuIndexWithoutExactlyOneTemplateIsRefused()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                ReportManagementOnMenu menu = new ReportManagementOnMenu();
                menu.MenuIndex = "XS009";
                menu.ReportManagement();
                // MenuIndex takes both the string "XS009" and the int 1; each index is refused.
                menu.MenuIndex = 1;
                menu.ReportManagement();
                // Each refused attempt adds one message and opens no report, so two attempts leave
                // two identical texts and OpenReport returns null.
                Assert.Equal(2, messages.Texts.Count);
                Assert.All(messages.Texts, t => Assert.Equal("配置信息不正确,请与管理员联系！", t));
                Assert.Null(OpenReport());
            }
        }

        [Fact]
        public void ReportOpenedFromThisFoldersPanelIsTitledWithTheReportName()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = new Form())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                MyReport panel = new MyReport();
                // MyReport is added to a host form, and the host form is shown.
                host.Controls.Add(panel);
                host.Show();
                ListView reports = Ui.Field<ListView>(panel, "listViewReport");
                // The first item is selected before the double-click handler is called, because
                // that handler acts on the selection.
                reports.Items[0].Selected = true;
                string title = null;
                using (Ui.When<ReportQueryCondition>(qc =>
                {
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                    // title stays null unless this CommonReport callback runs, so the final
                    // assertion also shows that the report opened.
                    Ui.When<CommonReport>(r => title = r.Text);
                }))
                    Ui.Call(panel, "listViewReport_DoubleClick", null, EventArgs.Empty);
                // Opened from the panel, the report's title is the report name followed by the
                // year and month in brackets, unlike the plain title of the menu route.
                Assert.Equal("客户销售汇总表(2026年11月)", title);
            }
        }
    }
}
