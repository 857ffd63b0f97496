using System;
using Xunit;
using ZENLEREX.Client.Ft;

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
                dialogs.When<Ft_ExportBrowseQc>(qc =>
                {
                    FtSteps.Type(qc, "TaskDateBegin", "2026-12-05");
                    Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
                });
                Ft_ExportBrowseList list = new Ft_ExportBrowseList();
                list.MdiParent = FtSteps.Desktop();
                list.Show();
                Assert.Equal(2, list.gridQuery1.Rows.Count);
                Assert.Equal("WX202612002", list.gridQuery1[1, "TaskCode"]);
                Assert.Equal("起始日期:2026-12-05", list.TitleBar.Controls["QueryCondition"].Text.Trim());
                Assert.Empty(messages.Texts);
            }
        }
    }
}
