/*
 * Drives the project ledger list through its condition dialog and through the entries of its
 * detail drop-down, each of which opens another document list for the project under the cursor. A
 * project becomes current when the grid row is set and the grid's click handler is raised. Each
 * drop-down handler is then called directly, and the list it opened is found among the
 * application's open forms. The expected first-row codes and the ProjectCode filter check that
 * each list was narrowed to that one project.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Prj;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 030: the project ledger, its condition dialog and the document lists of its 详细 drop-down.
    /// </summary>
    public class Folder030Tests
    {
        /// <summary>
        /// Opens the project list; its load asks for the condition, answered with the project code given.
        /// </summary>
        private static Prj_ProjectList Open(string projectCode)
        {
            Prj_ProjectList list = new Prj_ProjectList();
            // The handler sits in a using that closes right after Show, because the list's own
            // load is what raises the condition dialog.
            using (Ui.When<Prj_ProjectQc>(qc =>
            {
                qc.FindControl("ProjectCode").Text = projectCode;
                Ui.Call(qc, "OkButton_Click", null, EventArgs.Empty);
            }))
                list.Show();
            return list;
        }

        /// <summary>
        /// Returns the first open form of type T or of a subclass, or null when none is open;
        /// callers read from the result without a check, so a missing form fails as a null
        /// reference.
        /// </summary>
        private static T Opened<T>() where T : FrmList
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is T) return (T)f;
            }
            return null;
        }

        [Fact]
        public void ProjectsAreQueriedByTheConditionDialog()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Prj_ProjectList list = Open("002");
                // Rows.Fixed + 1 means exactly one data row below the header rows, the project
                // with code 002.
                Assert.Equal(list.gridQuery1.Rows.Fixed + 1, list.gridQuery1.Rows.Count);
                Assert.Equal("办公楼改造工程", list.gridQuery1[1, "ProjectName"]);
                // The title bar shows the chosen condition as a label and a value.
                Assert.Equal("项目编码:002", CommonFunction.FindControl(list.TitleBar, "QueryCondition").Text.Trim());
                list.Close();
            }
        }

        [Fact]
        public void EachDetailEntryListsTheDocumentsOfTheClickedProject()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // With an empty code the ledger holds at least two projects, because rows 1 and 2
                // are both used below.
                Prj_ProjectList list = Open("");
                list.gridQuery1.Row = 1;
                // Setting Row alone is not enough: the click handler is what makes the project on
                // that row current for the drop-down entries.
                Ui.Call(list, "gridQuery1_Click", list.gridQuery1, EventArgs.Empty);
                // Each entry holds the drop-down handler name, the list form it must open, the
                // column to read on that list's row 1, and the code expected there.
                object[,] entries =
                {
                    { "menuItem2_Click", typeof(Prj_CgPlanList), "BillCode", "CJ2026110001" },
                    { "menuItem3_Click", typeof(Prj_CgInvoiceList), "BillCode", "FP2026110001" },
                    { "menuItem4_Click", typeof(Prj_PContractList), "CompactCode", "HT2026001" },
                    { "menuItem1_Click", typeof(Prj_PPOtherPlanList), "BillCode", "YL2026100001" },
                    { "menuItem5_Click", typeof(Prj_CgOrderList), "BillCode", "DD2026110001" },
                    { "menuItem6_Click", typeof(Prj_ApPayBillList), "BillCode", "FK2026110001" },
                    { "menuItem7_Click", typeof(Prj_ApNoteList), "BillCode", "PJ2026110001" },
                    { "menuItem11_Click", typeof(Prj_KfStockInBillList), "BillCode", "RK2026110001" },
                    { "menuItem12_Click", typeof(Prj_KfOtherInBillList), "BillCode", "QR2026110001" },
                    { "menuItem13_Click", typeof(Prj_KfMaterialOutBillList), "BillCode", "LL2026120001" },
                    { "menuItem14_Click", typeof(Prj_KfOtherOutBillList), "BillCode", "QC2026120001" },
                    { "menuItem10_Click", typeof(Prj_PPMateOutList), "BillCode", "LS2026120001" },
                };
                for (int i = 0; i < entries.GetLength(0); i++)
                {
                    Ui.Call(list, (string)entries[i, 0], null, EventArgs.Empty);
                    FrmList opened = null;
                    // Only the exact type counts, and the loop keeps the last match, so the list
                    // of that type opened most recently is the one checked.
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType() == (Type)entries[i, 1]) opened = (FrmList)f;
                    }
                    Assert.NotNull(opened);
                    Assert.Equal(entries[i, 3], opened.gridQuery1[1, (string)entries[i, 2]]);
                    // An empty selection means every returned row belongs to P001, the project on
                    // ledger row 1.
                    Assert.Empty(opened.QueryReturnTable.Select("ProjectCode <> 'P001'"));
                    // Closing each list before the next entry leaves only one open candidate of
                    // each type.
                    opened.Close();
                }

                list.gridQuery1.Row = 2;
                Ui.Call(list, "gridQuery1_Click", list.gridQuery1, EventArgs.Empty);
                // On its own the detail toolbar button opens Prj_CgPlanList, here for the project
                // on row 2, which has a single plan row.
                Ui.Toolbar(list, "XiangXButton");
                Prj_CgPlanList plans = Opened<Prj_CgPlanList>();
                Assert.Equal(plans.gridQuery1.Rows.Fixed + 1, plans.gridQuery1.Rows.Count);
                Assert.Equal("镀锌钢管", plans.gridQuery1[1, "MaterialName"]);
                plans.Close();
                list.Close();
            }
        }
    }
}
