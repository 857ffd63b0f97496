/*
 * Covers the notes-receivable list and bill and the settlement forms opened from a checked note,
 * together with ArForms, the helpers they share. Each test logs in to a fresh server and opens
 * forms as MDI children of the window from ArForms.Login, working them through toolbar clicks and
 * typed fields whose leave handlers are run by hand. Modal forms are answered by Ui.When handlers
 * registered before the click that opens them. Settlement tests build a checked note, run one
 * settlement form through Settle, and read the stored result back with Settlements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ar;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    /// <summary>
    /// Notes receivable, first version (folder 012): Ar_ArNoteList, Ar_ArNoteBill and its encash, discount, endorse
    /// and turn-out forms.
    /// </summary>
    public class Folder012Tests
    {
        [Fact]
        public void AddedNoteIsFoundByTheQueryAndCopiedUnderANewNumber()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_ArNoteList list = ArForms.Open<Ar_ArNoteList>(host);
                // AddNote saves the note through the bill opened by the list; the query that
                // follows finds only that note.
                ArForms.AddNote<Ar_ArNoteBill>(host, list, "51200001", "C002", "12000");
                ArForms.Query<Ar_ArNoteQc>(list, "QueryButton", qc => ArForms.Type(qc, "BillDateBegin", "2026-12-01"));
                Assert.Equal(new[] { "02012026120001" }, ArForms.Column(list.gridQuery1, "NoteCode"));

                // CopyButton opens a new bill in add state with the next number and the copied
                // note's customer and close type; only the bank bill number is changed before
                // saving, after which the list shows both notes.
                ArForms.Click(list, "CopyButton");
                Ar_ArNoteBill copy = ArForms.Opened<Ar_ArNoteBill>();
                Assert.Equal(0, copy.OperationState);
                Assert.Equal("02012026120002", ArForms.Text(copy, "NoteCode"));
                Assert.Equal("北方实业公司", ArForms.Text(copy, "CusName"));
                Assert.Equal("05", ArForms.Text(copy, "NoteCloseTypeCode"));
                ArForms.Type(copy, "BankBillNo", "51200002");
                ArForms.Click(copy, "SaveButton");
                Assert.Equal(new[] { "51200001", "51200002" }, ArForms.Column(list.gridQuery1, "BankBillNo"));
                // The whole flow raises no message box.
                Assert.Equal(new string[0], messages.Texts.ToArray());
            }
        }

        [Fact]
        public void NoteIsSettledOnlyWhileCheckedAndInHandAndRefusesChangesWhenChecked()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_ArNoteList list = ArForms.Open<Ar_ArNoteList>(host);
                Ar_ArNoteBill bill = ArForms.AddNote<Ar_ArNoteBill>(host, list, "51200001", "C002", "12000");
                // Encash stays off until the note is checked.
                Assert.False(Ui.Field<ToolBarButton>(bill, "EncashButton").Enabled);
                ArForms.Click(bill, "CheckButton");
                Assert.True(Ui.Field<ToolBarButton>(bill, "EncashButton").Enabled);
                // The empty fill keeps the dialog's default conditions; the list then shows the
                // checker column with one name.
                ArForms.Query<Ar_ArNoteQc>(list, "QueryButton", qc => { });
                Assert.Equal(new[] { "张三" }, ArForms.Column(list.gridQuery1, "CheckerName"));
                Assert.True(list.gridQuery1.Cols["CheckerName"].Visible);
                // Update and delete on a checked note are each refused with a message, asserted at
                // the end.
                ArForms.Click(bill, "UpdateButton");
                ArForms.Click(bill, "DelButton");
                // Close type 01 is the one an encashment stores in a later test; after
                // ToolStateData reruns with it, Encash is off and Back is on.
                bill.FindControl("NoteCloseTypeCode").Text = "01";
                Ui.Call(bill, "ToolStateData");
                Assert.False(Ui.Field<ToolBarButton>(bill, "EncashButton").Enabled);
                Assert.True(Ui.Field<ToolBarButton>(bill, "BackButton").Enabled);

                // Unchecking turns Endorse off again and lets the delete go ahead after the Yes
                // answer; the cleared NoteID shows the bill no longer holds the note.
                ArForms.Click(bill, "AbandonCheckButton");
                Assert.False(Ui.Field<ToolBarButton>(bill, "EndorseButton").Enabled);
                messages.Answer = DialogResult.Yes;
                ArForms.Click(bill, "DelButton");
                Assert.Equal("", ArForms.Text(bill, "NoteID"));
                Assert.Equal(new[] { "当前单据已审核,不能修改！", "当前单据已审核,不能删除！", "是否删除当前单据？" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void ForeignCurrencyNoteOpensTheRateAndConvertsTheAmounts()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_ArNoteList list = ArForms.Open<Ar_ArNoteList>(host);
                ArForms.Click(list, "AddButton");
                Ar_ArNoteBill bill = ArForms.Opened<Ar_ArNoteBill>();
                Assert.True(((MyInputText)bill.FindControl("AccRate")).ReadOnly);
                ArForms.Type(bill, "ForeignCurrCode", "USD");
                Assert.False(((MyInputText)bill.FindControl("AccRate")).ReadOnly);
                ArForms.Type(bill, "BillMoney", "1000");
                ArForms.Type(bill, "InterestMoney", "10");
                // Choosing USD opens AccRate and fills a rate that turns an amount of 1000 into
                // 7100.0.
                Assert.Equal("7100.0", ArForms.Text(bill, "CapBillMoney"));
                // Retyping the rate recomputes the converted interest: 10 × 7.2 = 72.0.
                ArForms.Type(bill, "AccRate", "7.2");
                Assert.Equal("72.0", ArForms.Text(bill, "CapInterestMoney"));
                // Clearing the rate clears the converted amounts.
                ArForms.Type(bill, "AccRate", "");
                Assert.Equal("", ArForms.Text(bill, "CapBillMoney"));
            }
        }

        [Fact]
        public void EncashmentGetsItsOwnNumberAndTodaysDate()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_ArNoteBill bill = ArForms.CheckedNote<Ar_ArNoteList, Ar_ArNoteBill>(host);
                string date = null;
                // The date is read in the fill callback, before Settle saves the form and returns
                // its number.
                string code = ArForms.Settle<Ar_ArNoteBillEncash>(bill, "EncashButton", f => date = ArForms.Text(f, "BillDate"));
                Assert.StartsWith("0240202612", code);
                Assert.Equal("2026-12-14", date);
                // Settlements returns every kind; with a single settlement in this test, row 0 is
                // the encashment, stored with close type 01 and the note's code.
                DataRow settled = ArForms.Settlements().Rows[0];
                Assert.Equal("01", settled["NoteCloseTypeCode"]);
                Assert.Equal("02012026120001", settled["NoteCode"]);
            }
        }

        [Fact]
        public void DiscountIsSavedAsADiscountOfTheNote()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_ArNoteBill bill = ArForms.CheckedNote<Ar_ArNoteList, Ar_ArNoteBill>(host);
                // A discount is stored with close type 03 and linked to the note by NoteID.
                Assert.StartsWith("0242202612", ArForms.Settle<Ar_ArNoteBillDiscount>(bill, "DiscountButton", f => { }));
                DataRow settled = ArForms.Settlements().Rows[0];
                Assert.Equal("03", settled["NoteCloseTypeCode"]);
                Assert.Equal(ArForms.Text(bill, "NoteID"), settled["NoteID"].ToString());
            }
        }

        [Fact]
        public void TurnOutCarriesTheNotesCustomer()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_ArNoteBill bill = ArForms.CheckedNote<Ar_ArNoteList, Ar_ArNoteBill>(host);
                string code = null;
                // The turn-out form opens with the note's customer already filled in.
                ArForms.Settle<Ar_ArNoteBillTurnOut>(bill, "TurnOutButton", f => code = ArForms.Text(f, "CusCode"));
                Assert.Equal("C001", code);
                Assert.Equal("02", ArForms.Settlements().Rows[0]["NoteCloseTypeCode"]);
            }
        }

        [Fact]
        public void EndorsementNeedsAnEndorsee()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            using (Form host = ArForms.Login(server))
            {
                Ar_ArNoteBill bill = ArForms.CheckedNote<Ar_ArNoteList, Ar_ArNoteBill>(host);
                // The first save without an endorsee is refused and leaves the form in state 0;
                // typing the endorsee then lets Settle's own save succeed, so exactly one message
                // is shown.
                ArForms.Settle<Ar_ArNoteBillEndorse>(bill, "EndorseButton", f =>
                {
                    ArForms.Click(f, "SaveButton");
                    Assert.Equal(0, f.OperationState);
                    ArForms.Type(f, "EndorseCusCode", "G005");
                });
                Assert.Equal("G005", ArForms.Settlements().Rows[0]["EndorseCusCode"]);
                Assert.Equal(new[] { "被背书单位不允许为空！" }, messages.Texts.ToArray());
            }
        }
    }

    /// <summary>
    /// Drives the receivable forms as a user does: toolbar clicks, typing into the layout's inputs and leaving them,
    /// and the forms opened modally.
    /// </summary>
    internal static class ArForms
    {
        /// <summary>Logs in as 001 and shows an MDI window that the lists open their bills in, as on the desktop.</summary>
        public static Form Login(TestServer server)
        {
            // The test fails here if the login is refused.
            Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
            return Ui.Desktop();
        }

        /// <summary>
        /// Shows a new form of type T as an MDI child of host and returns it.
        /// </summary>
        public static T Open<T>(Form host) where T : Form, new()
        {
            T f = new T();
            f.MdiParent = host;
            f.Show();
            return f;
        }

        /// <summary>The form of this type opened last.</summary>
        public static T Opened<T>() where T : Form
        {
            // Enumerable.Last throws InvalidOperationException when no open form has that type.
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>Clicks a toolbar button, which must be enabled and visible.</summary>
        public static void Click(Form f, string button)
        {
            // The assertion message is the button name, so a disabled or hidden button is reported
            // by name before Ui.Toolbar clicks it.
            ToolBarButton b = Ui.Field<ToolBarButton>(f, button);
            Assert.True(b.Enabled && b.Visible, button);
            Ui.Toolbar(f, button);
        }

        /// <summary>Types into a layout input and leaves it.</summary>
        public static void Type(FrmBase f, string name, string text)
        {
            // Setting the inner text box's Text does not run the leave handler, so it is called by
            // hand right after.
            MyInputText it = (MyInputText)f.FindControl(name);
            it.myTextBox1.baseTextBox1.Text = text;
            Ui.Call(it, "baseTextBox1_Leave", it, EventArgs.Empty);
        }

        public static string Text(FrmBase f, string name)
        {
            return f.FindControl(name).Text;
        }

        /// <summary>
        /// Reads every non-fixed row of the column as text, with null cells as empty strings, so
        /// the result compares directly with string arrays.
        /// </summary>
        public static string[] Column(C1.Win.C1FlexGrid.C1FlexGrid grid, string column)
        {
            List<string> values = new List<string>();
            for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                values.Add(grid[r, column] == null ? "" : grid[r, column].ToString());
            return values.ToArray();
        }

        /// <summary>Double-clicks a cell of a list's grid.</summary>
        public static void DoubleClick(FrmList list, int row, string column)
        {
            // Select makes this cell current, so the double-click handler acts on that row and
            // column.
            list.gridQuery1.Select(row, list.gridQuery1.Cols[column].Index);
            Ui.Call(list, "gridQuery1_DoubleClick", list.gridQuery1, EventArgs.Empty);
        }

        /// <summary>Adds a note through the list's Add button, signed 2026-12-10 and due 2027-06-10.</summary>
        public static T AddNote<T>(Form host, FrmList list, string bankBillNo, string cusCode, string money) where T : FrmBill
        {
            // Each field is typed and left in turn, then the bill is saved; the test fails unless
            // the save leaves it in state 2.
            Click(list, "AddButton");
            T bill = Opened<T>();
            Type(bill, "BankBillNo", bankBillNo);
            Type(bill, "CusCode", cusCode);
            Type(bill, "SignDate", "2026-12-10");
            Type(bill, "ExpireDate", "2027-06-10");
            Type(bill, "BillMoney", money);
            Click(bill, "SaveButton");
            Assert.Equal(2, bill.OperationState);
            return bill;
        }

        /// <summary>A checked note of customer C001 over 50000, added through a new list.</summary>
        public static TBill CheckedNote<TList, TBill>(Form host) where TList : FrmList, new() where TBill : FrmBill
        {
            // Opens a new list of TList on every call, so a test needs no list of its own; the
            // bill is checked before it is returned.
            TBill bill = AddNote<TBill>(host, Open<TList>(host), "31400077", "C001", "50000");
            Click(bill, "CheckButton");
            return bill;
        }

        /// <summary>Opens a settlement form from the note's button, fills and saves it; answers its number.</summary>
        public static string Settle<T>(FrmBill note, string button, Action<T> fill) where T : FrmBill
        {
            // The handler is registered before the note's button is clicked, because the
            // settlement form opens modally within that click. The number is read in the handler
            // after a save that must reach state 2, and returned once the click finishes.
            string code = null;
            using (Ui.When<T>(f =>
            {
                fill(f);
                Click(f, "SaveButton");
                Assert.Equal(2, f.OperationState);
                code = Text(f, "NoteCloseCode");
            }))
            {
                Click(note, button);
            }
            return code;
        }

        /// <summary>Refers to a payment application from an endorsement: queries, ticks the row and confirms.</summary>
        public static void Refer(FrmBill endorse, int row, bool confirmEmptyFirst = false)
        {
            // Queries first so the grid has rows. confirmEmptyFirst presses OK once before any
            // tick; row counts data rows from zero past the fixed rows, so 0 ticks the first data
            // row.
            using (Ui.When<Ar_NoteBillRefer>(r =>
            {
                Ui.Call(r, "QueryButton_Click", null, EventArgs.Empty);
                if (confirmEmptyFirst) Ui.Call(r, "OkButton_Click", null, EventArgs.Empty);
                GridInput grid = (GridInput)r.FindControl("gridQuery1");
                grid[grid.Rows.Fixed + row, "SelectFlag"] = true;
                Ui.Call(r, "OkButton_Click", null, EventArgs.Empty);
            }))
            {
                Click(endorse, "ReferButton");
            }
        }

        /// <summary>Answers a query dialog opened by a list button.</summary>
        public static void Query<T>(Form list, string button, Action<T> fill) where T : FrmQueryConditionInput
        {
            // fill runs before OK, so an empty fill keeps the dialog's default conditions.
            using (Ui.When<T>(q =>
            {
                fill(q);
                Ui.Call(q, "OkButton_Click", null, EventArgs.Empty);
            }))
            {
                Click(list, button);
            }
        }

        /// <summary>The stored note settlements (all kinds).</summary>
        public static DataTable Settlements()
        {
            DataSet ds;
            // Runs the condition query with no condition tables, so all stored settlements come
            // back in ReturnTable; the call must succeed or the test fails.
            Assert.True(FrmList.Execute("Ar_NoteCh_ConditionQuery", new DataTable[0], out ds));
            return ds.Tables["ReturnTable"];
        }
    }
}
