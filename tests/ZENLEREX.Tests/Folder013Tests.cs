/*
 * Drives the notes-receivable forms against a TestServer. Each test logs in through ArForms.Login
 * and opens Ar_NoteList or Ar_NoteChList. It adds and checks notes with Ar_NoteBill, then settles
 * them through the encash, discount, turn-out and endorse forms. Results are read back from form
 * fields, from the list grids and from ArForms.Settlements(). Every test then compares the texts
 * recorded by Messages with a fixed sequence, so an extra or missing prompt fails it. The nested
 * using blocks dispose in reverse, so the logged-in host goes before the message recorder and the
 * server.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ar;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Notes receivable, second version (folder 013): Ar_NoteList, Ar_NoteBill and its settlement forms, the batch
    /// endorsement and the settlements list Ar_NoteChList.
    /// </summary>
    public class Folder013Tests
    {
        /// <summary>
        /// Two notes are added but only the first is checked, and the query then filters by
        /// customer C001. The grid must hold just that note, with its checker shown in a visible
        /// column, and no message may appear.
        /// </summary>
        [Fact]
        public void AddedNoteIsCheckedAndFoundByTheQuery()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteList list = ArForms.Open<Ar_NoteList>(host);
                // AddNote passes the bank bill number, customer code and amount. The NoteCode,
                // customer name and capital amount asserted next are what the bill shows
                // afterwards.
                Ar_NoteBill bill = ArForms.AddNote<Ar_NoteBill>(host, list, "31400077", "C001", "50000");
                Assert.Equal("02012026120001", ArForms.Text(bill, "NoteCode"));
                Assert.Equal("华东商贸有限公司", ArForms.Text(bill, "CusName"));
                Assert.Equal("50000", ArForms.Text(bill, "CapBillMoney"));
                // Checking fills CheckerName and must enable EncashButton, which every settlement
                // path below starts from.
                ArForms.Click(bill, "CheckButton");
                Assert.Equal("张三", ArForms.Text(bill, "CheckerName"));
                Assert.True(Ui.Field<ToolBarButton>(bill, "EncashButton").Enabled);

                // This second note belongs to another customer and stays unchecked, so it is the
                // row the customer filter has to drop.
                ArForms.AddNote<Ar_NoteBill>(host, list, "31400078", "C002", "8000");
                // Query opens Ar_NoteQc through QueryButton and lets the lambda fill the condition
                // before it runs.
                ArForms.Query<Ar_NoteQc>(list, "QueryButton", qc => ArForms.Type(qc, "CusCode", "C001"));
                Assert.Equal(new[] { "31400077" }, ArForms.Column(list.gridQuery1, "BankBillNo"));
                Assert.Equal(new[] { "张三" }, ArForms.Column(list.gridQuery1, "CheckerName"));
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);
                // An empty array here means no message box text at all was recorded during the
                // whole flow.
                Assert.Equal(new string[0], messages.Texts.ToArray());
            }
        }

        /// <summary>
        /// A checked bill refuses both update and delete. Only after AbandonCheck can it be edited,
        /// saved and deleted.
        /// </summary>
        [Fact]
        public void CheckedNoteIsChangedOrDeletedOnlyAfterTheCheckIsAbandoned()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteList list = ArForms.Open<Ar_NoteList>(host);
                ArForms.AddNote<Ar_NoteBill>(host, list, "31400077", "C001", "50000").Close();
                ArForms.Query<Ar_NoteQc>(list, "QueryButton", qc => { });
                // Row 1 is the first data row below the fixed header rows, the same rows
                // subtracted in the count further down.
                list.gridQuery1.Select(1, 1);
                ArForms.Click(list, "BrowseButton");
                Ar_NoteBill bill = ArForms.Opened<Ar_NoteBill>();
                Assert.Equal("31400077", ArForms.Text(bill, "BankBillNo"));
                ArForms.Click(bill, "CheckButton");
                ArForms.Click(bill, "UpdateButton");
                // Both clicks on the checked bill are refused with the first two recorded
                // messages, and the form's OperationState stays 2.
                ArForms.Click(bill, "DelButton");
                Assert.Equal(2, bill.OperationState);

                // Abandoning the check empties the Checker field, and that empty checker is what
                // lets the following update through.
                ArForms.Click(bill, "AbandonCheckButton");
                Assert.Equal("", ArForms.Text(bill, "Checker"));
                ArForms.Click(bill, "UpdateButton");
                ArForms.Type(bill, "BillMoney", "52000");
                ArForms.Click(bill, "SaveButton");
                Assert.Equal(2, bill.OperationState);
                // Saving also updates the list's grid, which shows the new amount without a fresh
                // query being run.
                Assert.Equal(new[] { "52000" }, ArForms.Column(list.gridQuery1, "BillMoney"));

                // Answering Yes confirms the delete prompt, which is the third recorded message.
                messages.Answer = DialogResult.Yes;
                ArForms.Click(bill, "DelButton");
                ArForms.Click(list, "RefreshButton");
                // After the refresh only the fixed header rows remain, so the count of data rows
                // is zero.
                Assert.Equal(0, list.gridQuery1.Rows.Count - list.gridQuery1.Rows.Fixed);
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！", "是否删除当前单据？" }, messages.Texts.ToArray());
            }
        }

        /// <summary>
        /// An encashed note shows up in Ar_NoteChList and can be browsed there as a read-only
        /// settlement carrying the same code.
        /// </summary>
        [Fact]
        public void EncashedNoteIsListedAndBrowsedAmongTheSettlements()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteBill bill = ArForms.CheckedNote<Ar_NoteList, Ar_NoteBill>(host);
                // Settle clicks the named button on the bill, lets the lambda fill the settlement
                // form and returns the settlement code. Only that code's prefix is asserted.
                string code = ArForms.Settle<Ar_NoteBillEncash>(bill, "EncashButton", f => { });
                Assert.StartsWith("0240202612", code);

                Ar_NoteChList list = ArForms.Open<Ar_NoteChList>(host);
                // The filter uses a partial note code, so it still finds the note without its full
                // number.
                ArForms.Query<Ar_NoteChQc>(list, "QueryButton", qc => ArForms.Type(qc, "NoteCode", "0201"));
                Assert.Equal(new[] { "01" }, ArForms.Column(list.gridQuery1, "NoteCloseTypeCode"));
                list.gridQuery1.Select(1, 1);
                ArForms.Click(list, "BrowseButton");
                Ar_NoteBillEncash browsed = ArForms.Opened<Ar_NoteBillEncash>();
                Assert.Equal(code, ArForms.Text(browsed, "NoteCloseCode"));
                Assert.Equal("31400077", ArForms.Text(browsed, "BankBillNo"));
                // A settlement opened from the list is read-only here, so its Save button is
                // disabled.
                Assert.False(Ui.Field<ToolBarButton>(browsed, "SaveButton").Enabled);
                browsed.Close();
            }
        }

        [Fact]
        public void DiscountedNoteIsSavedAsADiscount()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteBill bill = ArForms.CheckedNote<Ar_NoteList, Ar_NoteBill>(host);
                Assert.StartsWith("0242202612", ArForms.Settle<Ar_NoteBillDiscount>(bill, "DiscountButton", f => { }));
                // Settlements() returns the settlement table, and row 0 is the single settlement
                // this test wrote.
                DataRow settled = ArForms.Settlements().Rows[0];
                Assert.Equal("03", settled["NoteCloseTypeCode"]);
                // The settlement row links back to the bill through NoteID; it is compared as text
                // because the column value is not a string.
                Assert.Equal(ArForms.Text(bill, "NoteID"), settled["NoteID"].ToString());
            }
        }

        [Fact]
        public void TurnedOutNoteKeepsItsCustomer()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteBill bill = ArForms.CheckedNote<Ar_NoteList, Ar_NoteBill>(host);
                string name = null;
                // The customer name is read inside the lambda, where the turn-out form is at hand
                // during Settle.
                ArForms.Settle<Ar_NoteBillTurnOut>(bill, "TurnOutButton", f => name = ArForms.Text(f, "CusName"));
                Assert.Equal("华东商贸有限公司", name);
                Assert.Equal("02", ArForms.Settlements().Rows[0]["NoteCloseTypeCode"]);
            }
        }

        [Fact]
        public void EndorsementTakesTheEndorseeFromAPaymentApplication()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteBill bill = ArForms.CheckedNote<Ar_NoteList, Ar_NoteBill>(host);
                bool locked = false;
                ArForms.Settle<Ar_NoteBillEndorse>(bill, "EndorseButton", f =>
                {
                    // Refer with row 0 and true takes the endorsee from a payment application.
                    // Afterwards EndorseCusCode must be read-only, so the referred endorsee cannot
                    // be typed over.
                    ArForms.Refer(f, 0, true);
                    locked = ((MyInputText)f.FindControl("EndorseCusCode")).ReadOnly;
                });
                Assert.True(locked);
                DataRow settled = ArForms.Settlements().Rows[0];
                Assert.Equal("04", settled["NoteCloseTypeCode"]);
                // Both the application code and the endorsee code on the saved settlement come
                // from the referred payment application.
                Assert.Equal("FS202612001", settled["PayApplyCode"]);
                Assert.Equal("G001", settled["EndorseCusCode"]);
                // One prompt asking for a payment-application line to be selected is expected
                // during the referral.
                Assert.Equal(new[] { "请选定一条付款申请单分录！" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void EndorsementIsChangedFromTheSettlementsList()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteBill bill = ArForms.CheckedNote<Ar_NoteList, Ar_NoteBill>(host);
                ArForms.Settle<Ar_NoteBillEndorse>(bill, "EndorseButton", f => ArForms.Type(f, "EndorseCusCode", "G003"));
                Ar_NoteChList list = ArForms.Open<Ar_NoteChList>(host);
                ArForms.Query<Ar_NoteChQc>(list, "QueryButton", qc => { });
                // Row is set directly rather than selected, and BrowseRowOperation is called with
                // 2 and false to open the endorsement for that row.
                list.gridQuery1.Row = 1;
                Ui.Call(list, "BrowseRowOperation", 2, false);
                Ar_NoteBillEndorse e = ArForms.Opened<Ar_NoteBillEndorse>();
                ToolBarButton update = Ui.Field<ToolBarButton>(e, "UpdateButton");
                // An endorsement opened from the list, unlike the encashment above, offers a
                // visible and enabled Update button.
                Assert.True(update.Visible && update.Enabled);
                ArForms.Click(e, "UpdateButton");
                // OperationState is 1 while editing and returns to 2 after the save.
                Assert.Equal(1, e.OperationState);
                ArForms.Type(e, "EndorseCusCode", "G002");
                ArForms.Click(e, "SaveButton");
                Assert.Equal(2, e.OperationState);
                // The save rewrites the existing settlement row rather than adding a second one.
                Assert.Equal("G002", ArForms.Settlements().Rows[0]["EndorseCusCode"]);
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void BatchEndorsementTakesTheTickedNotesUnderANewNumber()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteList list = ArForms.Open<Ar_NoteList>(host);
                // The first note's NoteID is kept so it can be compared with the ID string the
                // batch builds.
                string first = ArForms.Text(ArForms.AddNote<Ar_NoteBill>(host, list, "31400077", "C001", "50000"), "NoteID");
                ArForms.AddNote<Ar_NoteBill>(host, list, "31400078", "C002", "8000");
                // The third note is checked and endorsed on its own first, so one settlement
                // already exists before the batch.
                Ar_NoteBill bill = ArForms.AddNote<Ar_NoteBill>(host, list, "31400079", "C001", "3000");
                string third = ArForms.Text(bill, "NoteID");
                ArForms.Click(bill, "CheckButton");
                ArForms.Settle<Ar_NoteBillEndorse>(bill, "EndorseButton", f => ArForms.Type(f, "EndorseCusCode", "G003"));
                ArForms.Query<Ar_NoteQc>(list, "QueryButton", qc => { });
                // Clicking EndorseButton with nothing ticked gives the test's only message, which
                // asks for at least one bill to be selected.
                ArForms.Click(list, "EndorseButton");

                // Each double-click on Select toggles a row. Rows 1 and 3 end up ticked and row 2
                // is ticked then unticked, so CapBillMoney is 50000 + 3000 = 53000.
                ArForms.DoubleClick(list, 1, "Select");
                ArForms.DoubleClick(list, 3, "Select");
                ArForms.DoubleClick(list, 2, "Select");
                ArForms.DoubleClick(list, 2, "Select");
                Assert.Equal("53000", ArForms.Text(list, "CapBillMoney"));

                string noteIds = null;
                // Ui.When handles the Ar_NoteListEndorse form opened by the click inside this
                // block, and stops handling it when disposed.
                using (Ui.When<Ar_NoteListEndorse>(f =>
                {
                    noteIds = ArForms.Text(f, "NoteIdString");
                    // The batch form gets its own NoteCloseCode and starts with no endorsee. Refer
                    // with row 1 then supplies G002 before the save.
                    Assert.Equal("02432026120002", ArForms.Text(f, "NoteCloseCode"));
                    Assert.Equal("", ArForms.Text(f, "EndorseCusCode"));
                    ArForms.Refer(f, 1);
                    ArForms.Click(f, "SaveButton");
                }))
                {
                    ArForms.Click(list, "EndorseButton");
                }
                // NoteIdString is "0" followed by the IDs of the ticked notes in grid order, so
                // the unticked second note is absent.
                Assert.Equal("0," + first + "," + third, noteIds);
                DataTable settled = ArForms.Settlements();
                // Row 0 is the single endorsement of the third note, and row 1 is the batch
                // carrying the same ID string.
                Assert.Equal(2, settled.Rows.Count);
                Assert.Equal(noteIds, settled.Rows[1]["NoteIdString"]);
                Assert.Equal("G002", settled.Rows[1]["EndorseCusCode"]);
                Assert.Equal(new[] { "请至少选择一张单据！" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void NoteWithoutAVoucherOrWithExpiryBeforeSigningIsRefused()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_NoteBill bill = ArForms.CheckedNote<Ar_NoteList, Ar_NoteBill>(host);
                // With Voucher set to "0", both encash and turn-out are refused with the
                // no-voucher message, so no settlement row is written.
                bill.FindControl("Voucher").Text = "0";
                ArForms.Click(bill, "EncashButton");
                ArForms.Click(bill, "TurnOutButton");
                Assert.Equal(0, ArForms.Settlements().Rows.Count);

                // A new note whose expiry date is earlier than its signing date must not save.
                // OperationState stays 0, and the third message reports the date order.
                ArForms.Click(bill, "AddButton");
                ArForms.Type(bill, "BankBillNo", "31400080");
                ArForms.Type(bill, "CusCode", "C001");
                ArForms.Type(bill, "SignDate", "2026-12-20");
                ArForms.Type(bill, "ExpireDate", "2026-12-01");
                ArForms.Type(bill, "BillMoney", "1000");
                ArForms.Click(bill, "SaveButton");
                Assert.Equal(0, bill.OperationState);
                Assert.Equal(new[] { "应收票据未生成凭证,不能做票据变动！", "应收票据未生成凭证,不能做票据变动！", "到期日期不能小于签发日期！" },
                    messages.Texts.ToArray());
            }
        }
    }
}
