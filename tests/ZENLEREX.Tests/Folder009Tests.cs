/*
 * Hosts two desktop panels in a plain form after login and drives them through private fields and
 * handlers reached via Ui. The board test checks the notice rows, opens a notice read-only by
 * double-click and saves the selected notice's attachment into the temp folder. The reports test
 * checks every column text of a report row, then double-clicks it, fills the report's query dialog
 * and checks the opened report's title and row count.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.CR;
using ZENLEREX.Client.Gy;
using ZENLEREX.Win.LoginDesktop;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 009's desktop panels: the bulletin board and my reports.
    /// </summary>
    public class Folder009Tests
    {
        [Fact]
        public void BulletinBoardListsNoticesOpensOneAndSavesItsAttachment()
        {
            // The attachment is saved under this name in the temp folder; deleting it first keeps
            // a leftover file from passing the read below.
            string saved = Path.Combine(Path.GetTempPath(), "会议安排.txt");
            File.Delete(saved);
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = new Form())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                FrmCallBoard board = new FrmCallBoard();
                host.Controls.Add(board);
                host.Show();
                ListView notices = Ui.Field<ListView>(board, "lvCallBoard");
                Assert.Equal(2, notices.Items.Count);
                Assert.Equal("2026-12-10", notices.Items[0].SubItems[1].Text);
                // Column 3 marks whether a notice has an attachment: the first notice has one and
                // the second has none, which the last part of the test relies on.
                Assert.Equal("有", notices.Items[0].SubItems[3].Text);
                Assert.Equal("", notices.Items[1].SubItems[3].Text);

                notices.Items[0].Selected = true;
                string content = null;
                bool readOnly = false;
                // The edit form opened by the double-click is handled inside Ui.When; its values
                // are copied into locals so they can be asserted after the using block ends.
                using (Ui.When<Gy_CallBoardEdit>(edit =>
                {
                    content = edit.FindControl("Content").Text;
                    readOnly = ((MyInputText)edit.FindControl("CallBoardName")).ReadOnly;
                }))
                    Ui.Call(board, "lvCallBoard_DoubleClick", null, EventArgs.Empty);
                Assert.StartsWith("各部门：定于12月20日下午召开", content);
                Assert.True(readOnly);

                // barButtonItem1 saves the selected notice's attachment to the file named above.
                Ui.Field<DevExpress.XtraBars.BarButtonItem>(board, "barButtonItem1").PerformClick();
                Assert.Equal("2026年度工作会议安排：12月20日14:00，三楼会议室。\n", File.ReadAllText(saved));
                File.Delete(saved);

                // 没有附件的公告不写文件
                notices.Items[0].Selected = false;
                notices.Items[1].Selected = true;
                // With no attachment nothing is written, so the number of files in the temp folder
                // must be unchanged after the click.
                int files = Directory.GetFiles(Path.GetTempPath()).Length;
                Ui.Field<DevExpress.XtraBars.BarButtonItem>(board, "barButtonItem1").PerformClick();
                Assert.Equal(files, Directory.GetFiles(Path.GetTempPath()).Length);
            }
        }

        [Fact]
        public void MyReportsListsTheStateOfEachReportAndOpensOneByDoubleClick()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = new Form())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                ZENLEREX.Win.LoginDesktop.MyReport panel = new ZENLEREX.Win.LoginDesktop.MyReport();
                host.Controls.Add(panel);
                host.Show();
                ListView reports = Ui.Field<ListView>(panel, "listViewReport");
                // All eight column texts of the first report, the last two empty.
                Assert.Equal(new[] { "待审核", "客户销售汇总表(2026年11月)", "2026-11-30", "2026.11", "张三", "2026-12-01", "", "" },
                    Texts(reports.Items[0]));
                Assert.Equal("待审阅", reports.Items[1].Text);
                Assert.Equal("2026-11-05", reports.Items[1].SubItems[7].Text);

                reports.Items[0].Selected = true;
                string title = null;
                int rows = 0;
                // The query dialog is given two parameter values in its fixed rows. The
                // CommonReport handler is registered inside it, before OK, so it catches the
                // report that OK opens; rows counts data rows without fixed ones.
                using (Ui.When<ReportQueryCondition>(qc =>
                {
                    GridInput grid = (GridInput)qc.FindControl("gridInputFixedRow");
                    grid[1, "ParameterValue"] = "2026";
                    grid[2, "ParameterValue"] = "11";
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                    Ui.When<CommonReport>(r =>
                    {
                        title = r.Text;
                        GridQuery data = Folder018Tests.Data(r);
                        rows = data.Rows.Count - data.Rows.Fixed;
                    });
                }))
                    Ui.Call(panel, "listViewReport_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("客户销售汇总表(2026年11月)", title);
                Assert.Equal(2, rows);
            }
        }

        /// <summary>
        /// Collects every sub-item's text; sub-item 0 is the item's own text, so the array starts
        /// with the state column.
        /// </summary>
        private static string[] Texts(ListViewItem item)
        {
            string[] texts = new string[item.SubItems.Count];
            for (int i = 0; i < texts.Length; i++) texts[i] = item.SubItems[i].Text;
            return texts;
        }
    }
}
