// Replaces the on-screen part of the Cell ActiveX spreadsheet control (AxCELL50Lib.AxCell,
// CELL50 OCX), which is not available here. This small stand-in, written from this project's
// calls, paints the current sheet as a plain grid (column letters, row numbers, cell texts,
// merged ranges, the selection), sheet tabs and scroll bars; moves the current cell with the
// mouse and keys (raising SelChanged, AllowMove, MouseLClick and KeyDownEvent); edits a cell
// in place (text starting with "=" is a formula, reported by FormulaEdit); and on a right click
// raises MenuStart, builds a ContextMenu from the AddPopMenu calls made in it and raises
// MenuCommand with the id of the chosen item.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace AxCELL50Lib
{
    public partial class AxCell
    {
        private const int TabStripHeight = 20;
        private const int SheetListButtonWidth = 18;

        private static readonly Color LabelBackColor = Color.FromArgb(236, 236, 236);
        private static readonly Color LabelLineColor = Color.FromArgb(160, 160, 160);
        private static readonly Color GridLineColor = Color.FromArgb(208, 215, 229);
        private static readonly Color SelectionColor = Color.FromArgb(204, 224, 250);

        private VScrollBar _vScroll;
        private HScrollBar _hScroll;
        private TextBox _editor;
        private ToolTip _toolTip;
        private string _toolTipText;
        private List<MenuItem> _popupItems;
        private ContextMenu _popupMenu;
        private string _editOriginal;
        private bool _dragging;
        private bool _committing;
        private int _editCol;
        private int _editRow;
        private int _editSheet;
        private Rectangle _gridRect;
        private Rectangle _tabsRect;

        // The moving end of a selection extended with Shift+arrows or the mouse.
        private int _extendCol;
        private int _extendRow;

        private enum HitArea
        {
            None,
            Corner,
            TopLabel,
            SideLabel,
            Cell,
            SheetTab,
            SheetList
        }

        private struct Span
        {
            public int Index;
            public int Start;
            public int Size;

            public Span(int index, int start, int size)
            {
                Index = index;
                Start = start;
                Size = size;
            }

            public int End
            {
                get
                {
                    return Start + Size;
                }
            }
        }

        private void InitializeView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            _vScroll = new VScrollBar();
            _vScroll.TabStop = false;
            _vScroll.Scroll += OnVScroll;
            _hScroll = new HScrollBar();
            _hScroll.TabStop = false;
            _hScroll.Scroll += OnHScroll;
            Controls.Add(_vScroll);
            Controls.Add(_hScroll);
            LayoutParts();
        }

        /// <summary>
        /// After any change of the workbook: lays out the parts again and repaints.
        /// </summary>
        private void Changed()
        {
            if (_initializing)
            {
                return;
            }
            _book.CurrentSheet.ClampCursor();
            LayoutParts();
            Invalidate();
        }

        #region Cursor movement

        private void SelectSheet(int sheet, bool user)
        {
            if (sheet < 0 || sheet >= _book.Sheets.Count || sheet == _book.Current)
            {
                return;
            }
            CommitEdit();
            _book.Current = sheet;
            Sheet s = _book.CurrentSheet;
            s.ClampCursor();
            _extendCol = s.CurCol;
            _extendRow = s.CurRow;
            Changed();
            RaiseSelChanged(s);
            if (user)
            {
                RaiseAllowMove();
            }
        }

        /// <summary>
        /// Moves the current cell (extend: moves the far end of the selection instead).
        /// </summary>
        private void MoveCursor(int col, int row, bool extend, bool user)
        {
            Sheet s = _book.CurrentSheet;
            col = ClampIndex(col, s.Cols);
            row = ClampIndex(row, s.Rows);
            int oldCol = s.CurCol;
            int oldRow = s.CurRow;
            if (extend)
            {
                _extendCol = col;
                _extendRow = row;
                s.SelCol1 = Math.Min(s.CurCol, col);
                s.SelCol2 = Math.Max(s.CurCol, col);
                s.SelRow1 = Math.Min(s.CurRow, row);
                s.SelRow2 = Math.Max(s.CurRow, row);
                ExpandToMerges(s);
            }
            else
            {
                MergeRange merge = s.MergeAt(col, row);
                if (merge != null)
                {
                    col = merge.Col1;
                    row = merge.Row1;
                }
                s.CurCol = col;
                s.CurRow = row;
                s.SelCol1 = col;
                s.SelRow1 = row;
                s.SelCol2 = merge == null ? col : merge.Col2;
                s.SelRow2 = merge == null ? row : merge.Row2;
                _extendCol = col;
                _extendRow = row;
            }
            EnsureVisible(s, extend ? _extendCol : s.CurCol, extend ? _extendRow : s.CurRow);
            Changed();
            if (s.CurCol != oldCol || s.CurRow != oldRow)
            {
                RaiseSelChanged(s);
                if (user)
                {
                    RaiseAllowMove();
                }
            }
        }

        private void SetSelection(int col1, int row1, int col2, int row2, bool user)
        {
            Sheet s = _book.CurrentSheet;
            int c1 = ClampIndex(Math.Min(col1, col2), s.Cols);
            int c2 = ClampIndex(Math.Max(col1, col2), s.Cols);
            int r1 = ClampIndex(Math.Min(row1, row2), s.Rows);
            int r2 = ClampIndex(Math.Max(row1, row2), s.Rows);
            int oldCol = s.CurCol;
            int oldRow = s.CurRow;
            s.CurCol = c1;
            s.CurRow = r1;
            s.SelCol1 = c1;
            s.SelRow1 = r1;
            s.SelCol2 = c2;
            s.SelRow2 = r2;
            _extendCol = c2;
            _extendRow = r2;
            EnsureVisible(s, c1, r1);
            Changed();
            if (s.CurCol != oldCol || s.CurRow != oldRow)
            {
                RaiseSelChanged(s);
                if (user)
                {
                    RaiseAllowMove();
                }
            }
        }

        private static void ExpandToMerges(Sheet s)
        {
            bool grown = true;
            while (grown)
            {
                grown = false;
                foreach (MergeRange m in s.Merges)
                {
                    if (!m.Intersects(s.SelCol1, s.SelRow1, s.SelCol2, s.SelRow2))
                    {
                        continue;
                    }
                    if (m.Col1 < s.SelCol1 || m.Row1 < s.SelRow1 || m.Col2 > s.SelCol2 || m.Row2 > s.SelRow2)
                    {
                        s.SelCol1 = Math.Min(s.SelCol1, m.Col1);
                        s.SelRow1 = Math.Min(s.SelRow1, m.Row1);
                        s.SelCol2 = Math.Max(s.SelCol2, m.Col2);
                        s.SelRow2 = Math.Max(s.SelRow2, m.Row2);
                        grown = true;
                    }
                }
            }
        }

        /// <summary>
        /// Data cells start at 1; a sheet without data cells keeps index 0.
        /// </summary>
        private static int ClampIndex(int index, int count)
        {
            int min = count > 1 ? 1 : 0;
            int max = Math.Max(min, count - 1);
            return index < min ? min : (index > max ? max : index);
        }

        private void RaiseSelChanged(Sheet s)
        {
            _DCell2000Events_SelChangedEventHandler handler = SelChanged;
            if (handler != null)
            {
                handler(this, new _DCell2000Events_SelChangedEvent(s.CurCol, s.CurRow));
            }
        }

        private void RaiseAllowMove()
        {
            _DCell2000Events_AllowMoveEventHandler handler = AllowMove;
            if (handler != null)
            {
                handler(this, new _DCell2000Events_AllowMoveEvent());
            }
        }

        #endregion

        #region Layout and scrolling

        private void LayoutParts()
        {
            if (_vScroll == null)
            {
                return;
            }
            Sheet s = _book.CurrentSheet;
            int barWidth = s.ShowVScroll ? SystemInformation.VerticalScrollBarWidth : 0;
            int bottom = s.ShowHScroll || s.ShowSheetLabel
                ? Math.Max(TabStripHeight, s.ShowHScroll ? SystemInformation.HorizontalScrollBarHeight : 0)
                : 0;
            int width = Math.Max(0, Width - barWidth);
            int barY = Math.Max(0, Height - bottom);
            _gridRect = new Rectangle(0, 0, width, barY);
            int tabsWidth = s.ShowSheetLabel ? (s.ShowHScroll ? width * 3 / 5 : width) : 0;
            _tabsRect = new Rectangle(0, barY, tabsWidth, bottom);
            _vScroll.Visible = s.ShowVScroll;
            _vScroll.Bounds = new Rectangle(width, 0, barWidth, barY);
            _hScroll.Visible = s.ShowHScroll;
            _hScroll.Bounds = new Rectangle(tabsWidth, barY, Math.Max(0, width - tabsWidth), bottom);
            UpdateScrollBars(s);
            if (_editor != null && _editor.Visible)
            {
                PlaceEditor();
            }
        }

        private void UpdateScrollBars(Sheet s)
        {
            int firstRow = FirstScrollRow(s);
            int lastRow = Math.Max(firstRow, s.Rows - 1);
            int rowPage = Math.Max(1, CountFitting(s.RowHeights, s.RowHidden, s.TopRow, _gridRect.Height));
            SetScrollBar(_vScroll, firstRow, lastRow, rowPage, s.TopRow);
            int firstCol = FirstScrollCol(s);
            int lastCol = Math.Max(firstCol, s.Cols - 1);
            int colPage = Math.Max(1, CountFitting(s.ColWidths, s.ColHidden, s.LeftCol, _gridRect.Width));
            SetScrollBar(_hScroll, firstCol, lastCol, colPage, s.LeftCol);
        }

        private static void SetScrollBar(ScrollBar bar, int first, int last, int page, int value)
        {
            bar.Minimum = 0;
            bar.Value = 0;
            bar.Maximum = last + page - 1;
            bar.Minimum = first;
            bar.LargeChange = page;
            bar.SmallChange = 1;
            bar.Value = Math.Max(first, Math.Min(value, last));
        }

        private static int CountFitting(List<int> sizes, List<bool> hidden, int from, int room)
        {
            int count = 0;
            int used = 0;
            for (int i = Math.Max(0, from); i < sizes.Count && used < room; i++)
            {
                if (!hidden[i])
                {
                    used += sizes[i];
                    count++;
                }
            }
            return count;
        }

        private static int FirstScrollRow(Sheet s)
        {
            return s.FixedRow2 >= 1 ? Math.Min(s.FixedRow2 + 1, Math.Max(1, s.Rows - 1)) : 1;
        }

        private static int FirstScrollCol(Sheet s)
        {
            return s.FixedCol2 >= 1 ? Math.Min(s.FixedCol2 + 1, Math.Max(1, s.Cols - 1)) : 1;
        }

        private void OnVScroll(object sender, ScrollEventArgs e)
        {
            CommitEdit();
            _book.CurrentSheet.TopRow = e.NewValue;
            Invalidate();
        }

        private void OnHScroll(object sender, ScrollEventArgs e)
        {
            CommitEdit();
            _book.CurrentSheet.LeftCol = e.NewValue;
            Invalidate();
        }

        /// <summary>
        /// Scrolls so that a cell is on screen (fixed rows/columns always are).
        /// </summary>
        private void EnsureVisible(Sheet s, int col, int row)
        {
            s.TopRow = Math.Max(s.TopRow, FirstScrollRow(s));
            s.LeftCol = Math.Max(s.LeftCol, FirstScrollCol(s));
            if (row >= FirstScrollRow(s))
            {
                if (row < s.TopRow)
                {
                    s.TopRow = row;
                }
                else if (_gridRect.Height > 0)
                {
                    while (s.TopRow < row && !FullyVisible(VisibleRows(s), row, _gridRect.Bottom))
                    {
                        s.TopRow++;
                    }
                }
            }
            if (col >= FirstScrollCol(s))
            {
                if (col < s.LeftCol)
                {
                    s.LeftCol = col;
                }
                else if (_gridRect.Width > 0)
                {
                    while (s.LeftCol < col && !FullyVisible(VisibleCols(s), col, _gridRect.Right))
                    {
                        s.LeftCol++;
                    }
                }
            }
        }

        private static bool FullyVisible(List<Span> spans, int index, int limit)
        {
            foreach (Span span in spans)
            {
                if (span.Index == index)
                {
                    return span.End <= limit;
                }
            }
            return false;
        }

        /// <summary>
        /// The rows on screen with their top and height: the label row (if shown), the fixed
        /// rows, then the rows from the scroll position on.
        /// </summary>
        private List<Span> VisibleRows(Sheet s)
        {
            return VisibleSpans(s.RowHeights, s.RowHidden, s.ShowTopLabel, s.FixedRow1, s.FixedRow2,
                Math.Max(s.TopRow, FirstScrollRow(s)), _gridRect.Top, _gridRect.Bottom);
        }

        private List<Span> VisibleCols(Sheet s)
        {
            return VisibleSpans(s.ColWidths, s.ColHidden, s.ShowSideLabel, s.FixedCol1, s.FixedCol2,
                Math.Max(s.LeftCol, FirstScrollCol(s)), _gridRect.Left, _gridRect.Right);
        }

        private static List<Span> VisibleSpans(List<int> sizes, List<bool> hidden, bool showLabel, int fixed1,
            int fixed2, int first, int start, int limit)
        {
            List<Span> spans = new List<Span>();
            int pos = start;
            if (showLabel && sizes.Count > 0)
            {
                spans.Add(new Span(0, pos, sizes[0]));
                pos += sizes[0];
            }
            if (fixed1 >= 1 && fixed2 >= fixed1)
            {
                for (int i = fixed1; i <= fixed2 && i < sizes.Count && pos < limit; i++)
                {
                    if (!hidden[i])
                    {
                        spans.Add(new Span(i, pos, sizes[i]));
                        pos += sizes[i];
                    }
                }
            }
            for (int i = first; i < sizes.Count && pos < limit; i++)
            {
                if (!hidden[i])
                {
                    spans.Add(new Span(i, pos, sizes[i]));
                    pos += sizes[i];
                }
            }
            return spans;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutParts();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Changed();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_toolTip != null)
                {
                    _toolTip.Dispose();
                    _toolTip = null;
                }
                if (_popupMenu != null)
                {
                    _popupMenu.Dispose();
                    _popupMenu = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Sheet s = _book.CurrentSheet;
            g.FillRectangle(SystemBrushes.Window, ClientRectangle);
            List<Span> rows = VisibleRows(s);
            List<Span> cols = VisibleCols(s);
            int selC1 = Math.Min(s.SelCol1, s.SelCol2);
            int selC2 = Math.Max(s.SelCol1, s.SelCol2);
            int selR1 = Math.Min(s.SelRow1, s.SelRow2);
            int selR2 = Math.Max(s.SelRow1, s.SelRow2);
            g.SetClip(_gridRect);
            using (Pen gridPen = new Pen(GridLineColor))
            using (Brush selBrush = new SolidBrush(SelectionColor))
            {
                foreach (Span row in rows)
                {
                    if (row.Index == 0)
                    {
                        continue;
                    }
                    foreach (Span col in cols)
                    {
                        if (col.Index == 0 || s.MergeAt(col.Index, row.Index) != null)
                        {
                            continue;
                        }
                        Rectangle r = new Rectangle(col.Start, row.Start, col.Size, row.Size);
                        bool selected = col.Index >= selC1 && col.Index <= selC2 && row.Index >= selR1
                            && row.Index <= selR2;
                        bool current = col.Index == s.CurCol && row.Index == s.CurRow;
                        DrawCell(g, s, col.Index, row.Index, r, selected && !current ? selBrush : null,
                            s.ShowGridLine ? gridPen : null);
                    }
                }
                foreach (MergeRange merge in s.Merges)
                {
                    Rectangle r = RangeRect(rows, cols, merge.Col1, merge.Row1, merge.Col2, merge.Row2);
                    if (r.IsEmpty)
                    {
                        continue;
                    }
                    bool selected = merge.Intersects(selC1, selR1, selC2, selR2);
                    bool current = merge.Contains(s.CurCol, s.CurRow);
                    g.FillRectangle(SystemBrushes.Window, r);
                    DrawCell(g, s, merge.Col1, merge.Row1, r, selected && !current ? selBrush : null,
                        s.ShowGridLine ? gridPen : null);
                }
            }
            DrawLabels(g, s, rows, cols, selC1, selR1, selC2, selR2);
            Rectangle cursor = CellRect(rows, cols, s, s.CurCol, s.CurRow);
            if (!cursor.IsEmpty)
            {
                using (Pen pen = new Pen(SystemColors.Highlight, 2))
                {
                    g.DrawRectangle(pen, cursor.X + 1, cursor.Y + 1, cursor.Width - 2, cursor.Height - 2);
                }
            }
            g.ResetClip();
            if (s.ShowSheetLabel)
            {
                DrawTabs(g);
            }
            if (s.ShowVScroll && (s.ShowSheetLabel || s.ShowHScroll))
            {
                g.FillRectangle(SystemBrushes.Control, _vScroll.Left, _tabsRect.Top, _vScroll.Width, _tabsRect.Height);
            }
        }

        private void DrawCell(Graphics g, Sheet s, int col, int row, Rectangle r, Brush selection, Pen gridPen)
        {
            if (selection != null)
            {
                g.FillRectangle(selection, r);
            }
            if (gridPen != null)
            {
                g.DrawLine(gridPen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                g.DrawLine(gridPen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
            CellData cell = s.Get(col, row);
            if (cell == null)
            {
                return;
            }
            string text = WorkbookFormat.DisplayText(cell);
            if (text.Length > 0)
            {
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                    | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
                flags |= cell.Text == null ? TextFormatFlags.Right : TextFormatFlags.Left;
                Rectangle textRect = new Rectangle(r.X + 2, r.Y, Math.Max(0, r.Width - 5), r.Height);
                TextRenderer.DrawText(g, text.Replace("\r", "").Replace('\n', ' '), Font, textRect, ForeColor, flags);
            }
            if (ShowCellTip && cell.Tip != null && r.Width > 6 && r.Height > 6)
            {
                Point[] mark =
                {
                    new Point(r.Right - 7, r.Top), new Point(r.Right - 1, r.Top), new Point(r.Right - 1, r.Top + 6)
                };
                g.FillPolygon(Brushes.Red, mark);
            }
        }

        private void DrawLabels(Graphics g, Sheet s, List<Span> rows, List<Span> cols, int selC1, int selR1,
            int selC2, int selR2)
        {
            using (Brush back = new SolidBrush(LabelBackColor))
            using (Brush selBack = new SolidBrush(Color.FromArgb(214, 214, 214)))
            using (Pen line = new Pen(LabelLineColor))
            {
                TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
                bool topLabel = rows.Count > 0 && rows[0].Index == 0 && s.ShowTopLabel;
                bool sideLabel = cols.Count > 0 && cols[0].Index == 0 && s.ShowSideLabel;
                if (topLabel)
                {
                    Span top = rows[0];
                    foreach (Span col in cols)
                    {
                        Rectangle r = new Rectangle(col.Start, top.Start, col.Size, top.Size);
                        bool selected = col.Index >= selC1 && col.Index <= selC2;
                        g.FillRectangle(selected && col.Index > 0 ? selBack : back, r);
                        g.DrawLine(line, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                        g.DrawLine(line, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                        if (col.Index > 0)
                        {
                            TextRenderer.DrawText(g, ColumnName(col.Index), Font, r, ForeColor, flags);
                        }
                    }
                }
                if (sideLabel)
                {
                    Span side = cols[0];
                    foreach (Span row in rows)
                    {
                        if (row.Index == 0)
                        {
                            continue;
                        }
                        Rectangle r = new Rectangle(side.Start, row.Start, side.Size, row.Size);
                        bool selected = row.Index >= selR1 && row.Index <= selR2;
                        g.FillRectangle(selected ? selBack : back, r);
                        g.DrawLine(line, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                        g.DrawLine(line, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                        TextRenderer.DrawText(g, row.Index.ToString(CultureInfo.InvariantCulture), Font, r, ForeColor,
                            flags);
                    }
                }
            }
        }

        private void DrawTabs(Graphics g)
        {
            Rectangle strip = _tabsRect;
            if (strip.Width <= 0 || strip.Height <= 0)
            {
                return;
            }
            g.SetClip(strip);
            g.FillRectangle(SystemBrushes.Control, strip);
            using (Pen line = new Pen(SystemColors.ControlDark))
            {
                g.DrawLine(line, strip.Left, strip.Top, strip.Right, strip.Top);
                Rectangle list = new Rectangle(strip.Left, strip.Top, SheetListButtonWidth, strip.Height);
                g.DrawRectangle(line, list.X, list.Y, list.Width - 1, list.Height - 1);
                int cx = list.Left + list.Width / 2;
                int cy = list.Top + list.Height / 2;
                for (int i = -1; i <= 1; i++)
                {
                    g.DrawLine(Pens.Black, cx - 4, cy + i * 3, cx + 4, cy + i * 3);
                }
                List<Rectangle> tabs = TabRects();
                for (int i = 0; i < tabs.Count; i++)
                {
                    Rectangle r = tabs[i];
                    g.FillRectangle(i == _book.Current ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
                    g.DrawLine(line, r.Left, r.Top, r.Left, r.Bottom - 1);
                    g.DrawLine(line, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                    g.DrawLine(line, r.Right, r.Top, r.Right, r.Bottom - 1);
                    TextRenderer.DrawText(g, _book.Sheets[i].Label, Font, r, ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
                        | TextFormatFlags.NoPrefix);
                }
            }
            g.ResetClip();
        }

        private List<Rectangle> TabRects()
        {
            List<Rectangle> rects = new List<Rectangle>();
            int x = _tabsRect.Left + SheetListButtonWidth + 2;
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    foreach (Sheet sheet in _book.Sheets)
                    {
                        string label = sheet.Label.Length == 0 ? " " : sheet.Label;
                        int width = Math.Max(40, (int)Math.Ceiling(g.MeasureString(label, Font).Width) + 12);
                        rects.Add(new Rectangle(x, _tabsRect.Top, width, _tabsRect.Height - 1));
                        x += width;
                    }
                }
            }
            return rects;
        }

        private static Rectangle RangeRect(List<Span> rows, List<Span> cols, int col1, int row1, int col2, int row2)
        {
            int left = int.MaxValue;
            int right = int.MinValue;
            int top = int.MaxValue;
            int bottom = int.MinValue;
            foreach (Span col in cols)
            {
                if (col.Index >= col1 && col.Index <= col2 && col.Index > 0)
                {
                    left = Math.Min(left, col.Start);
                    right = Math.Max(right, col.End);
                }
            }
            foreach (Span row in rows)
            {
                if (row.Index >= row1 && row.Index <= row2 && row.Index > 0)
                {
                    top = Math.Min(top, row.Start);
                    bottom = Math.Max(bottom, row.End);
                }
            }
            if (left >= right || top >= bottom)
            {
                return Rectangle.Empty;
            }
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        private static Rectangle CellRect(List<Span> rows, List<Span> cols, Sheet s, int col, int row)
        {
            MergeRange merge = s.MergeAt(col, row);
            if (merge != null)
            {
                return RangeRect(rows, cols, merge.Col1, merge.Row1, merge.Col2, merge.Row2);
            }
            return RangeRect(rows, cols, col, row, col, row);
        }

        private static string ColumnName(int col)
        {
            string name = "";
            while (col > 0)
            {
                col--;
                name = (char)('A' + col % 26) + name;
                col /= 26;
            }
            return name;
        }

        #endregion

        #region Mouse

        private HitArea HitTest(Point p, out int col, out int row, out int sheet)
        {
            col = -1;
            row = -1;
            sheet = -1;
            Sheet s = _book.CurrentSheet;
            if (s.ShowSheetLabel && _tabsRect.Contains(p))
            {
                if (p.X < _tabsRect.Left + SheetListButtonWidth)
                {
                    return HitArea.SheetList;
                }
                List<Rectangle> tabs = TabRects();
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i].Contains(p))
                    {
                        sheet = i;
                        return HitArea.SheetTab;
                    }
                }
                return HitArea.None;
            }
            if (!_gridRect.Contains(p))
            {
                return HitArea.None;
            }
            foreach (Span span in VisibleRows(s))
            {
                if (p.Y >= span.Start && p.Y < span.End)
                {
                    row = span.Index;
                }
            }
            foreach (Span span in VisibleCols(s))
            {
                if (p.X >= span.Start && p.X < span.End)
                {
                    col = span.Index;
                }
            }
            if (row < 0 || col < 0)
            {
                return HitArea.None;
            }
            if (row == 0 && col == 0)
            {
                return HitArea.Corner;
            }
            if (row == 0)
            {
                return HitArea.TopLabel;
            }
            if (col == 0)
            {
                return HitArea.SideLabel;
            }
            return HitArea.Cell;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            CommitEdit();
            if (CanFocus && !Focused)
            {
                Focus();
            }
            int col;
            int row;
            int sheet;
            HitArea area = HitTest(e.Location, out col, out row, out sheet);
            Sheet s = _book.CurrentSheet;
            if (e.Button == MouseButtons.Left)
            {
                switch (area)
                {
                    case HitArea.Cell:
                        MoveCursor(col, row, (ModifierKeys & Keys.Shift) == Keys.Shift, true);
                        _dragging = true;
                        break;
                    case HitArea.TopLabel:
                        SetSelection(col, 1, col, s.Rows - 1, true);
                        break;
                    case HitArea.SideLabel:
                        SetSelection(1, row, s.Cols - 1, row, true);
                        break;
                    case HitArea.Corner:
                        SetSelection(1, 1, s.Cols - 1, s.Rows - 1, true);
                        break;
                    case HitArea.SheetTab:
                        SelectSheet(sheet, true);
                        break;
                }
                if (area != HitArea.None)
                {
                    _DCell2000Events_MouseLClickEventHandler handler = MouseLClick;
                    if (handler != null)
                    {
                        handler(this, new _DCell2000Events_MouseLClickEvent());
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                int section = 0;
                switch (area)
                {
                    case HitArea.Cell:
                    case HitArea.Corner:
                        if (area == HitArea.Cell && !InSelection(s, col, row))
                        {
                            MoveCursor(col, row, false, true);
                        }
                        section = 1;
                        break;
                    case HitArea.SideLabel:
                        section = 2;
                        break;
                    case HitArea.TopLabel:
                        section = 3;
                        break;
                    case HitArea.SheetTab:
                        SelectSheet(sheet, true);
                        section = 5;
                        break;
                    case HitArea.SheetList:
                        section = 6;
                        break;
                }
                if (section != 0)
                {
                    ShowPopupMenu(section, Math.Max(col, 0), Math.Max(row, 0), e.Location);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int col;
            int row;
            int sheet;
            HitArea area = HitTest(e.Location, out col, out row, out sheet);
            if (_dragging && (e.Button & MouseButtons.Left) != 0 && area == HitArea.Cell
                && (col != _extendCol || row != _extendRow))
            {
                MoveCursor(col, row, true, true);
            }
            UpdateToolTip(area == HitArea.Cell ? GetCellTip(col, row, _book.Current) : "", e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateToolTip("", Point.Empty);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int col;
            int row;
            int sheet;
            if (e.Button == MouseButtons.Left && HitTest(e.Location, out col, out row, out sheet) == HitArea.Cell)
            {
                BeginEdit(null);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            CommitEdit();
            Sheet s = _book.CurrentSheet;
            int first = FirstScrollRow(s);
            int top = s.TopRow - e.Delta / 120 * 3;
            s.TopRow = Math.Max(first, Math.Min(top, Math.Max(first, s.Rows - 1)));
            Changed();
        }

        private static bool InSelection(Sheet s, int col, int row)
        {
            return col >= Math.Min(s.SelCol1, s.SelCol2) && col <= Math.Max(s.SelCol1, s.SelCol2)
                && row >= Math.Min(s.SelRow1, s.SelRow2) && row <= Math.Max(s.SelRow1, s.SelRow2);
        }

        /// <summary>
        /// Shows tip next to the mouse (ShowCellTip on), or hides the shown one for "".
        /// </summary>
        private void UpdateToolTip(string tip, Point location)
        {
            if (!ShowCellTip || !IsHandleCreated)
            {
                tip = "";
            }
            if (tip == (_toolTipText ?? ""))
            {
                return;
            }
            _toolTipText = tip;
            if (tip.Length == 0)
            {
                if (_toolTip != null)
                {
                    _toolTip.Hide(this);
                }
                return;
            }
            if (_toolTip == null)
            {
                _toolTip = new ToolTip();
            }
            _toolTip.Show(tip, this, location.X + 12, location.Y + 18, 5000);
        }

        #endregion

        #region Popup menu

        /// <summary>
        /// Raises MenuStart, collecting the AddPopMenu calls its handlers make, and shows them as
        /// a context menu.
        /// </summary>
        private void ShowPopupMenu(int section, int col, int row, Point location)
        {
            List<MenuItem> items = new List<MenuItem>();
            _popupItems = items;
            try
            {
                _DCell2000Events_MenuStartEventHandler handler = MenuStart;
                if (handler != null)
                {
                    handler(this, new _DCell2000Events_MenuStartEvent(section, col, row));
                }
            }
            finally
            {
                _popupItems = null;
            }
            if (items.Count == 0 || !IsHandleCreated)
            {
                return;
            }
            if (_popupMenu != null)
            {
                _popupMenu.Dispose();
            }
            _popupMenu = new ContextMenu(items.ToArray());
            _popupMenu.Show(this, location);
        }

        /// <summary>
        /// Adds an item to the popup menu being built in a MenuStart handler: "" adds a separator,
        /// flags 8 shows a check mark. Choosing the item raises MenuCommand with the id. Outside
        /// MenuStart it does nothing.
        /// </summary>
        public void AddPopMenu(int id, string text, int flags)
        {
            if (_popupItems == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(text))
            {
                _popupItems.Add(new MenuItem("-"));
                return;
            }
            MenuItem item = new MenuItem(text);
            item.Checked = (flags & 8) != 0;
            item.Click += delegate
            {
                _DCell2000Events_MenuCommandEventHandler handler = MenuCommand;
                if (handler != null)
                {
                    handler(this, new _DCell2000Events_MenuCommandEvent(id));
                }
            };
            _popupItems.Add(item);
        }

        #endregion

        #region Keyboard

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Enter:
                    return true;
                case Keys.Tab:
                    return (keyData & Keys.Control) == 0;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            _DCell2000Events_KeyDownEventHandler handler = KeyDownEvent;
            if (handler != null)
            {
                handler(this, new _DCell2000Events_KeyDownEvent((int)e.KeyCode));
            }
            if (e.Handled)
            {
                return;
            }
            Sheet s = _book.CurrentSheet;
            bool shift = e.Shift;
            int fromCol = shift ? _extendCol : s.CurCol;
            int fromRow = shift ? _extendRow : s.CurRow;
            if (!shift)
            {
                MergeRange merge = s.MergeAt(s.CurCol, s.CurRow);
                if (merge != null && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter))
                {
                    fromRow = merge.Row2;
                }
                if (merge != null && (e.KeyCode == Keys.Right || e.KeyCode == Keys.Tab))
                {
                    fromCol = merge.Col2;
                }
            }
            int page = Math.Max(1, CountFitting(s.RowHeights, s.RowHidden, s.TopRow, _gridRect.Height) - 1);
            switch (e.KeyCode)
            {
                case Keys.Up:
                    MoveCursor(fromCol, Step(s.RowHidden, fromRow, -1), shift, true);
                    break;
                case Keys.Down:
                    MoveCursor(fromCol, Step(s.RowHidden, fromRow, 1), shift, true);
                    break;
                case Keys.Left:
                    MoveCursor(Step(s.ColHidden, fromCol, -1), fromRow, shift, true);
                    break;
                case Keys.Right:
                    MoveCursor(Step(s.ColHidden, fromCol, 1), fromRow, shift, true);
                    break;
                case Keys.PageUp:
                    MoveCursor(fromCol, fromRow - page, shift, true);
                    break;
                case Keys.PageDown:
                    MoveCursor(fromCol, fromRow + page, shift, true);
                    break;
                case Keys.Home:
                    MoveCursor(1, e.Control ? 1 : fromRow, shift, true);
                    break;
                case Keys.Enter:
                    MoveCursor(s.CurCol, Step(s.RowHidden, shift ? s.CurRow : fromRow, shift ? -1 : 1), false, true);
                    break;
                case Keys.Tab:
                    MoveCursor(Step(s.ColHidden, shift ? s.CurCol : fromCol, shift ? -1 : 1), s.CurRow, false, true);
                    break;
                case Keys.F2:
                    BeginEdit(null);
                    break;
                case Keys.Delete:
                    if (CanEdit())
                    {
                        ClearSelectionByUser();
                    }
                    break;
                case Keys.C:
                    if (e.Control)
                    {
                        CopyRange(s.SelCol1, s.SelRow1, s.SelCol2, s.SelRow2);
                    }
                    break;
                case Keys.X:
                    if (e.Control && CanEdit())
                    {
                        CutRange(s.SelCol1, s.SelRow1, s.SelCol2, s.SelRow2);
                    }
                    break;
                case Keys.V:
                    if (e.Control && CanEdit())
                    {
                        Paste(Math.Min(s.SelCol1, s.SelCol2), Math.Min(s.SelRow1, s.SelRow2), 0, 0, 0);
                    }
                    break;
                case Keys.Z:
                    if (e.Control && CanEdit())
                    {
                        Undo();
                    }
                    break;
                case Keys.Y:
                    if (e.Control && CanEdit())
                    {
                        Redo();
                    }
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || (ModifierKeys & (Keys.Control | Keys.Alt)) == Keys.Control)
            {
                return;
            }
            if (BeginEdit(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }

        private static int Step(List<bool> hidden, int from, int direction)
        {
            int i = from + direction;
            while (i > 0 && i < hidden.Count && hidden[i])
            {
                i += direction;
            }
            if (i <= 0 || i >= hidden.Count)
            {
                return from;
            }
            return i;
        }

        private bool CanEdit()
        {
            return !WorkbookReadonly && !_book.CurrentSheet.Protected;
        }

        /// <summary>
        /// The Delete key: clears values and formulas of the selection; FormulaEdit reports each
        /// removed formula with an empty text.
        /// </summary>
        private void ClearSelectionByUser()
        {
            Sheet s = _book.CurrentSheet;
            List<KeyValuePair<int, int>> formulas = new List<KeyValuePair<int, int>>();
            foreach (KeyValuePair<long, CellData> pair in s.Cells)
            {
                int col = Sheet.KeyCol(pair.Key);
                int row = Sheet.KeyRow(pair.Key);
                if (pair.Value.Formula != null && InSelection(s, col, row))
                {
                    formulas.Add(new KeyValuePair<int, int>(col, row));
                }
            }
            Remember();
            ClearRange(s, s.SelCol1, s.SelRow1, s.SelCol2, s.SelRow2, 1 | 2);
            Changed();
            foreach (KeyValuePair<int, int> cell in formulas)
            {
                RaiseFormulaEdit(cell.Key, cell.Value, "");
            }
        }

        private void RaiseFormulaEdit(int col, int row, string formula)
        {
            _DCell2000Events_FormulaEditEventHandler handler = FormulaEdit;
            if (handler != null)
            {
                handler(this, new _DCell2000Events_FormulaEditEvent(col, row, formula));
            }
        }

        #endregion

        #region In-place editing

        /// <summary>
        /// Opens the editor on the current cell, with the typed text, or (null) with the cell's
        /// formula ("=" first) or value. Not on a read-only workbook or protected sheet.
        /// </summary>
        private bool BeginEdit(string typed)
        {
            Sheet s = _book.CurrentSheet;
            if (!CanEdit() || !s.InRange(s.CurCol, s.CurRow) || s.CurCol == 0 || s.CurRow == 0)
            {
                return false;
            }
            EnsureVisible(s, s.CurCol, s.CurRow);
            Changed();
            if (_editor == null)
            {
                _editor = new TextBox();
                _editor.BorderStyle = BorderStyle.FixedSingle;
                _editor.Visible = false;
                _editor.KeyDown += OnEditorKeyDown;
                _editor.LostFocus += OnEditorLostFocus;
                Controls.Add(_editor);
            }
            _editCol = s.CurCol;
            _editRow = s.CurRow;
            _editSheet = _book.Current;
            string formula = GetFormula(_editCol, _editRow, _editSheet);
            _editor.Font = Font;
            _editOriginal = formula.Length > 0 ? "=" + formula : GetCellString2(_editCol, _editRow, _editSheet);
            _editor.Text = typed ?? _editOriginal;
            PlaceEditor();
            _editor.Visible = true;
            _editor.BringToFront();
            if (_editor.CanFocus)
            {
                _editor.Focus();
            }
            _editor.SelectionStart = _editor.Text.Length;
            _editor.SelectionLength = 0;
            return true;
        }

        private void PlaceEditor()
        {
            Sheet s = _book.CurrentSheet;
            Rectangle r = CellRect(VisibleRows(s), VisibleCols(s), s, _editCol, _editRow);
            if (r.IsEmpty)
            {
                r = new Rectangle(_gridRect.Left, _gridRect.Top, 80, Sheet.DefaultRowHeight);
            }
            _editor.Bounds = new Rectangle(r.X, r.Y, Math.Max(r.Width, 40), Math.Max(r.Height, _editor.PreferredHeight));
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                case Keys.Tab:
                case Keys.Up:
                case Keys.Down:
                    Keys key = e.KeyCode;
                    bool shift = e.Shift;
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    CommitEdit();
                    Focus();
                    Sheet s = _book.CurrentSheet;
                    if (key == Keys.Tab)
                    {
                        MoveCursor(Step(s.ColHidden, s.CurCol, shift ? -1 : 1), s.CurRow, false, true);
                    }
                    else
                    {
                        int dir = key == Keys.Up || (key == Keys.Enter && shift) ? -1 : 1;
                        MoveCursor(s.CurCol, Step(s.RowHidden, s.CurRow, dir), false, true);
                    }
                    break;
                case Keys.Escape:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    CancelEdit();
                    Focus();
                    break;
            }
        }

        private void OnEditorLostFocus(object sender, EventArgs e)
        {
            CommitEdit();
        }

        /// <summary>
        /// Stores the editor's text in its cell: "=..." is a formula (evaluated as CalculateSheet
        /// does, reported by FormulaEdit); else a number or a text, and a formula the cell had is
        /// removed (FormulaEdit with "").
        /// </summary>
        private void CommitEdit()
        {
            if (_editor == null || !_editor.Visible || _committing)
            {
                return;
            }
            _committing = true;
            try
            {
                string text = _editor.Text;
                _editor.Visible = false;
                Sheet s = _book.GetSheet(_editSheet);
                if (s == null || !s.InRange(_editCol, _editRow) || text == _editOriginal)
                {
                    return;
                }
                Remember();
                CellData cell = s.GetOrCreate(_editCol, _editRow);
                string reported = null;
                if (text.StartsWith("=", StringComparison.Ordinal) && text.Trim().Length > 1)
                {
                    string formula = text.Substring(1).Trim();
                    cell.Formula = formula;
                    cell.Text = null;
                    cell.Number = null;
                    double number;
                    string value;
                    bool isText;
                    if (EvaluateLiteral(formula, out number, out value, out isText)
                        || EvaluateFunction(formula, out number, out value, out isText))
                    {
                        cell.Text = isText && value.Length > 0 ? value : null;
                        cell.Number = isText ? (double?)null : number;
                    }
                    reported = formula;
                }
                else
                {
                    if (cell.Formula != null)
                    {
                        cell.Formula = null;
                        reported = "";
                    }
                    double number;
                    if (text.Length == 0)
                    {
                        cell.Text = null;
                        cell.Number = null;
                    }
                    else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                        || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    {
                        cell.Text = null;
                        cell.Number = number;
                    }
                    else
                    {
                        cell.Text = text;
                        cell.Number = null;
                    }
                }
                s.Compact(_editCol, _editRow);
                Changed();
                if (reported != null)
                {
                    RaiseFormulaEdit(_editCol, _editRow, reported);
                }
            }
            finally
            {
                _committing = false;
            }
        }

        private void CancelEdit()
        {
            if (_editor != null && _editor.Visible)
            {
                _committing = true;
                _editor.Visible = false;
                _committing = false;
            }
        }

        #endregion
    }
}
