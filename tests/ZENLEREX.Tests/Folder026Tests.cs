/*
 * Tests the warning setup: the list of warning definitions, their edit card, the level grid of a
 * warning and the recipient grid of one level, each against a fresh TestServer with user 001
 * logged in. Levels are keyed by the warning code and recipients by warning code and level. Their
 * stored rows are therefore read back through Stored with one-row key tables built by
 * Gy_BaseAddMsgCode and Gy_BaseAddMsgLevel. The level and recipient grids keep a row on the server
 * once the cursor leaves it, which is why the tests move grid.Row after typing and then look for
 * MsgID or ObjectID. TypeCell goes through the grid's editor, so the same editing path runs as for
 * a user.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Gy;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 026: warning definitions, their levels and the recipients of a level.
    /// </summary>
    public class Folder026Tests
    {
        /// <summary>
        /// The list is opened with Show, not modally, so the test keeps control and can drive it.
        /// </summary>
        private static Gy_Presentiment_SetList OpenList()
        {
            Gy_Presentiment_SetList list = new Gy_Presentiment_SetList();
            list.Show();
            return list;
        }

        private static int FindRow(GridQuery grid, string msgCode)
        {
            // The search starts at the first row after the fixed header rows in the MsgCode
            // column, and it returns -1 when no row has the code, which the deletion test relies
            // on.
            return grid.FindRow(msgCode, grid.Rows.Fixed, grid.Cols["MsgCode"].Index, false);
        }

        /// <summary>
        /// Types a cell as a user would: the editor opens, takes the text and closes.
        /// </summary>
        private static void TypeCell(GridInput grid, int row, string column, string text)
        {
            // Select first makes the cell current, so the row logic sees the edited row as the
            // current one.
            grid.Select(row, grid.Cols[column].Index);
            // StartEditing returns false on a cell that cannot be edited, so a read-only grid
            // fails the test here instead of the text being lost without notice.
            Assert.True(grid.StartEditing(row, grid.Cols[column].Index));
            grid.Editor.Text = text;
            // FinishEditing commits the editor text into the cell.
            grid.FinishEditing();
        }

        /// <summary>
        /// The rows the server holds for an operation asked with one-row tables (as the level and recipient grids ask).
        /// </summary>
        private static DataTable Stored(string objectCode, params DataTable[] tables)
        {
            DataSet dsReturn;
            // A false result from Execute fails the test, and the rows come back in the
            // BaseSetDataTable table of dsReturn.
            Assert.True(FrmList.Execute(objectCode, tables, out dsReturn));
            return dsReturn.Tables["BaseSetDataTable"];
        }

        /// <summary>
        /// Warning 02 is saved from the card, and then a level and a recipient are added through
        /// the nested level and recipient forms opened from the list.
        /// </summary>
        [Fact]
        public void AddedWarningIsSavedWithItsLevelsAndRecipients()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_Presentiment_SetList list = OpenList();
                using (Ui.When<Gy_Presentiment_SetEdit>(edit =>
                {
                    edit.FindControl("MsgCode").Text = "02";
                    edit.FindControl("MsgName").Text = "应收款超期";
                    edit.FindControl("MsgCyc").Text = "2";
                    ((InputComboBox)edit.FindControl("CycUnit")).SelectedValue = "1";
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                    // After a new card is saved it stays open with OperationState 0 again, ready
                    // for the next new record, and the only message is "保存完毕！".
                    Assert.True(edit.Visible);
                    Assert.Equal(0, edit.OperationState);
                }))
                    Ui.Toolbar(list, "AddButton");
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());
                // A row index above 0 shows the list was reloaded with the new warning.
                int row = FindRow(list.gridQuery1, "02");
                Assert.True(row > 0);
                Assert.Equal("应收款超期", list.gridQuery1[row, "MsgName"]);

                // LevelButton acts on the current list row, so warning 02's row is made current
                // first.
                list.gridQuery1.Row = row;
                using (Ui.When<Gy_Presentiment_Msg_LevelList>(levels =>
                {
                    GridInput grid = Ui.Field<GridInput>(levels, "gridInputAddRow");
                    TypeCell(grid, 1, "MsgLevel", "1");
                    TypeCell(grid, 1, "UpperLimit", "100");
                    TypeCell(grid, 1, "DownLimit", "50");
                    // Moving to row 2 leaves row 1, which stores it, and its MsgID is filled
                    // afterwards.
                    grid.Row = 2;
                    Assert.NotNull(grid[1, "MsgID"]);
                    // The cursor goes back to row 1 so that ObjectButton opens the recipients of
                    // level 1.
                    grid.Row = 1;
                    using (Ui.When<Gy_Presentiment_Msg_ObjectList>(objects =>
                    {
                        GridInput recipients = Ui.Field<GridInput>(objects, "gridInputAddRow");
                        TypeCell(recipients, 1, "UserCode", "001");
                        TypeCell(recipients, 1, "UserName", "张三");
                        recipients.Row = 2;
                        Assert.NotNull(recipients[1, "ObjectID"]);
                    }))
                        Ui.Toolbar(levels, "ObjectButton");
                }))
                    Ui.Toolbar(list, "LevelButton");

                // Exactly one level is stored for 02, with upper limit 100, and warning 01 still
                // has none, so the level went only to the warning that opened the grid.
                DataTable stored = Stored("Gy_Presentiment_Msg_Level_QueryAll", new Gy_BaseAddMsgCode().AddMsgCode("02"));
                Assert.Equal(1, stored.Rows.Count);
                Assert.Equal("100", Convert.ToString(stored.Rows[0]["UpperLimit"]));
                Assert.Empty(Stored("Gy_Presentiment_Msg_Level_QueryAll", new Gy_BaseAddMsgCode().AddMsgCode("01")).Rows);
                // The recipient is stored under warning 02 and level 1 only, and the same query
                // for level 2 returns no rows.
                stored = Stored("Gy_Presentiment_Msg_Object_QueryAll", new Gy_BaseAddMsgCode().AddMsgCode("02"), new Gy_BaseAddMsgLevel().AddMsgLevel("1"));
                Assert.Equal("张三", stored.Rows[0]["UserName"]);
                Assert.Empty(Stored("Gy_Presentiment_Msg_Object_QueryAll", new Gy_BaseAddMsgCode().AddMsgCode("02"), new Gy_BaseAddMsgLevel().AddMsgLevel("2")).Rows);
                list.Close();
            }
        }

        [Fact]
        public void EditedWarningAndLevelAreSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_Presentiment_SetList list = OpenList();
                // UpdateButton opens the card for the current list row, which here is the seeded
                // warning 01.
                list.gridQuery1.Row = FindRow(list.gridQuery1, "01");
                using (Ui.When<Gy_Presentiment_SetEdit>(edit =>
                {
                    Assert.Equal("库存低于安全库存", edit.FindControl("MsgName").Text);
                    Assert.Equal("8", edit.FindControl("ExecHour").Text);
                    edit.FindControl("MsgName").Text = "库存不足";
                    Ui.Call(edit, "SaveButton_Click", null, EventArgs.Empty);
                }))
                    Ui.Toolbar(list, "UpdateButton");
                Assert.Equal("库存不足", list.gridQuery1[FindRow(list.gridQuery1, "01"), "MsgName"]);

                // The level list is opened directly, with MsgCode set before Show as the key its
                // rows are loaded and stored under.
                Gy_Presentiment_Msg_LevelList levels = new Gy_Presentiment_Msg_LevelList();
                levels.MsgCode = "01";
                levels.Show();
                GridInput grid = Ui.Field<GridInput>(levels, "gridInputAddRow");
                TypeCell(grid, 1, "MsgLevel", "1");
                TypeCell(grid, 1, "UpperLimit", "10");
                TypeCell(grid, 1, "DownLimit", "0");
                // Leaving row 1 stores the new level; editing it and leaving again updates that
                // same row, so the count stays 1 and UpperLimit becomes 20.
                grid.Row = 2;
                TypeCell(grid, 1, "UpperLimit", "20");
                grid.Row = 2;
                levels.Close();
                DataTable stored = Stored("Gy_Presentiment_Msg_Level_QueryAll", new Gy_BaseAddMsgCode().AddMsgCode("01"));
                Assert.Equal(1, stored.Rows.Count);
                Assert.Equal("20", Convert.ToString(stored.Rows[0]["UpperLimit"]));
                // Only the card's save shows a message; storing levels adds none.
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void DeletedWarningAndLevelLeaveTheServer()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_Presentiment_Msg_LevelList levels = new Gy_Presentiment_Msg_LevelList();
                levels.MsgCode = "01";
                levels.Show();
                GridInput grid = Ui.Field<GridInput>(levels, "gridInputAddRow");
                TypeCell(grid, 1, "MsgLevel", "1");
                TypeCell(grid, 1, "UpperLimit", "10");
                TypeCell(grid, 1, "DownLimit", "0");
                // Leaving row 1 and coming back stores the level and makes it current, so
                // DelButton removes it from the server.
                grid.Row = 2;
                grid.Row = 1;
                Ui.Toolbar(levels, "DelButton");
                Assert.Empty(Stored("Gy_Presentiment_Msg_Level_QueryAll", new Gy_BaseAddMsgCode().AddMsgCode("01")).Rows);
                levels.Close();

                Gy_Presentiment_SetList list = OpenList();
                list.gridQuery1.Row = FindRow(list.gridQuery1, "01");
                // Answer is Yes before the delete, and the row is missing from the list both right
                // after it and after RefreshButton reloads, with the confirmation as the only
                // message.
                messages.Answer = DialogResult.Yes;
                Ui.Toolbar(list, "DelButton");
                Assert.Equal(-1, FindRow(list.gridQuery1, "01"));
                Ui.Toolbar(list, "RefreshButton");
                Assert.Equal(-1, FindRow(list.gridQuery1, "01"));
                Assert.Equal(new[] { "是否删除当前记录？" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void ALevelWhoseUpperLimitIsNotAboveTheLowerIsRefusedAndKeepsTheRow()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_Presentiment_Msg_LevelList levels = new Gy_Presentiment_Msg_LevelList();
                levels.MsgCode = "01";
                levels.Show();
                GridInput grid = Ui.Field<GridInput>(levels, "gridInputAddRow");
                TypeCell(grid, 1, "MsgLevel", "1");
                TypeCell(grid, 1, "UpperLimit", "50");
                TypeCell(grid, 1, "DownLimit", "50");
                // An upper limit of 50 against a lower limit of 50 is refused: the cursor stays on
                // row 1, MsgID stays null and nothing is stored.
                grid.Row = 2;
                Assert.Equal(1, grid.Row);
                Assert.Null(grid[1, "MsgID"]);
                Assert.Equal(new[] { "上限必须大于下限！" }, messages.Texts.ToArray());
                Assert.Empty(Stored("Gy_Presentiment_Msg_Level_QueryAll", new Gy_BaseAddMsgCode().AddMsgCode("01")).Rows);
                levels.Close();
            }
        }

        [Fact]
        public void TheWarningModeClearsAndLocksTheOtherModesTimes()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_Presentiment_SetEdit edit = new Gy_Presentiment_SetEdit();
                edit.Show();
                edit.FindControl("MsgCyc").Text = "5";
                edit.FindControl("TimeDistance").Text = "3";
                GroupRadioButton mode = (GroupRadioButton)edit.FindControl("MsgMode");
                // Mode "1" clears and disables MsgCyc and disables EndMinute, while TimeDistance
                // and ExecHour stay usable; mode "0" clears TimeDistance, disables ExecMinute and
                // enables CycUnit. For example MsgCyc "5" becomes empty as soon as mode 1 is set,
                // while TimeDistance "3" survives until mode 0.
                mode.value = "1";
                Assert.Equal(string.Empty, edit.FindControl("MsgCyc").Text);
                Assert.False(edit.FindControl("MsgCyc").Enabled);
                Assert.False(edit.FindControl("EndMinute").Enabled);
                Assert.Equal("3", edit.FindControl("TimeDistance").Text);
                Assert.True(edit.FindControl("ExecHour").Enabled);
                mode.value = "0";
                Assert.Equal(string.Empty, edit.FindControl("TimeDistance").Text);
                Assert.False(edit.FindControl("ExecMinute").Enabled);
                Assert.True(edit.FindControl("CycUnit").Enabled);
                edit.Close();
            }
        }

        [Fact]
        public void BrowsingLocksTheCardAndAWarningDeletedMeanwhileCannotBeSaved()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                Gy_Presentiment_SetList list = OpenList();
                list.gridQuery1.Row = FindRow(list.gridQuery1, "01");
                bool browsed = false;
                // A double-click opens the card for browsing, with save and inputs disabled and
                // warning 01's stored mode "1" shown; browsed proves the lambda actually ran.
                using (Ui.When<Gy_Presentiment_SetEdit>(edit =>
                {
                    browsed = true;
                    Assert.False(edit.SaveButton.Enabled);
                    Assert.False(edit.FindControl("CycUnit").Enabled);
                    Assert.Equal("1", ((GroupRadioButton)edit.FindControl("MsgMode")).value);
                }))
                    Ui.Call(list, "gridBaseSetQuery_DoubleClick", null, EventArgs.Empty);
                Assert.True(browsed);

                // Warning 01 is deleted on the server directly with this key, while the list still
                // shows it.
                DataTable key = FrmList.NewQueryConditionTable();
                key.Rows.Add(new object[] { "MsgCode", "01" });
                DataSet dsReturn;
                Assert.True(FrmList.Execute("Gy_Presentiment_Set_Delete", new DataTable[] { key }, out dsReturn));
                // the card as the list's 修改 opens it, shown without a modal loop so that its load has ended when checked
                Gy_Presentiment_SetEdit gone = new Gy_Presentiment_SetEdit();
                // QueryCondition and OperationState 1 are set before Show so that the load sees
                // them; finding no record, the card refuses operation, disables save and reports
                // "当前记录已被删除！".
                gone.QueryCondition = key;
                gone.OperationState = 1;
                gone.Show();
                Assert.False(gone.IsAllowOperation);
                Assert.False(gone.SaveButton.Enabled);
                Assert.Equal(new[] { "当前记录已被删除！" }, messages.Texts.ToArray());
                gone.Close();
                list.Close();
            }
        }

        [Fact]
        public void WithoutTheLevelRightTheLevelsAreReadOnly()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                // Both right codes are removed from the logged-in user's rights table, so
                // AddButton is refused with the rights message and the level grid opens read-only
                // with delete disabled.
                foreach (DataRow dr in StaticVariable.dtUserRight.Select("RightCode = 'Gy_Presentiment_Msg_LevelEdit' OR RightCode = 'Gy_Presentiment_Set_Edit'"))
                    StaticVariable.dtUserRight.Rows.Remove(dr);
                Gy_Presentiment_SetList list = OpenList();
                Ui.Toolbar(list, "AddButton");
                Assert.Equal(new[] { "您没有此操作的权限！" }, messages.Texts.ToArray());
                Gy_Presentiment_Msg_LevelList levels = new Gy_Presentiment_Msg_LevelList();
                levels.MsgCode = "01";
                levels.Show();
                Assert.False(Ui.Field<GridInput>(levels, "gridInputAddRow").AllowEditing);
                Assert.False(Ui.Field<ToolBarButton>(levels, "DelButton").Enabled);
                levels.Close();
                list.Close();
            }
        }
    }
}
