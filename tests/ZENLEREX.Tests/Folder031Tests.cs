/*
 * Tests the per-material check formula form, opened with a fixed material and check item as an MDI
 * child of the desktop. Rows are entered by writing cells in code, raising the grid's after-edit
 * step for the Formula column, and moving the cursor off the row, which saves it. Reopening the
 * form reads back what was stored. A row of a calculated kind left without a formula must be
 * refused with a message that names the row, and the cursor must stay on it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Client.Qc;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 031: the check formulas of one material and check item, opened as the menu opens them.
    /// </summary>
    public class Folder031Tests
    {
        private static Qc_MatCheckTargetOperate Open(Form desktop)
        {
            Qc_MatCheckTargetOperate frm = new Qc_MatCheckTargetOperate();
            frm.MaterialCode = "M001";
            frm.MaterialName = "冷轧钢板";
            frm.CheckItemCode = "C02";
            frm.CheckItemName = "抗拉强度";
            frm.MdiParent = desktop;
            frm.Show();
            return frm;
        }

        /// <summary>
        /// Enters a row's cells as the grid editor does and leaves the row, which saves it.
        /// </summary>
        private static void EnterRow(GridInput grid, int row, string getDataType, string formula)
        {
            grid.Row = row;
            grid[row, "GetDataType"] = getDataType;
            grid[row, "Formula"] = formula;
            // Cells written through the indexer raise no edit events, so the after-edit step the
            // editor would run is raised here by hand for the Formula column.
            Ui.Call(grid, "OnAfterEdit", new RowColEventArgs(row, grid.Cols["Formula"].Index));
            // Leaving the row is what saves it.
            grid.Row = row + 1;
        }

        [Fact]
        public void FormulasAreEnteredSavedChangedAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_MatCheckTargetOperate frm = Open(desktop);
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Assert.Equal("抗拉强度", CommonFunction.FindControl(frm, "CheckItemName").Text);
                EnterRow(grid, 1, "02", "X>=270");
                // Kind 01 with no formula is accepted, unlike kind 03 in the next test.
                EnterRow(grid, 2, "01", null);
                // An ID on row 1 shows that the row was stored when the cursor left it.
                Assert.NotNull(grid[1, "CheckTargetOperateID"]);
                // Row 1 already has its saved ID, so entering it again changes the stored formula
                // instead of adding a row, as the two rows seen after reopening confirm.
                EnterRow(grid, 1, "02", "X>=275");
                frm.Close();

                frm = Open(desktop);
                grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                Assert.Equal(2, grid.AvailabilityDataRows);
                Assert.Equal("X>=275", grid[1, "Formula"]);
                grid.Row = 2;
                // Deletes the row under the cursor, which is row 2.
                Ui.Call(frm, "DeleteRowOperation");
                frm.Close();

                frm = Open(desktop);
                Assert.Equal(1, Ui.Field<GridInput>(frm, "gridInputAddRow").AvailabilityDataRows);
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void RowOfACalculatedKindWithoutFormulaIsNotSavedAndKeepsTheCursor()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Form desktop = Ui.Desktop();
                Qc_MatCheckTargetOperate frm = Open(desktop);
                GridInput grid = Ui.Field<GridInput>(frm, "gridInputAddRow");
                EnterRow(grid, 1, "03", "");
                // The cursor stays on row 1 because the move to row 2 is refused.
                Assert.Equal(1, grid.Row);
                // Without an ID the row was never stored.
                Assert.Null(grid[1, "CheckTargetOperateID"]);
                Assert.Equal("第(1)行,\"公式\"不能为空！", messages.Texts.Single());
                // 退出 is refused the same way and keeps the form open on the row
                Ui.Toolbar(frm, "ExitButton");
                // The form stays open after the refused exit.
                Assert.False(frm.IsDisposed);
                Assert.Equal(2, messages.Texts.Count);
                frm.Close();
            }
        }
    }
}
