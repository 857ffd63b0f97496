/*
 * Checks the analysis report generation form. Its save handler sends the login's year and period,
 * which the test reads back from the server through Gl.Query, and then reports completion, with
 * the Creating indicator hidden before and after. A test also shows that an empty period is
 * refused with a message and nothing is sent.
 */
using System;
using System.Data;
using Xunit;
using ZENLEREX.Client.Cwfx;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 004: generating the analysis report of a year and period.
    /// </summary>
    public class Folder004Tests
    {
        [Fact]
        public void GenerateSendsTheLoginsYearAndPeriodAndReportsDone()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwfx_CreateReport frm = new Cwfx_CreateReport();
                frm.Show();
                Assert.False(frm.FindControl("Creating").Visible);
                Ui.Call(frm, "SaveButton_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "报表生成完毕！" }, messages.Texts.ToArray());
                Assert.False(frm.FindControl("Creating").Visible);
                // No field is edited, so the year and period sent are those the form holds right
                // after login. Only the first stored row is read.
                DataRow sent = Gl.Query("Cwfx_CreateReport_Query", "BaseSetDataTable").Rows[0];
                Assert.Equal("2026", sent["KjYear"].ToString());
                Assert.Equal("12", sent["Period"].ToString());
                frm.Close();
            }
        }

        [Fact]
        public void AnEmptyPeriodIsRefusedBeforeAnythingIsSent()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Cwfx_CreateReport frm = new Cwfx_CreateReport();
                frm.Show();
                frm.FindControl("Period").Text = "";
                Ui.Call(frm, "SaveButton_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "会计期间不允许为空！" }, messages.Texts.ToArray());
                // Zero stored rows show that the refusal happens before any request reaches the
                // server.
                Assert.Equal(0, Gl.Query("Cwfx_CreateReport_Query", "BaseSetDataTable").Rows.Count);
                frm.Close();
            }
        }
    }
}
