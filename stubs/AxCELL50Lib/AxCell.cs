// Replaces AxCELL50Lib.AxCell, the Windows Forms wrapper of the Cell ActiveX spreadsheet
// control (CELL50 OCX), which is not available here (and Mono cannot host ActiveX). This is a
// small stand-in written from this project's calls in ZENLEREX.Client/Cell/SReport (CellReport.cs, hbChild.cs,
// CellFile.cs, ModelEdit.cs): a workbook of sheets kept in memory, the methods and properties
// those files call, cell arguments in the order (col, row, sheet) with 0-based sheets and row
// 0 / column 0 as the label row and column. It works without a window handle or site (the code
// creates it with new AxCell() and may never show it). The component's own dialogs do
// nothing; Login, a licence check, always refuses. This file holds the members the code calls;
// AxCell.View.cs holds painting, mouse, keyboard, in-place editing and the popup menu.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace AxCELL50Lib
{
    public partial class AxCell : Control, ISupportInitialize
    {
        private const int MaxUndo = 20;

        private Workbook _book = Workbook.CreateDefault();
        private readonly List<Workbook> _undo = new List<Workbook>();
        private readonly List<Workbook> _redo = new List<Workbook>();
        private bool _undoEnabled;
        private bool _initializing;
        private bool _noteExtended;

        // Range copied by CopyRange/CutRange, read by Paste.
        private CellData[,] _clip;

        // Custom functions registered by DefineFunctions, and the call being calculated.
        private readonly Dictionary<string, string> _functions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private List<string> _funcParams;
        private List<int> _funcParamTypes;
        private bool _funcResultSet;
        private double _funcResultNumber;
        private string _funcResultText;
        private int _funcResultKind;

        public AxCell()
        {
            InitializeView();
        }

        public event _DCell2000Events_KeyDownEventHandler KeyDownEvent;

        public event _DCell2000Events_FormulaEditEventHandler FormulaEdit;

        public event _DCell2000Events_CalcFuncEventHandler CalcFunc;

        public event _DCell2000Events_MenuStartEventHandler MenuStart;

        public event _DCell2000Events_MenuCommandEventHandler MenuCommand;

        public event _DCell2000Events_SelChangedEventHandler SelChanged;

        public event _DCell2000Events_AllowMoveEventHandler AllowMove;

        public event _DCell2000Events_MouseLClickEventHandler MouseLClick;

        /// <summary>
        /// The designer's saved state of the ActiveX control. Kept as given (null is accepted);
        /// the stand-in does not read it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// Shows a cell's tip as a tooltip when the mouse rests on it.
        /// </summary>
        public bool ShowCellTip { get; set; }

        /// <summary>
        /// When true the user cannot change the workbook through the control (the methods still
        /// work).
        /// </summary>
        public bool WorkbookReadonly { get; set; }

        #region ISupportInitialize

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            Changed();
        }

        #endregion

        #region Licence and set-up

        /// <summary>
        /// The component's licence check. The stand-in has no licence to check and always refuses
        /// (returns 0).
        /// </summary>
        public int Login(string user, string serial, string key)
        {
            return 0;
        }

        public void LocalizeControl(int languageId)
        {
        }

        /// <summary>
        /// 1 turns Undo/Redo on (off by default), 0 turns it off.
        /// </summary>
        public void EnableUndo(int enable)
        {
            _undoEnabled = enable != 0;
            if (!_undoEnabled)
            {
                _undo.Clear();
                _redo.Clear();
            }
        }

        public void SetNoteExtended(bool extended)
        {
            _noteExtended = extended;
        }

        /// <summary>
        /// Registers custom functions. Each definition line starts with the quoted function name
        /// (as in "HName" Any HName(String s0)); help blocks (BEGIN_HELP ... END_HELP) are
        /// skipped. CalculateSheet/CalculateAll raise CalcFunc for formulas calling them.
        /// </summary>
        public void DefineFunctions(string definitions)
        {
            if (string.IsNullOrEmpty(definitions))
            {
                return;
            }
            bool inHelp = false;
            foreach (string raw in definitions.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
            {
                string line = raw.Trim();
                if (line == "BEGIN_HELP")
                {
                    inHelp = true;
                    continue;
                }
                if (line == "END_HELP")
                {
                    inHelp = false;
                    continue;
                }
                if (inHelp || line.Length < 2 || line[0] != '"')
                {
                    continue;
                }
                int end = line.IndexOf('"', 1);
                if (end > 1)
                {
                    string name = line.Substring(1, end - 1).Trim();
                    if (name.Length > 0)
                    {
                        _functions[name] = name;
                    }
                }
            }
        }

        #endregion

        #region Files and buffers

        /// <summary>
        /// Loads a workbook file written by SaveFile. Returns 1, or 0 when the file cannot be
        /// read; then the control holds an empty workbook.
        /// </summary>
        public int OpenFile(string fileName, string password)
        {
            Workbook book = null;
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    book = WorkbookFormat.Read(stream);
                }
            }
            catch (Exception ex) when (IsLoadFailure(ex))
            {
                book = null;
            }
            LoadWorkbook(book);
            return book != null ? 1 : 0;
        }

        /// <summary>
        /// Writes the workbook to a file in the stand-in's format (see WorkbookFormat.cs).
        /// Returns 1, or 0 when the file cannot be written.
        /// </summary>
        public int SaveFile(string fileName, int type)
        {
            CommitEdit();
            return WriteFile(fileName, _book);
        }

        /// <summary>
        /// Closes the workbook: the control holds a new empty one.
        /// </summary>
        public void closefile()
        {
            LoadWorkbook(Workbook.CreateDefault());
        }

        /// <summary>
        /// Loads a workbook from a byte[] written by SaveToBuffer. Returns 1, or 0 when the buffer
        /// is not such a workbook; then the control holds an empty workbook.
        /// </summary>
        public int ReadFromBuffer(object buffer)
        {
            Workbook book = null;
            byte[] data = buffer as byte[];
            if (data != null)
            {
                try
                {
                    book = WorkbookFormat.FromBytes(data);
                }
                catch (Exception ex) when (IsLoadFailure(ex))
                {
                    book = null;
                }
            }
            LoadWorkbook(book);
            return book != null ? 1 : 0;
        }

        /// <summary>
        /// Puts the workbook, in the format of SaveFile, into buffer as a byte[]. Returns 1.
        /// </summary>
        public int SaveToBuffer(ref object buffer)
        {
            CommitEdit();
            buffer = WorkbookFormat.ToBytes(_book);
            return 1;
        }

        /// <summary>
        /// Writes one sheet as a workbook file. An empty file name would open the component's
        /// file dialog; the stand-in does nothing then (returns 0).
        /// </summary>
        public int SaveSheet(int sheet, string fileName)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || string.IsNullOrEmpty(fileName))
            {
                return 0;
            }
            CommitEdit();
            Workbook single = new Workbook();
            single.Sheets.Add(s.Clone());
            return WriteFile(fileName, single);
        }

        /// <summary>
        /// Appends count sheets at the end, copies of the file's sheets from index startSheet
        /// (all of them from there when count &lt;= 0). Sheets the file lacks, or all of them when
        /// it cannot be read, are appended blank, so the callers' sheet indexes hold. Returns 1
        /// when the file was read, else 0.
        /// </summary>
        public int AppendSheetFromFile(string fileName, int startSheet, int count)
        {
            Workbook source = null;
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    source = WorkbookFormat.Read(stream);
                }
            }
            catch (Exception ex) when (IsLoadFailure(ex))
            {
                source = null;
            }
            if (count <= 0)
            {
                count = source == null ? 0 : Math.Max(0, source.Sheets.Count - startSheet);
            }
            for (int i = 0; i < count; i++)
            {
                Sheet from = source == null ? null : source.GetSheet(startSheet + i);
                Sheet added;
                if (from == null)
                {
                    added = new Sheet(_book.NewLabel(), Sheet.DefaultRows, Sheet.DefaultCols);
                }
                else
                {
                    added = from.Clone();
                    if (added.Label.Length == 0 || _book.Sheets.Exists(s => s.Label == added.Label))
                    {
                        added.Label = _book.NewLabel();
                    }
                }
                _book.Sheets.Add(added);
            }
            Changed();
            return source != null ? 1 : 0;
        }

        #endregion

        #region Export and print

        /// <summary>The component's Excel export dialog: does nothing.</summary>
        public void ExportExcelDlg()
        {
        }

        /// <summary>The component's text export dialog: does nothing.</summary>
        public void ExportTextDlg()
        {
        }

        /// <summary>The component's Excel import dialog: does nothing.</summary>
        public void ImportExcelDlg()
        {
        }

        /// <summary>
        /// Writes the current sheet as a plain HTML table. Returns 1, or 0 on a write error.
        /// </summary>
        public int ExportHtmlFile(string fileName)
        {
            CommitEdit();
            return WriteText(fileName, WorkbookFormat.ToHtml(_book.CurrentSheet), new UTF8Encoding(false));
        }

        /// <summary>
        /// Writes a sheet as comma-separated values (UTF-8). Returns 1, or 0 on an error.
        /// </summary>
        public int ExportCSVFile(string fileName, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null)
            {
                return 0;
            }
            CommitEdit();
            return WriteText(fileName, WorkbookFormat.ToCsv(s), Encoding.UTF8);
        }

        /// <summary>
        /// PDF export is not part of the stand-in: writes nothing and returns 0.
        /// </summary>
        public int ExportPdfFile(string fileName, int sheet, int flags, int pages)
        {
            return 0;
        }

        /// <summary>
        /// The stand-in does not paginate: a sheet is one page.
        /// </summary>
        public int PrintGetPages(int sheet)
        {
            return 1;
        }

        /// <summary>The component's print dialog: does nothing.</summary>
        public void PrintSheet(int showDialog, int sheet)
        {
        }

        /// <summary>The component's print preview: does nothing.</summary>
        public void PrintPreview(int showDialog, int sheet)
        {
        }

        /// <summary>The component's page setup dialog: does nothing.</summary>
        public void PrintPageSetup()
        {
        }

        #endregion

        #region Sheets

        public int GetCurSheet()
        {
            return _book.Current;
        }

        public void SetCurSheet(int sheet)
        {
            SelectSheet(sheet, false);
        }

        public int GetTotalSheets()
        {
            return _book.Sheets.Count;
        }

        /// <summary>
        /// The sheet's label; "" for a sheet that does not exist.
        /// </summary>
        public string GetSheetLabel(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s == null ? "" : s.Label ?? "";
        }

        public void SetSheetLabel(int sheet, string label)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s != null)
            {
                s.Label = label ?? "";
                Changed();
            }
        }

        /// <summary>
        /// Inserts count blank sheets at index at; the sheets from at on move up by count.
        /// </summary>
        public void InsertSheet(int at, int count)
        {
            if (count <= 0)
            {
                return;
            }
            CommitEdit();
            Remember();
            at = Clamp(at, 0, _book.Sheets.Count);
            for (int i = 0; i < count; i++)
            {
                _book.Sheets.Insert(at + i, new Sheet(_book.NewLabel(), Sheet.DefaultRows, Sheet.DefaultCols));
            }
            if (_book.Current >= at)
            {
                _book.Current += count;
            }
            Changed();
        }

        /// <summary>
        /// Deletes count sheets from index start. A workbook always keeps one sheet.
        /// </summary>
        public void DeleteSheet(int start, int count)
        {
            if (start < 0 || start >= _book.Sheets.Count || count <= 0)
            {
                return;
            }
            CommitEdit();
            Remember();
            count = Math.Min(count, _book.Sheets.Count - start);
            _book.Sheets.RemoveRange(start, count);
            if (_book.Sheets.Count == 0)
            {
                _book.Sheets.Add(new Sheet(_book.NewLabel(), Sheet.DefaultRows, Sheet.DefaultCols));
            }
            if (_book.Current >= start + count)
            {
                _book.Current -= count;
            }
            else if (_book.Current >= start)
            {
                _book.Current = Math.Min(start, _book.Sheets.Count - 1);
            }
            Changed();
        }

        /// <summary>
        /// Makes sheet target a copy of sheet source (target keeps its label).
        /// </summary>
        public void CopySheet(int target, int source)
        {
            Sheet to = _book.GetSheet(target);
            Sheet from = _book.GetSheet(source);
            if (to == null || from == null || to == from)
            {
                return;
            }
            CommitEdit();
            to.CopyContentFrom(from);
            Changed();
        }

        public int IsSheetProtect(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s != null && s.Protected ? 1 : 0;
        }

        /// <summary>
        /// Protects an unprotected sheet with the password; unprotects a protected sheet when the
        /// password matches. A protected sheet cannot be edited through the control. Returns 1
        /// when the state changed.
        /// </summary>
        public int ProtectSheet(int sheet, string password)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null)
            {
                return 0;
            }
            password = password ?? "";
            if (!s.Protected)
            {
                CommitEdit();
                s.Protected = true;
                s.Password = password;
                return 1;
            }
            if (s.Password == password)
            {
                s.Protected = false;
                s.Password = "";
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Recalculates the formulas of a sheet: a plain number or quoted string gives that value;
        /// a call of a function registered with DefineFunctions raises CalcFunc and takes the
        /// value given to SetFuncResult. Other formulas keep the cell's value.
        /// </summary>
        public void CalculateSheet(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null)
            {
                return;
            }
            CommitEdit();
            Calculate(s);
            Changed();
        }

        public void CalculateAll()
        {
            CommitEdit();
            foreach (Sheet s in _book.Sheets.ToArray())
            {
                Calculate(s);
            }
            Changed();
        }

        /// <summary>
        /// The number of rows, the label row 0 included.
        /// </summary>
        public int GetRows(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s == null ? 0 : s.Rows;
        }

        /// <summary>
        /// The number of columns, the label column 0 included.
        /// </summary>
        public int GetCols(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s == null ? 0 : s.Cols;
        }

        public void SetRows(int rows, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s != null && rows >= 1)
            {
                CommitEdit();
                s.SetRows(rows);
                Changed();
            }
        }

        public void SetCols(int cols, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s != null && cols >= 1)
            {
                CommitEdit();
                s.SetCols(cols);
                Changed();
            }
        }

        #endregion

        #region Cursor and selection

        public int GetCurrentCol()
        {
            return _book.CurrentSheet.CurCol;
        }

        public int GetCurrentRow()
        {
            return _book.CurrentSheet.CurRow;
        }

        public void GetSelectRange(ref int col1, ref int row1, ref int col2, ref int row2)
        {
            Sheet s = _book.CurrentSheet;
            col1 = Math.Min(s.SelCol1, s.SelCol2);
            row1 = Math.Min(s.SelRow1, s.SelRow2);
            col2 = Math.Max(s.SelCol1, s.SelCol2);
            row2 = Math.Max(s.SelRow1, s.SelRow2);
        }

        /// <summary>
        /// Selects a range of the current sheet; its first cell becomes the current cell.
        /// </summary>
        public void SelectRange(int col1, int row1, int col2, int row2)
        {
            CommitEdit();
            SetSelection(col1, row1, col2, row2, false);
        }

        /// <summary>
        /// Makes a cell of the current sheet the current cell (and the selection), scrolling it
        /// into view. Raises SelChanged when the current cell moves.
        /// </summary>
        public void MoveToCell(int col, int row)
        {
            CommitEdit();
            MoveCursor(col, row, false, false);
        }

        /// <summary>
        /// The merged range holding a cell of the current sheet, or the cell itself.
        /// </summary>
        public void GetMergeRange(int col, int row, ref int col1, ref int row1, ref int col2, ref int row2)
        {
            MergeRange merge = _book.CurrentSheet.MergeAt(col, row);
            if (merge == null)
            {
                col1 = col;
                row1 = row;
                col2 = col;
                row2 = row;
            }
            else
            {
                col1 = merge.Col1;
                row1 = merge.Row1;
                col2 = merge.Col2;
                row2 = merge.Row2;
            }
        }

        /// <summary>
        /// Merges a range of the current sheet into one cell showing its first cell; merges it
        /// overlaps are undone first.
        /// </summary>
        public void MergeCells(int col1, int row1, int col2, int row2)
        {
            Sheet s = _book.CurrentSheet;
            MergeRange merge = new MergeRange(col1, row1, col2, row2);
            if (!s.InRange(merge.Col1, merge.Row1) || !s.InRange(merge.Col2, merge.Row2)
                || (merge.Col1 == merge.Col2 && merge.Row1 == merge.Row2))
            {
                return;
            }
            CommitEdit();
            Remember();
            s.Merges.RemoveAll(m => m.Intersects(merge.Col1, merge.Row1, merge.Col2, merge.Row2));
            s.Merges.Add(merge);
            if (merge.Contains(s.CurCol, s.CurRow))
            {
                s.CurCol = merge.Col1;
                s.CurRow = merge.Row1;
            }
            Changed();
        }

        /// <summary>
        /// Undoes the merges of the current sheet that overlap a range.
        /// </summary>
        public void UnmergeCells(int col1, int row1, int col2, int row2)
        {
            Sheet s = _book.CurrentSheet;
            int c1 = Math.Min(col1, col2);
            int c2 = Math.Max(col1, col2);
            int r1 = Math.Min(row1, row2);
            int r2 = Math.Max(row1, row2);
            if (!s.Merges.Exists(m => m.Intersects(c1, r1, c2, r2)))
            {
                return;
            }
            CommitEdit();
            Remember();
            s.Merges.RemoveAll(m => m.Intersects(c1, r1, c2, r2));
            Changed();
        }

        #endregion

        #region Cell content

        /// <summary>
        /// The text a cell shows: its text, or its number (invariant culture); "" when empty.
        /// </summary>
        public string GetCellString(int col, int row, int sheet)
        {
            return WorkbookFormat.DisplayText(GetCell(col, row, sheet));
        }

        /// <summary>
        /// The cell's value as stored: its text, or its number in full precision (invariant
        /// culture); "" when empty.
        /// </summary>
        public string GetCellString2(int col, int row, int sheet)
        {
            CellData cell = GetCell(col, row, sheet);
            if (cell == null)
            {
                return "";
            }
            if (cell.Text != null)
            {
                return cell.Text;
            }
            if (cell.Number != null)
            {
                return cell.Number.Value.ToString("R", CultureInfo.InvariantCulture);
            }
            return "";
        }

        /// <summary>
        /// Sets the cell's value to a text (a formula of the cell is kept).
        /// </summary>
        public void SetCellString(int col, int row, int sheet, string text)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || !s.InRange(col, row))
            {
                return;
            }
            CellData cell = s.GetOrCreate(col, row);
            cell.Text = string.IsNullOrEmpty(text) ? null : text;
            cell.Number = null;
            s.Compact(col, row);
            Changed();
        }

        /// <summary>
        /// Sets the cell's value to a number (a formula of the cell is kept).
        /// </summary>
        public void SetCellDouble(int col, int row, int sheet, double value)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || !s.InRange(col, row))
            {
                return;
            }
            CellData cell = s.GetOrCreate(col, row);
            cell.Text = null;
            cell.Number = value;
            Changed();
        }

        /// <summary>
        /// The cell's formula text; "" when it has none.
        /// </summary>
        public string GetFormula(int col, int row, int sheet)
        {
            CellData cell = GetCell(col, row, sheet);
            return cell == null ? "" : cell.Formula ?? "";
        }

        /// <summary>
        /// Keeps a formula text for the cell ("" removes it). The formula is not evaluated here.
        /// </summary>
        public void SetFormula(int col, int row, int sheet, string formula)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || !s.InRange(col, row))
            {
                return;
            }
            CellData cell = s.GetOrCreate(col, row);
            cell.Formula = string.IsNullOrEmpty(formula) ? null : formula;
            s.Compact(col, row);
            Changed();
        }

        /// <summary>
        /// The numeric value of a formula: the number for a plain number, else 0. style is set to
        /// 1 when the formula is a quoted string (a text result), else 0.
        /// </summary>
        public double CalcNumFormula(string formula, int col, int row, int sheet, ref int style)
        {
            double number;
            string text;
            bool isText;
            if (EvaluateLiteral(formula, out number, out text, out isText))
            {
                style = isText ? 1 : 0;
                return isText ? 0 : number;
            }
            style = 0;
            return 0;
        }

        /// <summary>
        /// The text value of a formula: the text of a quoted string (style 1), the number of a
        /// plain number as text (style 0), else "" (style 0).
        /// </summary>
        public string CalcStrFormula(string formula, int col, int row, int sheet, ref int style)
        {
            double number;
            string text;
            bool isText;
            if (EvaluateLiteral(formula, out number, out text, out isText))
            {
                style = isText ? 1 : 0;
                return isText ? text : number.ToString("G15", CultureInfo.InvariantCulture);
            }
            style = 0;
            return "";
        }

        /// <summary>
        /// The cell's note; "" when it has none.
        /// </summary>
        public string GetCellNote(int col, int row, int sheet)
        {
            CellData cell = GetCell(col, row, sheet);
            return cell == null ? "" : cell.Note ?? "";
        }

        public void SetCellNote(int col, int row, int sheet, string note)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || !s.InRange(col, row))
            {
                return;
            }
            s.GetOrCreate(col, row).Note = string.IsNullOrEmpty(note) ? null : note;
            s.Compact(col, row);
            Changed();
        }

        /// <summary>
        /// The cell's tip; "" when it has none.
        /// </summary>
        public string GetCellTip(int col, int row, int sheet)
        {
            CellData cell = GetCell(col, row, sheet);
            return cell == null ? "" : cell.Tip ?? "";
        }

        public void SetCellTip(int col, int row, int sheet, string tip)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || !s.InRange(col, row))
            {
                return;
            }
            s.GetOrCreate(col, row).Tip = string.IsNullOrEmpty(tip) ? null : tip;
            s.Compact(col, row);
            Changed();
        }

        #endregion

        #region Cell format (the stand-in keeps no formats: plain defaults)

        /// <summary>0: the default alignment.</summary>
        public int GetCellAlign(int col, int row, int sheet)
        {
            return 0;
        }

        /// <summary>0: neither bold, italic nor underlined.</summary>
        public int GetCellFontStyle(int col, int row, int sheet)
        {
            return 0;
        }

        /// <summary>0: a normal input cell.</summary>
        public int GetCellInput(int col, int row, int sheet)
        {
            return 0;
        }

        /// <summary>0: the general number type.</summary>
        public int GetCellNumType(int col, int row, int sheet)
        {
            return 0;
        }

        /// <summary>0: no thousands separator.</summary>
        public int GetCellSeparator(int col, int row, int sheet)
        {
            return 0;
        }

        /// <summary>0: single-line text.</summary>
        public int GetCellTextStyle(int col, int row, int sheet)
        {
            return 0;
        }

        /// <summary>The control's font size in points.</summary>
        public int GetCellFontSize(int col, int row, int sheet)
        {
            return (int)Math.Round(Font.SizeInPoints);
        }

        /// <summary>0: the index of the control's font (see GetFontName).</summary>
        public int GetCellFont(int col, int row, int sheet)
        {
            return 0;
        }

        /// <summary>The name of font 0, the control's font; "" for other indexes.</summary>
        public string GetFontName(int index)
        {
            return index == 0 ? Font.Name : "";
        }

        /// <summary>1: the stand-in does not zoom.</summary>
        public double GetScreenScale(int sheet)
        {
            return 1.0;
        }

        #endregion

        #region Rows and columns

        /// <summary>
        /// Inserts count rows before row start.
        /// </summary>
        public void InsertRow(int start, int count, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || count <= 0 || start < 0 || start > s.Rows)
            {
                return;
            }
            CommitEdit();
            Remember();
            s.ShiftRows(start, count);
            Changed();
        }

        /// <summary>
        /// Inserts count columns before column start.
        /// </summary>
        public void InsertCol(int start, int count, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || count <= 0 || start < 0 || start > s.Cols)
            {
                return;
            }
            CommitEdit();
            Remember();
            s.ShiftCols(start, count);
            Changed();
        }

        public void DeleteRow(int start, int count, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || count <= 0 || start < 0 || start >= s.Rows)
            {
                return;
            }
            CommitEdit();
            Remember();
            s.ShiftRows(start, -count);
            Changed();
        }

        public void DeleteCol(int start, int count, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || count <= 0 || start < 0 || start >= s.Cols)
            {
                return;
            }
            CommitEdit();
            Remember();
            s.ShiftCols(start, -count);
            Changed();
        }

        /// <summary>
        /// The row's height in pixels. The stand-in keeps one unit, whatever the unit argument.
        /// </summary>
        public int GetRowHeight(int unit, int row, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s == null || row < 0 || row >= s.Rows ? 0 : s.RowHeights[row];
        }

        /// <summary>
        /// The column's width in pixels. The stand-in keeps one unit, whatever the unit argument.
        /// </summary>
        public int GetColWidth(int unit, int col, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s == null || col < 0 || col >= s.Cols ? 0 : s.ColWidths[col];
        }

        public void SetRowHeight(int unit, int height, int row, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || row < 0 || row >= s.Rows || height < 0)
            {
                return;
            }
            s.RowHeights[row] = height;
            Changed();
        }

        public void SetColWidth(int unit, int width, int col, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s == null || col < 0 || col >= s.Cols || width < 0)
            {
                return;
            }
            s.ColWidths[col] = width;
            Changed();
        }

        /// <summary>
        /// The height that fits the texts of a row of the current sheet.
        /// </summary>
        public int GetRowBestHeight(int row)
        {
            Sheet s = _book.CurrentSheet;
            if (row < 0 || row >= s.Rows)
            {
                return 0;
            }
            int best = 0;
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    for (int col = 0; col < s.Cols; col++)
                    {
                        string text = WorkbookFormat.DisplayText(s.Get(col, row));
                        if (text.Length > 0)
                        {
                            best = Math.Max(best, (int)Math.Ceiling(g.MeasureString(text, Font).Height) + 4);
                        }
                    }
                }
            }
            return best == 0 ? Sheet.DefaultRowHeight : best;
        }

        /// <summary>
        /// The width that fits the texts of a column of the current sheet.
        /// </summary>
        public int GetColBestWidth(int col)
        {
            Sheet s = _book.CurrentSheet;
            if (col < 0 || col >= s.Cols)
            {
                return 0;
            }
            int best = 0;
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    for (int row = 0; row < s.Rows; row++)
                    {
                        string text = WorkbookFormat.DisplayText(s.Get(col, row));
                        if (text.Length > 0)
                        {
                            best = Math.Max(best, (int)Math.Ceiling(g.MeasureString(text, Font).Width) + 8);
                        }
                    }
                }
            }
            return best == 0 ? Sheet.DefaultColWidth : best;
        }

        /// <summary>Hides rows row1..row2 of the current sheet.</summary>
        public void SetRowHidden(int row1, int row2)
        {
            SetFlags(_book.CurrentSheet.RowHidden, row1, row2, true);
        }

        public void SetRowUnhidden(int row1, int row2)
        {
            SetFlags(_book.CurrentSheet.RowHidden, row1, row2, false);
        }

        /// <summary>Hides columns col1..col2 of the current sheet.</summary>
        public void SetColHidden(int col1, int col2)
        {
            SetFlags(_book.CurrentSheet.ColHidden, col1, col2, true);
        }

        public void SetColUnhidden(int col1, int col2)
        {
            SetFlags(_book.CurrentSheet.ColHidden, col1, col2, false);
        }

        /// <summary>
        /// Keeps rows first..last of the current sheet on screen while scrolling; (0, -1), or any
        /// empty range, removes the fixed rows.
        /// </summary>
        public void SetFixedRow(int first, int last)
        {
            Sheet s = _book.CurrentSheet;
            if (first < 1 || last < first)
            {
                s.FixedRow1 = 0;
                s.FixedRow2 = 0;
            }
            else
            {
                s.FixedRow1 = first;
                s.FixedRow2 = Math.Min(last, s.Rows - 1);
            }
            s.ClampCursor();
            Changed();
        }

        /// <summary>
        /// Keeps columns first..last of the current sheet on screen while scrolling; (0, -1), or
        /// any empty range, removes the fixed columns.
        /// </summary>
        public void SetFixedCol(int first, int last)
        {
            Sheet s = _book.CurrentSheet;
            if (first < 1 || last < first)
            {
                s.FixedCol1 = 0;
                s.FixedCol2 = 0;
            }
            else
            {
                s.FixedCol1 = first;
                s.FixedCol2 = Math.Min(last, s.Cols - 1);
            }
            s.ClampCursor();
            Changed();
        }

        /// <summary>The fixed rows of the current sheet; (0, 0) when none.</summary>
        public void GetFixedRow(ref int first, ref int last)
        {
            first = _book.CurrentSheet.FixedRow1;
            last = _book.CurrentSheet.FixedRow2;
        }

        /// <summary>The fixed columns of the current sheet; (0, 0) when none.</summary>
        public void GetFixedCol(ref int first, ref int last)
        {
            first = _book.CurrentSheet.FixedCol1;
            last = _book.CurrentSheet.FixedCol2;
        }

        /// <summary>0: the stand-in has no page breaks.</summary>
        public int IsRowPageBreak(int row)
        {
            return 0;
        }

        /// <summary>0: the stand-in has no page breaks.</summary>
        public int IsColPageBreak(int col)
        {
            return 0;
        }

        /// <summary>0: page breaks are not shown.</summary>
        public int GetPageBreakState()
        {
            return 0;
        }

        /// <summary>Keeps a row range of the current sheet in its compages list (storage only).</summary>
        public void AddRowCompages(int row1, int row2)
        {
            _book.CurrentSheet.RowCompages.Add(new[] { row1, row2 });
        }

        public void DeleteRowCompages(int row1, int row2)
        {
            _book.CurrentSheet.RowCompages.RemoveAll(r => r[0] == row1 && r[1] == row2);
        }

        /// <summary>Keeps a column range of the current sheet in its compages list (storage only).</summary>
        public void AddColCompages(int col1, int col2)
        {
            _book.CurrentSheet.ColCompages.Add(new[] { col1, col2 });
        }

        public void DeleteColCompages(int col1, int col2)
        {
            _book.CurrentSheet.ColCompages.RemoveAll(c => c[0] == col1 && c[1] == col2);
        }

        public void RemoveAllCompages()
        {
            _book.CurrentSheet.RowCompages.Clear();
            _book.CurrentSheet.ColCompages.Clear();
        }

        #endregion

        #region View state (1 shown, 0 hidden)

        public void ShowSheetLabel(int show, int sheet)
        {
            SetView(sheet, s => s.ShowSheetLabel = show != 0);
        }

        public void ShowTopLabel(int show, int sheet)
        {
            SetView(sheet, s => s.ShowTopLabel = show != 0);
        }

        public void ShowSideLabel(int show, int sheet)
        {
            SetView(sheet, s => s.ShowSideLabel = show != 0);
        }

        public void ShowHScroll(int show, int sheet)
        {
            SetView(sheet, s => s.ShowHScroll = show != 0);
        }

        public void ShowVScroll(int show, int sheet)
        {
            SetView(sheet, s => s.ShowVScroll = show != 0);
        }

        public int GetSheetLabelState(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s != null && s.ShowSheetLabel ? 1 : 0;
        }

        public int GetTopLabelState(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s != null && s.ShowTopLabel ? 1 : 0;
        }

        public int GetSideLabelState(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s != null && s.ShowSideLabel ? 1 : 0;
        }

        public int GetHScrollState(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s != null && s.ShowHScroll ? 1 : 0;
        }

        public int GetVScrollState(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s != null && s.ShowVScroll ? 1 : 0;
        }

        public int GetGridLineState(int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s != null && s.ShowGridLine ? 1 : 0;
        }

        public void ReDraw()
        {
            Changed();
        }

        #endregion

        #region Editing commands

        /// <summary>
        /// Copies a range of the current sheet, then clears it.
        /// </summary>
        public void CutRange(int col1, int row1, int col2, int row2)
        {
            CommitEdit();
            CopyRange(col1, row1, col2, row2);
            if (_clip == null)
            {
                return;
            }
            Remember();
            ClearRange(_book.CurrentSheet, col1, row1, col2, row2, 32);
            Changed();
        }

        /// <summary>
        /// Copies a range of the current sheet (values, formulas, notes and tips) for Paste.
        /// </summary>
        public void CopyRange(int col1, int row1, int col2, int row2)
        {
            CommitEdit();
            Sheet s = _book.CurrentSheet;
            int c1 = Clamp(Math.Min(col1, col2), 0, s.Cols - 1);
            int c2 = Clamp(Math.Max(col1, col2), 0, s.Cols - 1);
            int r1 = Clamp(Math.Min(row1, row2), 0, s.Rows - 1);
            int r2 = Clamp(Math.Max(row1, row2), 0, s.Rows - 1);
            CellData[,] clip = new CellData[c2 - c1 + 1, r2 - r1 + 1];
            for (int col = c1; col <= c2; col++)
            {
                for (int row = r1; row <= r2; row++)
                {
                    CellData cell = s.Get(col, row);
                    clip[col - c1, row - r1] = cell == null ? null : cell.Clone();
                }
            }
            _clip = clip;
        }

        /// <summary>
        /// Pastes the copied range with its first cell at (col, row) of the current sheet. style:
        /// 0 everything, 1 formulas, 2 values (text and numbers), 3 formats (none are kept, so
        /// nothing). skipBlank 1 leaves the target of an empty source cell as it is. sameSize is
        /// accepted and not used.
        /// </summary>
        public void Paste(int col, int row, int style, int sameSize, int skipBlank)
        {
            Sheet s = _book.CurrentSheet;
            if (_clip == null || style == 3 || !s.InRange(col, row))
            {
                return;
            }
            CommitEdit();
            Remember();
            for (int dc = 0; dc < _clip.GetLength(0); dc++)
            {
                for (int dr = 0; dr < _clip.GetLength(1); dr++)
                {
                    int c = col + dc;
                    int r = row + dr;
                    if (!s.InRange(c, r))
                    {
                        continue;
                    }
                    CellData from = _clip[dc, dr];
                    bool blank = from == null || (!from.HasValue && from.Formula == null);
                    if (blank && skipBlank == 1)
                    {
                        continue;
                    }
                    if (style == 0)
                    {
                        s.Put(c, r, from == null ? null : from.Clone());
                        continue;
                    }
                    CellData to = s.GetOrCreate(c, r);
                    if (style == 1)
                    {
                        to.Formula = from == null ? null : from.Formula;
                    }
                    else if (style == 2)
                    {
                        to.Text = from == null ? null : from.Text;
                        to.Number = from == null ? null : from.Number;
                    }
                    s.Compact(c, r);
                }
            }
            Changed();
        }

        /// <summary>
        /// Clears the selection of the current sheet. flags: 1 values, 2 formulas, 8 formats,
        /// 16 images (the stand-in keeps neither), 32 everything (values, formulas, notes, tips).
        /// </summary>
        public void Clear(int flags)
        {
            CommitEdit();
            Sheet s = _book.CurrentSheet;
            Remember();
            ClearRange(s, s.SelCol1, s.SelRow1, s.SelCol2, s.SelRow2, flags);
            Changed();
        }

        /// <summary>
        /// Fills the selection of the current sheet (values and formula texts): 1 down, 2 right,
        /// 4 up, 8 left (copies of the first row/column on that side), 16 repeats the leading
        /// filled cells of each column, 32 a linear and 64 a growth series down each column (or
        /// along a one-row selection) from its first one or two numbers.
        /// </summary>
        public void Fill(int direction)
        {
            CommitEdit();
            Sheet s = _book.CurrentSheet;
            int c1 = Math.Min(s.SelCol1, s.SelCol2);
            int c2 = Math.Max(s.SelCol1, s.SelCol2);
            int r1 = Math.Min(s.SelRow1, s.SelRow2);
            int r2 = Math.Max(s.SelRow1, s.SelRow2);
            if (c1 == c2 && r1 == r2)
            {
                return;
            }
            Remember();
            switch (direction)
            {
                case 1:
                    for (int col = c1; col <= c2; col++)
                    {
                        for (int row = r1 + 1; row <= r2; row++)
                        {
                            CopyValue(s, col, r1, col, row);
                        }
                    }
                    break;
                case 2:
                    for (int row = r1; row <= r2; row++)
                    {
                        for (int col = c1 + 1; col <= c2; col++)
                        {
                            CopyValue(s, c1, row, col, row);
                        }
                    }
                    break;
                case 4:
                    for (int col = c1; col <= c2; col++)
                    {
                        for (int row = r1; row < r2; row++)
                        {
                            CopyValue(s, col, r2, col, row);
                        }
                    }
                    break;
                case 8:
                    for (int row = r1; row <= r2; row++)
                    {
                        for (int col = c1; col < c2; col++)
                        {
                            CopyValue(s, c2, row, col, row);
                        }
                    }
                    break;
                case 16:
                    for (int col = c1; col <= c2; col++)
                    {
                        int pattern = 0;
                        while (r1 + pattern <= r2 && HasValue(s, col, r1 + pattern))
                        {
                            pattern++;
                        }
                        for (int row = r1 + pattern; pattern > 0 && row <= r2; row++)
                        {
                            CopyValue(s, col, r1 + (row - r1) % pattern, col, row);
                        }
                    }
                    break;
                case 32:
                case 64:
                    FillSeries(s, c1, r1, c2, r2, direction == 64);
                    break;
            }
            Changed();
        }

        public void Undo()
        {
            CommitEdit();
            if (_undo.Count == 0)
            {
                return;
            }
            _redo.Add(_book.Clone());
            _book = _undo[_undo.Count - 1];
            _undo.RemoveAt(_undo.Count - 1);
            Changed();
        }

        public void Redo()
        {
            CommitEdit();
            if (_redo.Count == 0)
            {
                return;
            }
            _undo.Add(_book.Clone());
            _book = _redo[_redo.Count - 1];
            _redo.RemoveAt(_redo.Count - 1);
            Changed();
        }

        /// <summary>Copies cell formats; the stand-in keeps none, so it does nothing.</summary>
        public void FormatPainter()
        {
        }

        /// <summary>The component's find dialog: does nothing.</summary>
        public void FindDialogEx(int flags, string text)
        {
        }

        /// <summary>The component's replace dialog: does nothing.</summary>
        public void ReplaceDialog(string find, string replace)
        {
        }

        /// <summary>The component's formula wizard: does nothing.</summary>
        public void FormulaWizard(int col, int row)
        {
        }

        #endregion

        #region The component's own dialogs (they do nothing)

        public void CellPropertyDlg()
        {
        }

        public void HyperlinkDlg()
        {
        }

        public void BatchInputFormulaDlg()
        {
        }

        public void FormulaListDlg()
        {
        }

        public void FormulaFillSerial()
        {
        }

        public void FillSerialDlg()
        {
        }

        public void FillBetweenSheet()
        {
        }

        public void DefineVariableDlg()
        {
        }

        public void SetCellImageDlg()
        {
        }

        public void SetGridBackImageDlg()
        {
        }

        public void InsertSpecialCharDlg()
        {
        }

        public void DrawLineDlg()
        {
        }

        public void RangeRotateDlg()
        {
        }

        public void RangeSortDlg()
        {
        }

        public void RangeClassSumDlg()
        {
        }

        public void RangeQueryDlg()
        {
        }

        public void Range3DSumDlg()
        {
        }

        public void Range3DEasySumDlg()
        {
        }

        public void Range3DViewDlg()
        {
        }

        public void Sheet3DQueryDlg()
        {
        }

        public void BlanceDlg()
        {
        }

        public void SortStyleSheetDlg()
        {
        }

        public void SortValueSheetDlg()
        {
        }

        public void WzdBigFontDlg()
        {
        }

        public void WzdLabelDlg()
        {
        }

        public void WzdBarCodeDlg()
        {
        }

        public void WzdChartDlg()
        {
        }

        #endregion

        #region Custom functions

        /// <summary>
        /// During CalcFunc: the text of parameter index of the function being calculated; type is
        /// set to 0 for a number, 1 for a text. "" outside CalcFunc or for a missing parameter.
        /// </summary>
        public string GetFuncStringPara(int index, ref int type)
        {
            if (_funcParams == null || index < 0 || index >= _funcParams.Count)
            {
                return "";
            }
            type = _funcParamTypes[index];
            return _funcParams[index];
        }

        /// <summary>
        /// During CalcFunc: the function's result, a number (kind 0) or the text (kind 1).
        /// </summary>
        public void SetFuncResult(double value, string text, int kind)
        {
            _funcResultSet = true;
            _funcResultNumber = value;
            _funcResultText = text ?? "";
            _funcResultKind = kind;
        }

        #endregion

        #region Helpers

        private CellData GetCell(int col, int row, int sheet)
        {
            Sheet s = _book.GetSheet(sheet);
            return s == null ? null : s.Get(col, row);
        }

        private static bool IsLoadFailure(Exception ex)
        {
            return ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException
                || ex is NotSupportedException || ex is System.Xml.XmlException || ex is FormatException
                || ex is System.Security.SecurityException;
        }

        private void LoadWorkbook(Workbook book)
        {
            CancelEdit();
            _book = book ?? Workbook.CreateDefault();
            foreach (Sheet s in _book.Sheets)
            {
                s.ClampCursor();
            }
            _undo.Clear();
            _redo.Clear();
            Changed();
        }

        private static int WriteFile(string fileName, Workbook book)
        {
            try
            {
                using (FileStream stream = File.Create(fileName))
                {
                    WorkbookFormat.Write(book, stream);
                }
                return 1;
            }
            catch (Exception ex) when (IsLoadFailure(ex))
            {
                return 0;
            }
        }

        private static int WriteText(string fileName, string text, Encoding encoding)
        {
            try
            {
                File.WriteAllText(fileName, text, encoding);
                return 1;
            }
            catch (Exception ex) when (IsLoadFailure(ex))
            {
                return 0;
            }
        }

        private void Remember()
        {
            if (!_undoEnabled)
            {
                return;
            }
            _undo.Add(_book.Clone());
            if (_undo.Count > MaxUndo)
            {
                _undo.RemoveAt(0);
            }
            _redo.Clear();
        }

        private void SetView(int sheet, Action<Sheet> change)
        {
            Sheet s = _book.GetSheet(sheet);
            if (s != null)
            {
                change(s);
                Changed();
            }
        }

        private void SetFlags(List<bool> flags, int first, int last, bool value)
        {
            int a = Math.Max(0, Math.Min(first, last));
            int b = Math.Min(flags.Count - 1, Math.Max(first, last));
            for (int i = a; i <= b; i++)
            {
                flags[i] = value;
            }
            Changed();
        }

        private static void ClearRange(Sheet s, int col1, int row1, int col2, int row2, int flags)
        {
            int c1 = Math.Min(col1, col2);
            int c2 = Math.Max(col1, col2);
            int r1 = Math.Min(row1, row2);
            int r2 = Math.Max(row1, row2);
            bool all = (flags & 32) != 0;
            List<long> keys = new List<long>(s.Cells.Keys);
            foreach (long key in keys)
            {
                int col = Sheet.KeyCol(key);
                int row = Sheet.KeyRow(key);
                if (col < c1 || col > c2 || row < r1 || row > r2)
                {
                    continue;
                }
                CellData cell = s.Cells[key];
                if (all || (flags & 1) != 0)
                {
                    cell.Text = null;
                    cell.Number = null;
                }
                if (all || (flags & 2) != 0)
                {
                    cell.Formula = null;
                }
                if (all)
                {
                    cell.Note = null;
                    cell.Tip = null;
                }
                s.Compact(col, row);
            }
        }

        private static bool HasValue(Sheet s, int col, int row)
        {
            CellData cell = s.Get(col, row);
            return cell != null && (cell.HasValue || cell.Formula != null);
        }

        private static void CopyValue(Sheet s, int fromCol, int fromRow, int toCol, int toRow)
        {
            CellData from = s.Get(fromCol, fromRow);
            CellData to = s.GetOrCreate(toCol, toRow);
            to.Text = from == null ? null : from.Text;
            to.Number = from == null ? null : from.Number;
            to.Formula = from == null ? null : from.Formula;
            s.Compact(toCol, toRow);
        }

        private static void FillSeries(Sheet s, int c1, int r1, int c2, int r2, bool growth)
        {
            bool alongRow = r1 == r2;
            int lines = alongRow ? r2 - r1 + 1 : c2 - c1 + 1;
            int length = alongRow ? c2 - c1 + 1 : r2 - r1 + 1;
            for (int line = 0; line < lines; line++)
            {
                Func<int, int> colAt = i => alongRow ? c1 + i : c1 + line;
                Func<int, int> rowAt = i => alongRow ? r1 + line : r1 + i;
                CellData first = s.Get(colAt(0), rowAt(0));
                if (first == null || first.Number == null)
                {
                    continue;
                }
                CellData second = length > 1 ? s.Get(colAt(1), rowAt(1)) : null;
                double start = first.Number.Value;
                double step;
                int from;
                if (second != null && second.Number != null)
                {
                    step = growth ? (start != 0 ? second.Number.Value / start : 1) : second.Number.Value - start;
                    from = 2;
                }
                else
                {
                    step = 1;
                    from = 1;
                }
                for (int i = from; i < length; i++)
                {
                    double value = growth ? start * Math.Pow(step, i) : start + step * i;
                    CellData cell = s.GetOrCreate(colAt(i), rowAt(i));
                    cell.Text = null;
                    cell.Number = value;
                    cell.Formula = null;
                }
            }
        }

        private void Calculate(Sheet s)
        {
            List<long> keys = new List<long>();
            foreach (KeyValuePair<long, CellData> pair in s.Cells)
            {
                if (pair.Value.Formula != null)
                {
                    keys.Add(pair.Key);
                }
            }
            keys.Sort();
            foreach (long key in keys)
            {
                CellData cell;
                if (!s.Cells.TryGetValue(key, out cell) || cell.Formula == null)
                {
                    continue;
                }
                double number;
                string text;
                bool isText;
                if (EvaluateLiteral(cell.Formula, out number, out text, out isText)
                    || EvaluateFunction(cell.Formula, out number, out text, out isText))
                {
                    cell.Text = isText ? (text.Length == 0 ? null : text) : null;
                    cell.Number = isText ? (double?)null : number;
                }
            }
        }

        /// <summary>
        /// A formula that is a plain number or a quoted string ("" inside for a quote).
        /// </summary>
        private static bool EvaluateLiteral(string formula, out double number, out string text, out bool isText)
        {
            number = 0;
            text = "";
            isText = false;
            string f = StripFormula(formula);
            if (f.Length == 0)
            {
                return false;
            }
            if (double.TryParse(f, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return true;
            }
            number = 0;
            if (TryUnquote(f, out text))
            {
                isText = true;
                return true;
            }
            text = "";
            return false;
        }

        /// <summary>
        /// A formula Name(arg, ...) calling a function registered with DefineFunctions: raises
        /// CalcFunc and returns the result given to SetFuncResult.
        /// </summary>
        private bool EvaluateFunction(string formula, out double number, out string text, out bool isText)
        {
            number = 0;
            text = "";
            isText = false;
            string f = StripFormula(formula);
            int open = f.IndexOf('(');
            if (open <= 0 || !f.EndsWith(")", StringComparison.Ordinal))
            {
                return false;
            }
            string name = f.Substring(0, open).Trim();
            string definedName;
            if (!_functions.TryGetValue(name, out definedName))
            {
                return false;
            }
            List<string> args;
            List<int> types;
            if (!SplitArguments(f.Substring(open + 1, f.Length - open - 2), out args, out types))
            {
                return false;
            }
            _funcParams = args;
            _funcParamTypes = types;
            _funcResultSet = false;
            try
            {
                _DCell2000Events_CalcFuncEventHandler handler = CalcFunc;
                if (handler != null)
                {
                    handler(this, new _DCell2000Events_CalcFuncEvent(definedName, args.Count));
                }
            }
            finally
            {
                _funcParams = null;
                _funcParamTypes = null;
            }
            if (!_funcResultSet)
            {
                return false;
            }
            isText = _funcResultKind == 1;
            number = _funcResultNumber;
            text = _funcResultText;
            return true;
        }

        private static string StripFormula(string formula)
        {
            string f = (formula ?? "").Trim();
            if (f.StartsWith("=", StringComparison.Ordinal))
            {
                f = f.Substring(1).Trim();
            }
            return f;
        }

        private static bool TryUnquote(string s, out string text)
        {
            text = "";
            if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"')
            {
                return false;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                if (s[i] == '"')
                {
                    if (i + 1 < s.Length - 1 && s[i + 1] == '"')
                    {
                        sb.Append('"');
                        i++;
                        continue;
                    }
                    return false;
                }
                sb.Append(s[i]);
            }
            text = sb.ToString();
            return true;
        }

        /// <summary>
        /// Splits a function's argument list at the commas outside quotes and parentheses. A
        /// quoted argument gives its text (type 1), a number its text (type 0), anything else its
        /// text as written (type 1).
        /// </summary>
        private static bool SplitArguments(string list, out List<string> args, out List<int> types)
        {
            args = new List<string>();
            types = new List<int>();
            if (list.Trim().Length == 0)
            {
                return true;
            }
            List<string> parts = new List<string>();
            int depth = 0;
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < list.Length; i++)
            {
                char c = list[i];
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '(')
                {
                    depth++;
                }
                else if (!quoted && c == ')')
                {
                    depth--;
                }
                else if (!quoted && depth == 0 && c == ',')
                {
                    parts.Add(list.Substring(start, i - start));
                    start = i + 1;
                }
            }
            if (quoted || depth != 0)
            {
                return false;
            }
            parts.Add(list.Substring(start));
            foreach (string raw in parts)
            {
                string part = raw.Trim();
                string text;
                double number;
                if (TryUnquote(part, out text))
                {
                    args.Add(text);
                    types.Add(1);
                }
                else if (double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    args.Add(part);
                    types.Add(0);
                }
                else
                {
                    args.Add(part);
                    types.Add(1);
                }
            }
            return true;
        }

        private static int Clamp(int value, int min, int max)
        {
            if (max < min)
            {
                return min;
            }
            return value < min ? min : (value > max ? max : value);
        }

        #endregion
    }
}
