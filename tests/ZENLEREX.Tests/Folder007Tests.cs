/*
 * Covers the export-task overview list and its query dialog. The first test answers the dialog
 * that opens as soon as the list is shown, so the list loads with a start-date condition, holds
 * one data row and repeats the condition in its title bar. The second test drives the dialog
 * alone: a bad date is refused each time the field is left, and the corrected date is written into
 * the dialog's QueryCondition table.
 */
using System;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class Folder007Tests
    {
        [Fact]
        public void ExportOverviewListsTheTasksFromTheGivenDate()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (FtDialogs dialogs = new FtDialogs())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // Registered before Show, because showing the list opens this query dialog at
                // once.
                dialogs.When<Ft_ExportBrowseQc>(qc =>
                {
                    FtSteps.Type(qc, "TaskDateBegin", "2026-12-05");
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                });
                Ft_ExportBrowseList list = new Ft_ExportBrowseList();
                list.MdiParent = FtSteps.Desktop();
                list.Show();
                // Two rows are the fixed header plus the single task matching the condition.
                Assert.Equal(2, list.gridQuery1.Rows.Count);
                Assert.Equal("WX202612002", list.gridQuery1[1, "TaskCode"]);
                Assert.Equal("起始日期:2026-12-05", list.TitleBar.Controls["QueryCondition"].Text.Trim());
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void AWrongDateIsRefusedOnceEachTimeAndTheCorrectedOneIsTaken()
        {
            using (Messages messages = new Messages())
            {
                Ft_ExportBrowseQc qc = new Ft_ExportBrowseQc();
                qc.Show();
                MyInputText date = (MyInputText)qc.FindControl("TaskDateBegin");
                date.myTextBox1.baseTextBox1.Text = "2026-13-45";
                // 确定 clicked: the field is left, then 确定 again; Mono leaves the field once more as the dialog comes back
                Ui.Call(date, "baseTextBox1_Leave", date, EventArgs.Empty);
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                Ui.Call(date, "baseTextBox1_Leave", date, EventArgs.Empty);
                // Three calls with the bad value yield exactly two messages, the same text twice.
                Assert.Equal(new[] { "起始日期请输入正确的日期！", "起始日期请输入正确的日期！" }, messages.Texts.ToArray());
                date.myTextBox1.baseTextBox1.Text = "2026-12-05";
                Ui.Call(date, "baseTextBox1_Leave", date, EventArgs.Empty);
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                // The count stays at 2, so the corrected date raises no further message on leave
                // or on OK.
                Assert.Equal(2, messages.Texts.Count);
                // The condition is kept as a Name/Value row, with the value in the same text form
                // as typed.
                Assert.Equal("2026-12-05", qc.QueryCondition.Tables["QueryCondition"].Select("Name='TaskDateBegin'")[0]["Value"]);
            }
        }
    }
}
