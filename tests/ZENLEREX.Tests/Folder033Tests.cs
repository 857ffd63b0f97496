/*
 * Tests the special release certificate form as the desktop menu opens it, in add state as an MDI
 * child, together with its re-examination dialog. Saving numbers and stores the certificate and
 * moves OperationState from 0 to 2. Checking fills in the checker and enables re-examination, and
 * abandoning the check reverses both. Stored values are read back by running the form layer's
 * query objects with a one-row condition table, so each step is checked against storage and not
 * only against the screen.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Sf;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 033: the special release certificate, opened in add state as the menu opens it, and its re-examinations.
    /// </summary>
    public class Folder033Tests
    {
        /// <summary>
        /// The certificate as the desktop menu opens it (OperationState=0, an MDI child).
        /// </summary>
        private static Sf_SpecialReleaseBill Open(Form desktop)
        {
            Sf_SpecialReleaseBill bill = new Sf_SpecialReleaseBill();
            // State 0 is the add state, in which the form proposes the next certificate number.
            bill.OperationState = 0;
            bill.MdiParent = desktop;
            bill.Show();
            return bill;
        }

        private static Sf_SpecialReleaseBill Entered(Form desktop, string person)
        {
            // Only the person varies; the type and the 20 to 22 hour range are fixed so that a
            // later edit can be compared against the saved type.
            Sf_SpecialReleaseBill bill = Open(desktop);
            bill.FindControl("PersonName").Text = person;
            bill.FindControl("SpecialTypeName").Text = "夜间出厂";
            bill.FindControl("HourBegin").Text = "20";
            bill.FindControl("HourEnd").Text = "22";
            // The certificate is returned already saved, in state 2.
            Ui.Toolbar(bill, "SaveButton");
            return bill;
        }

        private static bool Enabled(Form f, string button)
        {
            return Ui.Field<ToolBarButton>(f, button).Enabled;
        }

        private static DataTable Stored(string objectCode, string name, string value)
        {
            // The condition table gets one row of name and value, the key the query object filters
            // by.
            DataTable key = FrmList.NewQueryConditionTable();
            key.Rows.Add(new object[] { name, value });
            DataSet dsReturn;
            // Execute must report success before the returned table is read, and the rows come
            // back in BaseSetDataTable.
            Assert.True(FrmList.Execute(objectCode, new DataTable[] { key }, out dsReturn));
            return dsReturn.Tables["BaseSetDataTable"];
        }

        private static void TypeCell(GridInput grid, int row, string column, string text)
        {
            // Going through the grid's own editor raises the same edit events as typing does,
            // unlike writing through the indexer.
            grid.Select(row, grid.Cols[column].Index);
            // StartEditing returns false when the cell cannot be edited, which fails the test
            // here.
            Assert.True(grid.StartEditing(row, grid.Cols[column].Index));
            grid.Editor.Text = text;
            // FinishEditing commits the editor text to the cell.
            grid.FinishEditing();
        }

        [Fact]
        public void EnteredCertificateIsNumberedAndSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = Ui.Desktop();
                Sf_SpecialReleaseBill bill = Open(desktop);
                // The proposed number ends in a four-digit sequence that starts at 0001.
                Assert.Equal("3506202612" + "0001", bill.FindControl("SpecialReleaseCode").Text);
                Assert.Equal("2026-12-14", bill.FindControl("MakeDate").Text);
                // Check is unavailable until the certificate has been saved.
                Assert.False(Enabled(bill, "CheckButton"));
                Ui.Toolbar(bill, "SaveButton");
                // Saving with no person is refused, the state stays 0, and the person-name message
                // is recorded.
                Assert.Equal(0, bill.OperationState);
                bill.FindControl("PersonName").Text = "张明";
                bill.FindControl("SpecialTypeName").Text = "夜间出厂";
                Ui.Toolbar(bill, "SaveButton");
                // The save moves the form to state 2 and enables Check, while Re-examine waits
                // until the certificate is checked.
                Assert.Equal(2, bill.OperationState);
                Assert.True(Enabled(bill, "CheckButton"));
                Assert.False(Enabled(bill, "ReexamineButton"));
                // The ProveID shown on the form is the key of the stored row.
                DataTable stored = Stored("Sf_SpecialRelease_QueryOne", "ProveID", bill.FindControl("ProveID").Text);
                Assert.Equal("张明", stored.Rows[0]["PersonName"]);
                Assert.Equal("35062026120001", stored.Rows[0]["SpecialReleaseCode"]);

                Ui.Toolbar(bill, "AddButton");
                // Add proposes the next sequence number, 0002, and clears the entered fields.
                Assert.Equal("35062026120002", bill.FindControl("SpecialReleaseCode").Text);
                Assert.Equal(string.Empty, bill.FindControl("PersonName").Text);
                // The only message shown is the refusal from the empty save.
                Assert.Equal(new[] { "人员姓名不允许为空！" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }

        [Fact]
        public void CheckedCertificateIsReexaminedAndItsCheckAbandoned()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = Ui.Desktop();
                Sf_SpecialReleaseBill bill = Entered(desktop, "李华");
                string proveId = bill.FindControl("ProveID").Text;
                Ui.Toolbar(bill, "CheckButton");
                Assert.Equal("001", bill.FindControl("Checker").Text);
                Assert.Equal("张三", bill.FindControl("CheckerName").Text);
                Assert.False(Enabled(bill, "CheckButton"));
                Assert.True(Enabled(bill, "ReexamineButton"));
                // The checker code is stored, not only displayed.
                Assert.Equal("001", Stored("Sf_SpecialRelease_QueryOne", "ProveID", proveId).Rows[0]["Checker"]);

                // The dialog handler only needs to cover the click on the Re-examine button.
                using (Ui.When<Sf_SpecialReexamine>(re =>
                {
                    Assert.Equal(proveId, re.FindControl("ProveID").Text);
                    Assert.Equal("李华", re.FindControl("PersonName").Text);
                    GridInput grid = Ui.Field<GridInput>(re, "gridInputAddRow");
                    TypeCell(grid, 1, "ReexamineDate", "2026-12-15");
                    TypeCell(grid, 1, "ReexamineResult", "同意放行");
                    // Leaving row 1 saves the re-examination and gives it an ID.
                    grid.Row = 2;
                    Assert.NotNull(grid[1, "ReexamineID"]);
                }))
                    Ui.Toolbar(bill, "ReexamineButton");
                DataTable reexamined = Stored("Sf_SpecialReexamine_QueryAll", "ProveID", proveId);
                Assert.Equal(1, reexamined.Rows.Count);
                Assert.Equal("同意放行", reexamined.Rows[0]["ReexamineResult"]);
                // A query for ProveID 0 finds nothing, so the re-examination rows are tied to this
                // certificate's key.
                Assert.Empty(Stored("Sf_SpecialReexamine_QueryAll", "ProveID", "0").Rows);

                Ui.Toolbar(bill, "AbandonCheckButton");
                Assert.Equal(string.Empty, bill.FindControl("Checker").Text);
                Assert.True(Enabled(bill, "CheckButton"));
                // Abandoning the check clears the stored checker to a database null.
                Assert.Equal(DBNull.Value, Stored("Sf_SpecialRelease_QueryOne", "ProveID", proveId).Rows[0]["Checker"]);
                Assert.Empty(messages.Texts);
                desktop.Close();
            }
        }

        [Fact]
        public void EditedCertificateIsSavedAndDeletedOnceNotChecked()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Form desktop = Ui.Desktop();
                Sf_SpecialReleaseBill bill = Entered(desktop, "王芳");
                string proveId = bill.FindControl("ProveID").Text;
                Ui.Toolbar(bill, "CheckButton");
                // While the certificate is checked, update and delete are refused, so the state
                // stays 2.
                Ui.Toolbar(bill, "UpdateButton");
                Ui.Toolbar(bill, "DelButton");
                Assert.Equal(2, bill.OperationState);

                Ui.Toolbar(bill, "AbandonCheckButton");
                Ui.Toolbar(bill, "UpdateButton");
                // After the check is abandoned, Update enters edit state 1.
                Assert.Equal(1, bill.OperationState);
                bill.FindControl("SpecialTypeName").Text = "节假日出厂";
                // Quit drops the unsaved change and restores the stored type.
                Ui.Toolbar(bill, "QuitButton");
                Assert.Equal("夜间出厂", bill.FindControl("SpecialTypeName").Text);
                Ui.Toolbar(bill, "UpdateButton");
                bill.FindControl("SpecialTypeName").Text = "节假日出厂";
                Ui.Toolbar(bill, "SaveButton");
                Assert.Equal(2, bill.OperationState);
                // A second update followed by a save stores the new type.
                Assert.Equal("节假日出厂", Stored("Sf_SpecialRelease_QueryOne", "ProveID", proveId).Rows[0]["SpecialTypeName"]);

                // Delete asks for confirmation, so the answer is set to Yes beforehand.
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(bill, "DelButton");
                Assert.Empty(Stored("Sf_SpecialRelease_QueryOne", "ProveID", proveId).Rows);
                // After deletion the stored row is gone and the form is cleared.
                Assert.Equal(string.Empty, bill.FindControl("PersonName").Text);
                // The messages are the two lock refusals from while the certificate was checked,
                // followed by the delete confirmation.
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！", "是否删除当前单据？" }, messages.Texts.ToArray());
                desktop.Close();
            }
        }
    }
}
