/*
 * Exercises the fixed-asset forms against a test server. Each test logs in, opens a list, answers
 * its modal dialogs and then checks the grid, the message boxes recorded by Messages and the rows
 * read back from the server. Press raises the toolbar's own click event, Enter types into an input
 * and runs the form's leave handler, and WhenShown arms a one-shot timer that acts on the next
 * visible dialog of a type. WhenShown must be armed before the press that opens the dialog,
 * because that press blocks in the dialog's modal loop. Jobs tests check work that succeeds, and
 * Rules tests check the refusal messages in the order the code shows them.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Gdzc;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Folder 024, fixed assets: asset cards (query, add, browse, change, batch change, disposal, delete),
    /// change records, equipment change bills. The stand-in's current period is 2026.12 (1st to 31st,
    /// depreciated on the 10th for company 01, not depreciated for company 02).
    /// </summary>
    public class Folder024Tests
    {
        #region Helpers
        /// <summary>Presses a toolbar button as a click does.</summary>
        private static void Press(Form f, string sButton)
        {
            // ToolBar.OnButtonClick raises ButtonClick, so whichever handler the form wired to its
            // toolbar runs, just as it does for a mouse click.
            Ui.Call(Ui.Field<ToolBar>(f, "toolBarBase"), "OnButtonClick", new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(f, sButton)));
        }

        /// <summary>Runs the action once on the first visible form of type T (a modal dialog waits for it in its own loop).</summary>
        private static Timer WhenShown<T>(Action<T> act) where T : Form
        {
            // Unlike FtDialogs, this matches subclasses of T as well, and it runs the action
            // synchronously inside the tick.
            Timer timer = new Timer();
            timer.Interval = 30;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!(f is T) || !f.Visible) continue;
                    // Stopping before the action runs means a slow action, or a dialog the action
                    // opens, cannot trigger it again. A WhenShown armed inside the action still
                    // fires, because the newly opened modal loop keeps processing ticks.
                    timer.Stop();
                    act((T)f);
                    return;
                }
            };
            timer.Start();
            // The timer is returned so that callers can dispose of it with using. A timer that
            // never found its form keeps polling until it is disposed.
            return timer;
        }

        /// <summary>Types into an input and leaves it.</summary>
        private static void Enter(FrmBase f, string sName, string sText)
        {
            Control c = f.FindControl(sName);
            // Setting Text alone does not run the form's leave logic, so the handler is called
            // with the control as the sender. This is what fills AssetCode after SortCode is
            // entered.
            c.Text = sText;
            Ui.Call(f, "Generated_TextChangedLeave", c, EventArgs.Empty);
        }

        /// <summary>
        /// Setting SelectedValue fires the combo's own change handling.
        /// ChangeTypeUnlocksOnlyItsOwnInputs relies on this to switch which inputs are read-only.
        /// </summary>
        private static void Choose(FrmBase f, string sName, string sValue)
        {
            ((InputComboBox)f.FindControl(sName)).SelectedValue = sValue;
        }

        /// <summary>The card list queried through its condition dialog.</summary>
        private static Gdzc_CardList QueriedList(Action<Gdzc_CardQc> fill)
        {
            Gdzc_CardList list = new Gdzc_CardList();
            list.Show();
            // This is armed before QueryButton because the press blocks until the condition dialog
            // has been confirmed.
            WhenShown<Gdzc_CardQc>(qc => { fill(qc); qc.OkButton.PerformClick(); });
            Press(list, "QueryButton");
            return list;
        }

        private static Gdzc_CardList QueriedList(string sName, string sValue)
        {
            // A null name leaves the conditions empty, so every card is listed.
            return QueriedList(qc => { if (sName != null) qc.FindControl(sName).Text = sValue; });
        }

        private static string[] Column(GridQuery grid, string sColumn)
        {
            // Only data rows are read, starting below the fixed rows. Convert.ToString turns null
            // and DBNull into empty strings, which is how unset cells compare.
            string[] s = new string[grid.Rows.Count - grid.Rows.Fixed];
            for (int i = 0; i < s.Length; i++) s[i] = Convert.ToString(grid[grid.Rows.Fixed + i, sColumn]);
            return s;
        }

        private static DataSet Server(string sObjectCode, string sName, string sValue)
        {
            DataTable dt = FrmList.NewQueryConditionTable();
            dt.Rows.Add(new object[] { sName, sValue });
            DataSet ds;
            Assert.True(FrmList.Execute(sObjectCode, new DataTable[] { dt }, out ds));
            return ds;
        }

        /// <summary>Stores one BillMainDataTable row (pairs of column and value) through an insert operation.</summary>
        private static void Insert(string sObjectCode, params string[] sNameValue)
        {
            // Every column is a string column named by the even entries, and the odd entries are
            // the values. An odd-length array throws at sNameValue[i + 1].
            DataTable dt = new DataTable("BillMainDataTable");
            for (int i = 0; i < sNameValue.Length; i += 2) dt.Columns.Add(sNameValue[i]);
            DataRow dr = dt.NewRow();
            for (int i = 0; i < sNameValue.Length; i += 2) dr[sNameValue[i]] = sNameValue[i + 1];
            dt.Rows.Add(dr);
            DataSet ds;
            Assert.True(FrmList.Execute(sObjectCode, new DataTable[] { dt }, out ds));
        }
        #endregion

        #region Jobs
        [Fact]
        public void CardsAreQueriedByCondition()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("SortCode", "02");
                // Sort 02 holds two cards before any test adds one.
                Assert.Equal(new[] { "020001", "020002" }, Column(list.gridQuery1, "AssetCode"));
                list.Close();
            }
        }

        [Fact]
        public void AddedCardGetsTheNextCodeAndJoinsTheList()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("SortCode", "02");
                string sCode = null;
                int iState = -1;
                WhenShown<Gdzc_CardAddNew>(card =>
                {
                    // Entering the sort runs the leave handler, which assigns the next free code
                    // in that sort. Here that is 020003, after 020001 and 020002.
                    Enter(card, "SortCode", "02");
                    sCode = card.FindControl("AssetCode").Text;
                    Enter(card, "AssetName", "激光切割机");
                    Enter(card, "DeprMethodCode", "03");
                    Enter(card, "DeprRate", "0.0079");
                    Enter(card, "UseYears", "10");
                    Enter(card, "EnterAccCountDate", "2026-12-14");
                    Enter(card, "FaValueForeign", "50000");
                    Enter(card, "SalvageRate", "0.05");
                    Press(card, "SaveButton");
                    iState = card.OperationState;
                    card.Close();
                });
                // The press returns only after the card dialog closes, so sCode and iState are set
                // by then.
                Press(list, "AddButton");
                Assert.Empty(messages.Texts);
                Assert.Equal("020003", sCode);
                // A successful save leaves OperationState at 2. The refused saves in the Rules
                // tests leave it at 0.
                Assert.Equal(2, iState);
                Assert.Equal(new[] { "020001", "020002", "020003" }, Column(list.gridQuery1, "AssetCode"));
                // SalvageValue is 50000 × 0.05 = 2500.00. KjYearPeriod is the current period, and
                // Equity starts at the original value.
                DataRow dr = Server("Gdzc_CardList_ConditionQueryOperation", "AssetCode", "020003").Tables["ReturnTable"].Rows[0];
                Assert.Equal(new object[] { "激光切割机", "1", "2026.12", "50000", "2500.00", "50000" },
                    new object[] { dr["AssetName"], dr["CardType"], dr["KjYearPeriod"], dr["FaValue"], dr["SalvageValue"], dr["Equity"] });
                list.Close();
            }
        }

        [Fact]
        public void LastCardOpensAndPagesBack()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList(null, null);
                // Rows.Count − 1 is the index of the last data row.
                list.gridQuery1.Row = list.gridQuery1.Rows.Count - 1;
                string[] shown = new string[2];
                WhenShown<Gdzc_CardAddNew>(card =>
                {
                    shown[0] = card.FindControl("AssetName").Text;
                    // The card moves off the last card to another one, which is expected to be the
                    // second asset in the array.
                    Press(card, "TopRowButton");
                    shown[1] = card.FindControl("AssetName").Text;
                    card.Close();
                });
                Press(list, "CardButton");
                Assert.Equal(new[] { "复印机", "小轿车" }, shown);
                list.Close();
            }
        }

        [Fact]
        public void ChangeIsSavedAndShownInTheCardsHistory()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("AssetCode", "020001");
                list.gridQuery1.Row = 1;
                WhenShown<Gdzc_AssetChange>(f =>
                {
                    Choose(f, "VarCode", "302");
                    Enter(f, "DeptCode", "202");
                    Enter(f, "VarReason", "调入二车间");
                    Press(f, "SaveButton");
                    f.Close();
                });
                Press(list, "ChangeButton");
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());

                string[] history = null;
                // The history dialog is armed inside the card's action because the Variation click
                // blocks in that dialog's modal loop.
                WhenShown<Gdzc_CardAddNew>(card =>
                {
                    WhenShown<Gdzc_AssetChangeList>(h =>
                    {
                        // The header label combines the asset code, name and model. The single
                        // change record then contributes one VarCode and one DeptCode.
                        history = new[] { h.FindControl("AssetName").Text }.Concat(Column(h.gridQuery1, "VarCode")).Concat(Column(h.gridQuery1, "DeptCode")).ToArray();
                        h.Close();
                    });
                    ((XPButton)card.FindControl("Variation")).PerformClick();
                    card.Close();
                });
                Press(list, "CardButton");
                Assert.Equal(new[] { "资产:(020001)数控车床   规格型号:CK6140", "302", "202" }, history);
                list.Close();
            }
        }

        [Fact]
        public void BatchChangeIsSavedForTheListedCards()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("SortCode", "02");
                WhenShown<Gdzc_BatchAssetChange>(f =>
                {
                    // The first save is refused because StateCode is still empty. The second save
                    // goes through once a state has been entered.
                    Choose(f, "VarCode", "303");
                    Press(f, "SaveButton");
                    Enter(f, "StateCode", "02");
                    Press(f, "SaveButton");
                });
                Press(list, "BatchChange");
                Assert.Equal(new[] { "使用状况不能为空！", "批量变动保存完毕！" }, messages.Texts.ToArray());
                // listed in the change list like single changes, one per card with its asset, and deleted one by one
                WhenShown<Gdzc_CardVarListQc>(qc => qc.OkButton.PerformClick());
                Gdzc_CardVarList changes = new Gdzc_CardVarList();
                changes.Show();
                Assert.Equal(new[] { "020001", "020002" }, Column(changes.gridQuery1, "AssetCode"));
                Assert.Equal(new[] { "数控车床", "叉车" }, Column(changes.gridQuery1, "AssetName"));
                Assert.Equal(new[] { "02", "02" }, Column(changes.gridQuery1, "StateCode"));
                // Deleting row 1 removes the record for 020001. The unfiltered server query then
                // returns only the record for 020002.
                changes.gridQuery1.Row = 1;
                Press(changes, "DeleteButton");
                // DataTable.Select() with no filter returns every row, and the LINQ Select
                // projects each row to its asset code.
                Assert.Equal(new[] { "020002" }, Server("Gdzc_CardVarList_QueryAll", "AssetCode", "").Tables["ReturnTable"].Select().Select(r => r["AssetCode"].ToString()).ToArray());
                changes.Close();
                list.Close();
            }
        }

        [Fact]
        public void DisposalIsSavedAsAChangeRecord()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("AssetCode", "020002");
                list.gridQuery1.Row = 1;
                WhenShown<Gdzc_AssetLesson>(f =>
                {
                    Choose(f, "VarCode", "402");
                    Enter(f, "VarReason", "无法修复");
                    Press(f, "SaveButton");
                    f.Close();
                });
                Press(list, "LessonButton");
                Assert.Equal(new[] { "保存完毕！" }, messages.Texts.ToArray());
                // CardID 3 is the card id under which this data holds 020002.
                DataRow dr = Server("Gdzc_CardVarList_QueryAll", "CardID", "3").Tables["ReturnTable"].Rows[0];
                Assert.Equal(new object[] { "020002", "402", "无法修复" }, new object[] { dr["AssetCode"], dr["VarCode"], dr["VarReason"] });
                list.Close();
            }
        }

        [Fact]
        public void CardIsDeletedFromTheList()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                // The delete confirmation is answered Yes, and its question is still recorded as a
                // message.
                messages.Answer = DialogResult.Yes;
                Gdzc_CardList list = QueriedList("SortCode", "02");
                // Row 2 is 020002, the second card of sort 02.
                list.gridQuery1.Row = 2;
                Press(list, "DelButton");
                Assert.Equal(new[] { "是否删除当前记录？" }, messages.Texts.ToArray());
                Assert.Equal(new[] { "020001" }, Column(list.gridQuery1, "AssetCode"));
                Assert.Empty(Server("Gdzc_CardList_ConditionQueryOperation", "AssetCode", "020002").Tables["ReturnTable"].Rows);
                list.Close();
            }
        }

        [Fact]
        public void ChangeRecordsAreListedAndDeleted()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                // The two change records are stored straight through the insert operation, one for
                // each asset, so the list has something to filter.
                Insert("Gdzc_AssetChange_InsertOperation", "CardID", "2", "AssetCode", "020001", "VarCode", "303", "BillDate", "2026-12-14", "ChangeID", "", "DetailID", "");
                Insert("Gdzc_AssetChange_InsertOperation", "CardID", "1", "AssetCode", "010001", "VarCode", "302", "BillDate", "2026-12-14", "ChangeID", "", "DetailID", "");
                // Filtering on 020001 leaves only its 303 record, and deleting that record empties
                // the grid. The record for 010001 stays on the server.
                WhenShown<Gdzc_CardVarListQc>(qc => { qc.FindControl("AssetCode").Text = "020001"; qc.OkButton.PerformClick(); });
                Gdzc_CardVarList list = new Gdzc_CardVarList();
                list.Show();
                Assert.Equal(new[] { "303" }, Column(list.gridQuery1, "VarCode"));
                list.gridQuery1.Row = 1;
                Press(list, "DeleteButton");
                Assert.Equal(new[] { "请确认是否删除当前记录？" }, messages.Texts.ToArray());
                Assert.Empty(Column(list.gridQuery1, "VarCode"));
                Assert.Equal(new[] { "010001" }, Server("Gdzc_CardVarList_QueryAll", "AssetCode", "").Tables["ReturnTable"].Select().Select(r => r["AssetCode"].ToString()).ToArray());
                list.Close();
            }
        }

        [Fact]
        public void EquipmentChangeBillIsGenerated()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_DevVariList list = new Gdzc_DevVariList();
                // The test opens the condition dialog with the Query button, not on first activation.
                list.IsFirstLoad = false;
                list.Show();
                WhenShown<Gdzc_DevVariQc>(qc => qc.OkButton.PerformClick());
                Press(list, "QueryButton");
                list.gridQuery1.Row = 1;
                // Generating fills the change code and records the generating user in Checker and
                // CheckerName.
                Press(list, "CheckButton");
                Assert.Equal(new[] { "生成完毕！" }, messages.Texts.ToArray());
                Assert.Equal("BG202612001", list.gridQuery1[1, "ChangeCode"]);
                Assert.Equal("001", list.gridQuery1[1, "Checker"]);
                // the generator's name is stored beside the code, so the bill is not generated twice
                Assert.Equal("张三", list.gridQuery1[1, "CheckerName"]);
                // Pressing again on the same row is refused, and the refusal is the latest
                // message.
                Press(list, "CheckButton");
                Assert.Equal("当前变动单已生成，不能再次生成！", messages.Texts.Last());
                list.Close();
            }
        }
        #endregion

        #region Rules
        [Fact]
        public void ThisPeriodsNewCardIsNotChangedDisposedOrBatchChanged()
        {
            // Each of these timers closes its dialog if one opens anyway. The press then returns
            // and the message assertion fails, instead of the test hanging in a modal loop. All
            // timers are disposed when the test ends.
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (WhenShown<Gdzc_AssetChange>(f => f.Close()))
            using (WhenShown<Gdzc_AssetLesson>(f => f.Close()))
            using (WhenShown<Gdzc_BatchAssetChange>(f => f.Close()))
            {
                Ui.Login(server.Url, "001", "001");
                // The card is stored with the current accounting year and period, which makes it a
                // new asset of this period.
                Insert("Gdzc_CardAddnew_InsertOperation", "CardID", "", "CompanyID", "01", "SortCode", "02", "AssetCode", "020009", "AssetName", "新车床",
                    "CardType", "1", "KjYear", "2026", "Period", "12");
                Gdzc_CardList list = QueriedList("SortCode", "02");
                // Row 3 is the inserted 020009, listed after the two existing cards of sort 02.
                list.gridQuery1.Row = 3;
                Press(list, "ChangeButton");
                Press(list, "LessonButton");
                Press(list, "BatchChange");
                Assert.Equal(new[] { "当前会计期间\"新增资产\",不能进行资产变动或减少！", "当前会计期间\"新增资产\",不能进行资产变动或减少！",
                    "卡片中存在新增资产,不能进行批量变动！" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void BatchChangeIsRefusedForNoCardsMixedCompaniesOrDisposedCards()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (WhenShown<Gdzc_BatchAssetChange>(f => f.Close()))
            {
                Ui.Login(server.Url, "001", "001");
                // Sort 99 lists no cards, an unfiltered query mixes companies, and company 01
                // alone includes a disposed card. Each case produces one of the three refusals, in
                // that order.
                Gdzc_CardList list = QueriedList("SortCode", "99");
                Press(list, "BatchChange");
                list.Close();
                list = QueriedList(null, null);
                Press(list, "BatchChange");
                list.Close();
                list = QueriedList(qc => Choose(qc, "CompanyID", "01"));
                Press(list, "BatchChange");
                Assert.Equal(new[] { "没有数据,不能批量变动！", "存在不同公司的卡片不能进行批量变动！", "卡片中存在已减少的资产,不能进行批量变动！" },
                    messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void ChangeIsRefusedWithoutAChangeOutsideThePeriodOrWithoutADepreciationRate()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("AssetCode", "020001");
                list.gridQuery1.Row = 1;
                WhenShown<Gdzc_AssetChange>(f =>
                {
                    // Saving with only a change type picked is refused because nothing changed.
                    // The saves that follow are refused by date: first a date outside the period,
                    // then a date inside the period but before company 01's depreciation day. The
                    // last save is refused by a zero rate on change type 304.
                    Choose(f, "VarCode", "302");
                    Press(f, "SaveButton");
                    Enter(f, "DeptCode", "202");
                    Enter(f, "BillDate", "2026-11-30");
                    Press(f, "SaveButton");
                    Enter(f, "BillDate", "2026-12-05");
                    Press(f, "SaveButton");
                    Enter(f, "BillDate", "2026-12-14");
                    Choose(f, "VarCode", "304");
                    Enter(f, "DeprRate", "0");
                    Press(f, "SaveButton");
                    f.Close();
                });
                Press(list, "ChangeButton");
                // The range message quotes dates in the current culture's short date format, so
                // the expected text is built the same way.
                Assert.Equal(new[] { "当前资产未发生变动！", "\"变动日期\"为非当前会计期间日期,不能进行资产变动！",
                    "\"变动日期\"应在\"" + new DateTime(2026, 12, 10).ToShortDateString() + "\"和\"" + new DateTime(2026, 12, 31).ToShortDateString() + "\"之间！",
                    "月折旧率不能为空或为零！" }, messages.Texts.ToArray());
                // None of the refused saves stored a record for CardID 2.
                Assert.Empty(Server("Gdzc_CardVarList_QueryAll", "CardID", "2").Tables["ReturnTable"].Rows);
                list.Close();
            }
        }

        [Fact]
        public void ChangeTypeUnlocksOnlyItsOwnInputs()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("AssetCode", "020001");
                list.gridQuery1.Row = 1;
                bool[] locked = null;
                WhenShown<Gdzc_AssetChange>(f =>
                {
                    Func<string, bool> ro = s => ((MyInputText)f.FindControl(s)).ReadOnly;
                    Choose(f, "VarCode", "302");
                    // Type 302 unlocks only DeptCode. Type 305 unlocks only DeprSum, so FaValue
                    // stays read-only under both.
                    bool[] dept = { ro("DeptCode"), ro("DeprSum"), ro("FaValue") };
                    Choose(f, "VarCode", "305");
                    locked = dept.Concat(new[] { ro("DeptCode"), ro("DeprSum"), ro("FaValue") }).ToArray();
                    f.Close();
                });
                Press(list, "ChangeButton");
                Assert.Equal(new[] { false, true, true, true, false, true }, locked);
                list.Close();
            }
        }

        [Fact]
        public void DisposalIsRefusedOutsideThePeriodOrBeforeDepreciation()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                // The condition "0" lists both 020001 and 040001.
                Gdzc_CardList list = QueriedList("AssetCode", "0");
                foreach (string sCode in new[] { "020001", "040001" })
                {
                    // Adding 1 turns the data index into a grid row, which assumes a single fixed
                    // row. A code that is missing would select row 0.
                    list.gridQuery1.Row = Array.IndexOf(Column(list.gridQuery1, "AssetCode"), sCode) + 1;
                    WhenShown<Gdzc_AssetLesson>(f =>
                    {
                        Choose(f, "VarCode", "402");
                        // The first save uses a date outside the current period, so it is refused
                        // for both cards.
                        Enter(f, "BillDate", "2027-01-02");
                        Press(f, "SaveButton");
                        Enter(f, "BillDate", "2026-12-14");
                        Press(f, "SaveButton");
                        f.Close();
                    });
                    Press(list, "LessonButton");
                }
                // 020001 (company 01, depreciated) is saved at the second try; 040001 belongs to company 02, not depreciated yet.
                Assert.Equal(new[] { "\"减少日期\"为非当前会计期间日期,不能进行资产减少！", "保存完毕！",
                    "\"减少日期\"为非当前会计期间日期,不能进行资产减少！", "当前会计期间未计提折旧,不能进行资产减少！" }, messages.Texts.ToArray());
                list.Close();
            }
        }

        [Fact]
        public void CardIsNotSavedWithoutEntryDateAsOriginalCardAfterDepreciationOrWithTooMuchDepreciation()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("SortCode", "01");
                int iState = -1;
                WhenShown<Gdzc_CardAddNew>(card =>
                {
                    // The first save lacks an entry date. The second uses card type 0 after this
                    // period's depreciation. The third sets an accumulated depreciation of 60000,
                    // above the original value of 50000. Every save is refused, so the card never
                    // leaves state 0.
                    Enter(card, "SortCode", "01");
                    Enter(card, "AssetName", "仓库");
                    Enter(card, "DeprMethodCode", "03");
                    Enter(card, "DeprRate", "0.004");
                    Enter(card, "FaValueForeign", "50000");
                    Press(card, "SaveButton");
                    Enter(card, "EnterAccCountDate", "2026-12-14");
                    Choose(card, "CardType", "0");
                    Press(card, "SaveButton");
                    Choose(card, "CardType", "1");
                    Enter(card, "DeprSum", "60000");
                    Press(card, "SaveButton");
                    iState = card.OperationState;
                    card.Close();
                });
                Press(list, "AddButton");
                Assert.Equal(new[] { "\"入帐日期\"不能为空！", "当前会计期间已经计提折旧,不能保存！", "累计折旧不能大于原值本币！" }, messages.Texts.ToArray());
                Assert.Equal(0, iState);
                // The list still holds only the sort's existing card.
                Assert.Equal(new[] { "010001" }, Column(list.gridQuery1, "AssetCode"));
                list.Close();
            }
        }

        [Fact]
        public void GeneratingIsRefusedOutsideThePeriodBeforeDepreciationOrTwice()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_DevVariList list = new Gdzc_DevVariList();
                list.IsFirstLoad = false;
                list.Show();
                WhenShown<Gdzc_DevVariQc>(qc => qc.OkButton.PerformClick());
                Press(list, "QueryButton");
                // Rows 2 to 4 each hit a different rule: a date outside the period, a date before
                // depreciation, and a bill that was already generated.
                for (int i = 2; i <= 4; i++)
                {
                    list.gridQuery1.Row = i;
                    Press(list, "CheckButton");
                }
                Assert.Equal(new[] { "\"变动日期\"为非当前会计期间日期,不能进行资产变动！", "\"变动日期\"小于计提折旧日期,不能进行资产变动！",
                    "当前变动单已生成，不能再次生成！" }, messages.Texts.ToArray());
                // Only row 4, which was generated before, carries a checker. The refused rows stay
                // empty, and row 1 is not touched.
                Assert.Equal(new[] { "", "", "", "001" }, Column(list.gridQuery1, "Checker"));
                list.Close();
            }
        }

        [Fact]
        public void CardImportIsRefusedOverListedCardsAndOtherwiseReachesOleDb()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Ui.Login(server.Url, "001", "001");
                Gdzc_CardList list = QueriedList("SortCode", "02");
                // Importing is refused while the grid has rows, so the import dialog is reached
                // only from the empty sort 99 list.
                Press(list, "CardImportButton");
                Assert.Equal(new[] { "网格中存在数据,不能进行导入操作！" }, messages.Texts.ToArray());
                list.Close();
                list = QueriedList("SortCode", "99");
                WhenShown<Gdzc_CardImport>(d => { d.FindControl("ImportSource").Text = "cards.xls"; d.OkButton.PerformClick(); });
                // Mono has no OLE DB: the adapter's constructor throws before the file is read or anything is sent.
                TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Press(list, "CardImportButton"));
                Assert.IsType<NotImplementedException>(e.InnerException);
                list.Close();
            }
        }
        #endregion
    }
}
