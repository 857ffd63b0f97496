/*
 * Exercises the spreadsheet report screens against a TestServer after Ui.Login. It covers
 * CellReport opened by menu index, ReportManager with its hbChild designer windows inside
 * MainWindow, and ModelEdit in its distribute, apply, upload and receive kinds. Some dialogs, such
 * as frmInfomation and ReportManager, open while a handler is still running. The Dialogs helper
 * answers them from a timer, and OpenDecember uses Ui.When for the condition form. Private
 * handlers and fields are reached through Ui.Call and Ui.Field, and each test compares the
 * recorded message texts with a fixed sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AxCELL50Lib;
using Xunit;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Client.Cell.SReport;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 014: spreadsheet reports (CellReport from the menu, the report manager in MainWindow, the transfer dialog ModelEdit).
    /// </summary>
    public class Folder014Tests
    {
        /// <summary>
        /// Acts on each form of the named type while it is open (modal dialogs included), once per form.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer raises Tick on the UI thread through the message loop, so it
            /// keeps firing while a modal dialog runs its own loop.
            /// </summary>
            private readonly Timer timer = new Timer();
            /// <summary>
            /// Forms that have already been handled; one that is still visible on later ticks is
            /// skipped rather than acted on again.
            /// </summary>
            private readonly List<Form> done = new List<Form>();

            public Dialogs(string typeName, Action<Form> act)
            {
                // Open forms are polled every 30 ms.
                timer.Interval = 30;
                timer.Tick += delegate
                {
                    // The open forms are copied first, because act may open or close forms, and
                    // changing Application.OpenForms during enumeration would throw.
                    foreach (Form f in new List<Form>(OpenForms()))
                    {
                        // Forms are matched by simple type name, and a form that is not yet
                        // visible waits for a later tick.
                        if (f.GetType().Name != typeName || !f.Visible || done.Contains(f)) continue;
                        // The form is recorded before act runs, so a tick that fires inside act,
                        // for example while act shows a modal, cannot handle it twice.
                        done.Add(f);
                        act(f);
                    }
                };
                timer.Start();
            }

            /// <summary>
            /// Exposes the non-generic FormCollection as IEnumerable&lt;Form&gt; so it can be
            /// copied into a List.
            /// </summary>
            private static IEnumerable<Form> OpenForms()
            {
                foreach (Form f in Application.OpenForms) yield return f;
            }

            /// <summary>
            /// After Dispose no further ticks run, so a matching dialog that opens later is left
            /// unanswered.
            /// </summary>
            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Shows the report modelessly for the menu index given and returns it open; the caller
        /// must close it.
        /// </summary>
        private static CellReport OpenReport(string menuIndex)
        {
            CellReport report = new CellReport();
            report.MenuIndex = menuIndex;
            report.Show();
            return report;
        }

        /// <summary>
        /// 资产负债表 with the report 资产负债表_2026-12 picked by 打开.
        /// </summary>
        private static CellReport OpenDecember()
        {
            // The handler picks the report named in the ReportTime combo and presses OK on the
            // condition form that SelectButtonOperation opens.
            CellReport report = OpenReport("1401");
            Ui.When<CellReportQC>(qc =>
            {
                ((InputComboBox)qc.FindControl("ReportTime")).SelectedValue = "资产负债表_2026-12";
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            });
            Ui.Call(report, "SelectButtonOperation", false);
            return report;
        }

        /// <summary>
        /// Runs the form's own toolbar handler with the named button wrapped in event args, so the
        /// same dispatch as a real click takes place.
        /// </summary>
        private static void Click(CellReport report, string button)
        {
            Ui.Call(report, "toolBarBase_ButtonClick", Ui.Field<ToolBar>(report, "toolBarBase"),
                new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(report, button)));
        }

        /// <summary>
        /// SubItems[0] is the item's own text, so column 0 yields the first column of each row.
        /// </summary>
        private static List<string> Texts(ListView list, int column)
        {
            List<string> texts = new List<string>();
            foreach (ListViewItem item in list.Items) texts.Add(item.SubItems[column].Text);
            return texts;
        }

        [Fact]
        public void ReportFromATemplateIsFilledSavedAndChecked()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (new Dialogs("frmInfomation", f =>
            {
                // This answers the frmInfomation dialog shown during the save, giving the new
                // report its time and period.
                f.Controls.Find("txtReportTime", true)[0].Text = "资产负债表_2026-12";
                f.Controls.Find("txtPeriod", true)[0].Text = "12";
                Ui.Call(f, "btnOK_Click", null, EventArgs.Empty);
            }))
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // The report opens on the latest stored report, whose value in cell (3, 3) is
                // 1200.
                CellReport report = OpenReport("1401");
                AxCell cell = Ui.Field<AxCell>(report, "axCell1");
                Assert.Equal("资产负债表_2026-11-30", Ui.Field<string>(report, "ReportTime"));
                Assert.Equal("1200", cell.GetCellString(3, 3, 0));

                // Add clears the sheet back to the template with OperationState 0. The value is
                // then typed and saved, and the save names the report through the dialog above.
                Click(report, "AddButton");
                Assert.Equal(0, report.OperationState);
                Assert.Equal("", cell.GetCellString(3, 3, 0));
                cell.SetCellDouble(3, 3, 0, 1500);
                Click(report, "SaveButton");
                Assert.Equal(2, report.OperationState);
                Assert.Equal("资产负债表_2026-12", Ui.Field<string>(report, "ReportTime"));

                // Checking stores the logged-in code 001 in sCheck and swaps which of Check and
                // UnCheck is enabled.
                Click(report, "CheckButton");
                Assert.Equal("001", Ui.Field<string>(report, "sCheck"));
                Assert.False(Ui.Field<ToolBarButton>(report, "CheckButton").Enabled);
                Assert.True(Ui.Field<ToolBarButton>(report, "UnCheckButton").Enabled);
                Assert.Equal(new[] { "保存成功！" }, messages.Texts.ToArray());
                report.Close();

                // 资产负债表 opens the latest report, now the new one
                CellReport again = OpenReport("1401");
                // On reopening, the new report, its 1500 value and its checker all come back from
                // storage.
                Assert.Equal("资产负债表_2026-12", Ui.Field<string>(again, "ReportTime"));
                Assert.Equal("1500", Ui.Field<AxCell>(again, "axCell1").GetCellString(3, 3, 0));
                Assert.Equal("001", Ui.Field<string>(again, "sCheck"));
                again.Close();
            }
        }

        [Fact]
        public void TemplateOpenedFromTheManagerIsEditedAndSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (new Dialogs("ReportManager", f => Ui.Call(f, "btnUpdate_Click", null, EventArgs.Empty)))
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                MainWindow main = new MainWindow();
                main.ShowReportManager();
                // The opened template is the first MDI child, and its Tag carries the ModelReport.
                hbChild child = (hbChild)main.MdiChildren[0];
                ModelReport model = (ModelReport)child.Tag;
                Assert.True(model.IsModel);
                Assert.Equal("0001", model.ModelCode);
                Assert.Equal("货币资金", child.Cell1.GetCellString(1, 3, 0));
                // The template holds labels but no values.
                Assert.Equal("", child.Cell1.GetCellString(3, 3, 0));

                child.Cell1.SetCellString(1, 7, 0, "负债合计");
                // Saving through MainWindow stores the edited label change.
                main.Save();
                Assert.Equal(new[] { "保存成功！" }, messages.Texts.ToArray());
                main.Close();
            }
        }

        [Fact]
        public void ManagerListsTemplatesAndReportsAndBrowsesAReport()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                MainWindow main = new MainWindow();
                main.Show();
                ReportManager manager = new ReportManager();
                manager.MainForm = main;
                manager.Show();
                ListView models = Ui.Field<ListView>(manager, "modelListView");
                ListView reports = Ui.Field<ListView>(manager, "reportListView");
                // Both templates are listed, and the reports shown at first belong to the first
                // template, newest first.
                Assert.Equal(new[] { "0001", "0002" }, Texts(models, 0).ToArray());
                Assert.Equal(new[] { "资产负债表_2026-11-30", "资产负债表_2026-10-31" }, Texts(reports, 0).ToArray());
                // Each report row has four sub-items, and the last one holds the checker.
                Assert.Equal(4, reports.Items[0].SubItems.Count);
                Assert.Equal("张三", reports.Items[1].SubItems[3].Text);

                // Selecting the second template refills the report list with that template's
                // single report.
                models.Items[1].Selected = true;
                Assert.Equal(new[] { "利润表_2026-11-30" }, Texts(reports, 0).ToArray());
                models.Items[0].Selected = true;
                reports.Items[1].Selected = true;
                // Browsing opens the selected older report in OperationState 2 with its own cell
                // values.
                Ui.Call(manager, "btnBrowse_Click", null, EventArgs.Empty);
                hbChild child = (hbChild)main.MdiChildren[0];
                Assert.Equal(2, ((ModelReport)child.Tag).OperationState);
                Assert.Equal("资产负债表_2026-10-31", ((ModelReport)child.Tag).ReportTime);
                Assert.Equal("1000", child.Cell1.GetCellString(3, 3, 0));
                main.Close();
            }
        }

        [Fact]
        public void DeletedReportIsGoneAndTheTemplateIsLoaded()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                // Yes is answered to the delete confirmation, whose text names the report.
                messages.Answer = DialogResult.Yes;
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                CellReport report = OpenReport("1401");
                // After Edit and Delete the form falls back to the template: state 0 and an empty
                // cell.
                Click(report, "EditButton");
                Click(report, "DeleteButton");
                Assert.Equal(0, report.OperationState);
                Assert.Equal("", Ui.Field<AxCell>(report, "axCell1").GetCellString(3, 3, 0));
                report.Close();

                // The older report is now the latest one, so it is what opens.
                report = OpenReport("1401");
                Assert.Equal("资产负债表_2026-10-31", Ui.Field<string>(report, "ReportTime"));
                Assert.Equal(new[] { "确实要删除报表:[资产负债表_2026-11-30]吗？" }, messages.Texts.ToArray());
                report.Close();
            }
        }

        [Fact]
        public void TemplateIsDistributedAndAppliedOnlyWhenOneIsOpen()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // ModelEdit kinds 1 and 0 are each run without a template code and then with 0001.
                // The result is four messages in order: refused then succeeded for kind 1, and the
                // same again for kind 0.
                foreach (int kind in new[] { 1, 0 })
                {
                    foreach (string modeCode in new[] { "", "0001" })
                    {
                        ModelEdit edit = new ModelEdit(null, kind);
                        edit.sModeCode = modeCode;
                        edit.Show();
                        TreeView tree = Ui.Field<TreeView>(edit, "treeView1");
                        Assert.Equal("总公司", tree.Nodes[0].Text);
                        tree.Nodes[0].Nodes[0].Checked = true;
                        // Kind 1 calls the extend handler and kind 0 the apply handler, each with
                        // the first company under the root checked.
                        Ui.Call(edit, kind == 1 ? "btnExtend_Click" : "btnApply_Click", null, EventArgs.Empty);
                        edit.Close();
                    }
                }
                Assert.Equal(new[] { "没有模板,不能将模板下发到所选公司！", "成功将模板下发到所选公司！",
                    "没有模板,不能将模板应用于所选公司！", "成功将模板应用于所选公司！" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void ReportsAreUploadedAndReceivedFromTheReceiveFolderAndOpenInTheirPeriod()
        {
            // Without MONO_IOMAP the code's send and receive folders (cwd + "\\接收") are made beside the working
            // directory, so that is a folder inside a temporary one, deleted at the end.
            string cwd = Directory.GetCurrentDirectory();
            // A GUID in the name keeps concurrent or leftover runs from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), "zenlerex-sreport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "work"));
            // The code builds its send and receive folders from the working directory, so that
            // directory is moved into the temporary folder.
            Directory.SetCurrentDirectory(Path.Combine(folder, "work"));
            try
            {
                using (TestServer server = new TestServer())
                using (Messages messages = new Messages())
                {
                    Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                    ModelEdit upload = new ModelEdit(null, 3);
                    upload.Show();
                    TreeView tree = Ui.Field<TreeView>(upload, "treeView1");
                    // The first extend call, with nothing checked, is refused with the first
                    // message; the second call, with a company checked, transfers the reports.
                    Ui.Call(upload, "btnExtend_Click", null, EventArgs.Empty);
                    tree.Nodes[0].Nodes[0].Checked = true;
                    Ui.Call(upload, "btnExtend_Click", null, EventArgs.Empty);
                    upload.Close();

                    // The file name follows the pattern %company%template%report time%.rep. The
                    // receive dialog splits it into a root node titled with the company, with an
                    // empty tag, and a child node tagged with the report time.
                    string file = Path.Combine(new CellFile().FilePath, "%总公司%0001%资产负债表_2026-12.rep");
                    // An empty sheet is saved under that name.
                    new AxCell().SaveFile(file, 0);
                    ModelEdit receive = new ModelEdit(null, 4);
                    receive.Show();
                    tree = Ui.Field<TreeView>(receive, "treeView1");
                    Assert.Equal("", tree.Nodes[0].Tag);
                    Assert.Equal("总公司", tree.Nodes[0].Text);
                    Assert.Equal("资产负债表_2026-12", tree.Nodes[0].Nodes[0].Tag);
                    Assert.Equal("%总公司%0001%资产负债表_2026-12.rep", tree.Nodes[0].Nodes[0].Text);
                    tree.Nodes[0].Nodes[0].Checked = true;
                    // Saving imports the checked file, which gives the third message.
                    Ui.Call(receive, "btnSave_Click", null, EventArgs.Empty);
                    receive.Close();
                    Assert.Equal(new[] { "没有选择任何报表！", "成功传输所选报表！", "文件导入成功！" }, messages.Texts.ToArray());

                    // The received report opens with the year and period of its report time.
                    CellReport report = OpenDecember();
                    Assert.Equal("资产负债表_2026-12", Ui.Field<string>(report, "ReportTime"));
                    // KjYear, Period and ReportDate come from the year and month in the report
                    // time name, and the date is the first day of that month.
                    Assert.Equal(2026, Ui.Field<int>(report, "KjYear"));
                    Assert.Equal(12, Ui.Field<int>(report, "Period"));
                    Assert.Equal("2026-12-01", Ui.Field<string>(report, "ReportDate"));
                    report.Close();
                }
            }
            finally
            {
                // The working directory is restored before the delete, so the folder being removed
                // is no longer in use as the current directory.
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void UsersWithoutRightsAreRefused()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (new Dialogs("ReportManager", f =>
            {
                // In the manager the second template is selected for update, which is refused for
                // lack of edit rights, and the manager is then closed.
                Ui.Field<ListView>(f, "modelListView").Items[1].Selected = true;
                Ui.Call(f, "btnUpdate_Click", null, EventArgs.Empty);
                f.Close();
            }))
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // Under menu 1402, Add and Edit are both refused with the same rights message, and
                // OperationState stays 2.
                CellReport report = OpenReport("1402");
                Click(report, "AddButton");
                Click(report, "EditButton");
                Assert.Equal(2, report.OperationState);
                report.Close();

                MainWindow main = new MainWindow();
                main.ShowReportManager();
                // The refused update opens no designer child.
                Assert.Empty(main.MdiChildren);
                main.Close();
                Assert.Equal(new[] { "您没有此操作的权限！", "您没有此操作的权限！", "没有编辑权限！" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void DuplicateIndexStopsTheSaveBeforeTheDialog()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                CellReport report = OpenReport("1401");
                Click(report, "AddButton");
                // Giving this cell the note ZC01 duplicates an index. The save is refused before
                // frmInfomation, and no Dialogs helper is registered, so a dialog that did open
                // would block the test.
                Ui.Field<AxCell>(report, "axCell1").SetCellNote(3, 4, 0, "ZC01");
                Click(report, "SaveButton");
                Assert.Equal(0, report.OperationState);
                Assert.Single(messages.Texts);
                // The single message ends with the duplicate-index text and names the duplicated
                // value.
                Assert.EndsWith("索引重复！", messages.Texts[0]);
                Assert.Contains("(索引值: ZC01)", messages.Texts[0]);
                report.Close();
            }
        }

        [Fact]
        public void CtrlVPastesInTheDesigner()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                MainWindow main = new MainWindow();
                main.Show();
                // A new empty ModelReport is opened in the designer under a working title.
                main.Open("新报表", new ModelReport(), "");
                hbChild child = (hbChild)main.MdiChildren[0];
                child.Cell1.SetCellString(1, 1, 0, "项目");
                // Cell (1, 1) is copied and the cursor is moved to (2, 3), the cell the paste must
                // fill.
                child.Cell1.CopyRange(1, 1, 1, 1);
                child.Cell1.MoveToCell(2, 3);
                // 0x0100 is WM_KEYDOWN. ProcessCmdKey is called through Ui.Call with Ctrl+V and
                // must return true, meaning the key was handled.
                object[] args = { Message.Create(child.Handle, 0x0100, IntPtr.Zero, IntPtr.Zero), Keys.Control | Keys.V };
                Assert.True((bool)Ui.Call(child, "ProcessCmdKey", args));
                Assert.Equal("项目", child.Cell1.GetCellString(2, 3, 0));
                main.Close();
            }
        }
    }
}
