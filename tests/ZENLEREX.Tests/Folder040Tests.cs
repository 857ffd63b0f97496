/*
 * Tests the monthly attendance result list. Each test logs in, takes the MDI desktop and opens the
 * list as a child of it, then queries a period through KQ_AtendenceStatQC. From there it drives
 * toolbar buttons, the analysis dialog with its illegal-data list, a person's exception list, and
 * the quick locate by name initials. Stored reads a period's persisted rows from the server
 * through the list's condition query, so check and abandoned check are proven on stored data and
 * not only on the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.KQ;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 040: the monthly attendance results, their condition, the analysis with its illegal data, the exceptions
    /// of a person, check and abandoned check.
    /// </summary>
    public class Folder040Tests
    {
        /// <summary>
        /// The list as an MDI child of the desktop, queried for a period through its condition dialog.
        /// </summary>
        private static KQ_AtendenceStatList Queried(Form desktop, string period)
        {
            KQ_AtendenceStatList list = new KQ_AtendenceStatList();
            // MdiParent is set before Show so the list opens inside the desktop, where later tests
            // look for sibling windows among its MdiChildren.
            list.MdiParent = desktop;
            list.Show();
            using (Ui.When<KQ_AtendenceStatQC>(qc =>
            {
                // The condition dialog must default its year to 2026; only the period is typed
                // before OK.
                Assert.Equal("2026", qc.FindControl("KjYear").Text);
                qc.FindControl("Period").Text = period;
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            }))
                Ui.Toolbar(list, "QueryButton");
            return list;
        }

        private static int FindRow(GridQuery grid, string personCode)
        {
            // Searches the PersonCode column from the first data row and returns the matching row
            // index.
            return grid.FindRow(personCode, grid.Rows.Fixed, grid.Cols["PersonCode"].Index, false);
        }

        /// <summary>
        /// Ticks a line's check box as a click on it does.
        /// </summary>
        private static void Tick(GridQuery grid, int row)
        {
            // Asserting that StartEditing succeeds makes a tick on a non-editable check cell fail
            // the test instead of passing silently.
            Assert.True(grid.StartEditing(row, grid.Cols["SelectFlag"].Index));
        }

        private static DataTable Stored(string period)
        {
            // The condition table carries one Period row, and the server's answer comes back in
            // the ReturnTable of dsReturn.
            DataTable key = FrmList.NewQueryConditionTable();
            key.Rows.Add(new object[] { "Period", period });
            DataSet dsReturn;
            Assert.True(FrmList.Execute("KQ_AtendenceStat_ConditionQuery", new DataTable[] { key }, out dsReturn));
            return dsReturn.Tables["ReturnTable"];
        }

        [Fact]
        public void TheResultsOfAPeriodAreListed()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = Ui.Desktop();
                KQ_AtendenceStatList list = Queried(desktop, "12");
                Assert.Equal(3, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                Assert.Equal("李华", list.gridQuery1[FindRow(list.gridQuery1, "P002"), "PersonName"]);
                // The tick column is column 1 and the name column is read-only, so only the tick
                // is meant to be edited on this list.
                Assert.Equal(1, list.gridQuery1.Cols["SelectFlag"].Index);
                Assert.False(list.gridQuery1.Cols["PersonName"].AllowEditing);
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal(3, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                desktop.Close();
            }
        }

        [Fact]
        public void TheAnalysisOfAPeriodShowsItsIllegalData()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // Answering Yes to the illegal-data prompt opens KQ_ErrorDataList, whose
                // ReturnTable is captured for the single-error assert.
                messages.Answer = DialogResult.Yes;
                KQ_AtendenceStatAns ans = null;
                DataTable errors = null;
                using (Ui.When<KQ_ErrorDataList>(list => errors = (DataTable)list.QueryCondition.Tables["ReturnTable"]))
                using (Ui.When<KQ_AtendenceStatAns>(a =>
                {
                    ans = a;
                    Assert.Equal("12", a.FindControl("Period").Text);
                    Ui.Call(a, "OkButton_Click", null, EventArgs.Empty);
                }))
                    Ui.Toolbar(Queried(Ui.Desktop(), "12"), "StatButton");
                Assert.Equal(new[] { "存在非法数据！是否显示？" }, messages.Texts.ToArray());
                Assert.Equal("只有上班刷卡，没有下班刷卡", errors.Rows.Cast<DataRow>().Single()["ErrorInfo"]);
                // The analysis dialog must be hidden once the error list has been shown.
                Assert.False(ans.Visible);
            }
        }

        [Fact]
        public void ALinesExceptionsOpenBesideTheList()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = Ui.Desktop();
                KQ_AtendenceStatList list = Queried(desktop, "12");
                list.gridQuery1.Row = FindRow(list.gridQuery1, "P002");
                // Double-clicking the current row opens that person's exceptions as another child
                // of the desktop, titled with the person's name followed by an underscore.
                Ui.Call(list, "gridBaseSetQuery_DoubleClick", null, EventArgs.Empty);
                KQ_ExceptionList exceptions = desktop.MdiChildren.OfType<KQ_ExceptionList>().Single();
                Assert.StartsWith("李华_", exceptions.Text);
                Assert.Equal(2, exceptions.gridQuery1.Rows.Count - exceptions.gridQuery1.Rows.Fixed);
                Assert.Equal("旷工", exceptions.gridQuery1[1, "ExceptionTypeName"]);
                desktop.Close();
            }
        }

        [Fact]
        public void TickedLinesAreCheckedAndTheirCheckAbandoned()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = Ui.Desktop();
                KQ_AtendenceStatList list = Queried(desktop, "12");
                GridQuery grid = list.gridQuery1;
                // Pressed with nothing ticked, this gives the select-a-record message, the only
                // message the test expects.
                Ui.Toolbar(list, "CheckButton");
                Tick(grid, FindRow(grid, "P001"));
                Tick(grid, FindRow(grid, "P003"));
                Ui.Toolbar(list, "CheckButton");
                // Both ticked lines get the logged-in user as checker, the unticked line keeps an
                // empty checker, and the ticks are cleared afterwards.
                Assert.Equal("张三", grid[FindRow(grid, "P001"), "CheckerName"]);
                Assert.Equal("张三", grid[FindRow(grid, "P003"), "CheckerName"]);
                Assert.Equal(string.Empty, grid[FindRow(grid, "P002"), "CheckerName"]);
                Assert.Equal(false, grid[FindRow(grid, "P001"), "SelectFlag"]);
                // the other ticked line's ID is not written into the first one
                Assert.Equal(new[] { "2", "3", "4" }, Stored("12").Rows.Cast<DataRow>().Select(r => r["AttendanceStatResultID"].ToString()).ToArray());
                // 刷新 shows the checker the stand-in kept from the login (the request names none)
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal("张三", grid[FindRow(grid, "P003"), "CheckerName"]);

                // Abandoning a check on the re-ticked line clears its checker after refresh and
                // leaves the other checked line alone.
                Tick(grid, FindRow(grid, "P003"));
                Ui.Toolbar(list, "AbandonCheckButton");
                Ui.Toolbar(list, "RefreshButton");
                Assert.Null(grid[FindRow(grid, "P003"), "CheckerName"]);
                Assert.Equal("张三", grid[FindRow(grid, "P001"), "CheckerName"]);
                Assert.Equal(new[] { "请选择记录！" }, messages.Texts.ToArray());
                desktop.Close();

                // Period 11 is opened on a fresh desktop with its first line already checked;
                // abandoning that check stores DBNull in Checker.
                list = Queried(Ui.Desktop(), "11");
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);
                Tick(list.gridQuery1, 1);
                Ui.Toolbar(list, "AbandonCheckButton");
                Assert.Equal(DBNull.Value, Stored("11").Rows[0]["Checker"]);
                list.MdiParent.Close();
            }
        }

        [Fact]
        public void QuickLocateFindsTheNextNameByItsInitials()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Form desktop = Ui.Desktop();
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                KQ_AtendenceStatList list = Queried(desktop, "12");
                // With the locate box still empty this gives the enter-initials message. After
                // "wf" is typed, a search from row 1 moves to P003 in column 6, the column passed
                // in.
                Ui.Call(list, "LocateOperation", 6, "PersonName");
                list.FindControl("QuickLocate").Text = "wf";
                list.gridQuery1.Row = 1;
                Ui.Call(list, "LocateOperation", 6, "PersonName");
                Assert.Equal("P003", list.gridQuery1[list.gridQuery1.Row, "PersonCode"]);
                Assert.Equal(6, list.gridQuery1.Col);
                // A further search finds no later match, reports the end of the list and returns
                // to row 1.
                Ui.Call(list, "LocateOperation", 6, "PersonName");
                Assert.Equal(1, list.gridQuery1.Row);
                Assert.Equal(new[] { "请先录入搜索需要的姓名声母,然后再按‘空格’键进行搜索!", "已经搜到末尾,继续按‘空格’键,系统将从第一行开始,重新搜索！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }
    }
}
