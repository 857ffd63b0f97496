// Replaces the workbook kept inside the Cell ActiveX spreadsheet control (AxCELL50Lib.AxCell,
// CELL50 OCX), which is not available here. This small stand-in, written from this project's
// calls, holds the data behind AxCell: sheets of cells (text or number, formula text, note,
// tip), row heights, column widths, hidden flags, merged ranges, fixed rows/cols and the
// protect flag. Row 0 and column 0 are the label row and column, as the callers expect
// (GetRows/GetCols count them, data starts at 1).
using System;
using System.Collections.Generic;

namespace AxCELL50Lib
{
    internal sealed class CellData
    {
        public string Text;
        public double? Number;
        public string Formula;
        public string Note;
        public string Tip;

        public bool IsEmpty
        {
            get
            {
                return Text == null && Number == null && Formula == null && Note == null && Tip == null;
            }
        }

        public bool HasValue
        {
            get
            {
                return Text != null || Number != null;
            }
        }

        public CellData Clone()
        {
            return (CellData)MemberwiseClone();
        }
    }

    internal sealed class MergeRange
    {
        public int Col1;
        public int Row1;
        public int Col2;
        public int Row2;

        public MergeRange(int col1, int row1, int col2, int row2)
        {
            Col1 = Math.Min(col1, col2);
            Row1 = Math.Min(row1, row2);
            Col2 = Math.Max(col1, col2);
            Row2 = Math.Max(row1, row2);
        }

        public bool Contains(int col, int row)
        {
            return col >= Col1 && col <= Col2 && row >= Row1 && row <= Row2;
        }

        public bool Intersects(int col1, int row1, int col2, int row2)
        {
            return Col1 <= col2 && col1 <= Col2 && Row1 <= row2 && row1 <= Row2;
        }

        public MergeRange Clone()
        {
            return new MergeRange(Col1, Row1, Col2, Row2);
        }
    }

    internal sealed class Sheet
    {
        public const int DefaultRows = 31;
        public const int DefaultCols = 11;
        public const int DefaultRowHeight = 20;
        public const int DefaultColWidth = 72;
        public const int LabelColWidth = 40;

        public string Label;
        public readonly List<int> RowHeights = new List<int>();
        public readonly List<bool> RowHidden = new List<bool>();
        public readonly List<int> ColWidths = new List<int>();
        public readonly List<bool> ColHidden = new List<bool>();
        public Dictionary<long, CellData> Cells = new Dictionary<long, CellData>();
        public List<MergeRange> Merges = new List<MergeRange>();
        public readonly List<int[]> RowCompages = new List<int[]>();
        public readonly List<int[]> ColCompages = new List<int[]>();

        public int FixedRow1;
        public int FixedRow2;
        public int FixedCol1;
        public int FixedCol2;
        public bool Protected;
        public string Password = "";
        public bool ShowSheetLabel = true;
        public bool ShowTopLabel = true;
        public bool ShowSideLabel = true;
        public bool ShowHScroll = true;
        public bool ShowVScroll = true;
        public bool ShowGridLine = true;

        // Cursor, selection and scroll position of the sheet.
        public int CurCol = 1;
        public int CurRow = 1;
        public int SelCol1 = 1;
        public int SelRow1 = 1;
        public int SelCol2 = 1;
        public int SelRow2 = 1;
        public int TopRow = 1;
        public int LeftCol = 1;

        public Sheet(string label, int rows, int cols)
        {
            Label = label ?? "";
            SetRows(rows);
            SetCols(cols);
            CurCol = 1;
            CurRow = 1;
            SelCol1 = 1;
            SelRow1 = 1;
            SelCol2 = 1;
            SelRow2 = 1;
            ClampCursor();
        }

        public int Rows
        {
            get
            {
                return RowHeights.Count;
            }
        }

        public int Cols
        {
            get
            {
                return ColWidths.Count;
            }
        }

        public static long Key(int col, int row)
        {
            return ((long)row << 32) | (uint)col;
        }

        public static int KeyCol(long key)
        {
            return (int)(key & 0xFFFFFFFF);
        }

        public static int KeyRow(long key)
        {
            return (int)(key >> 32);
        }

        public bool InRange(int col, int row)
        {
            return col >= 0 && row >= 0 && col < Cols && row < Rows;
        }

        public CellData Get(int col, int row)
        {
            CellData cell;
            Cells.TryGetValue(Key(col, row), out cell);
            return cell;
        }

        public CellData GetOrCreate(int col, int row)
        {
            long key = Key(col, row);
            CellData cell;
            if (!Cells.TryGetValue(key, out cell))
            {
                cell = new CellData();
                Cells[key] = cell;
            }
            return cell;
        }

        public void Put(int col, int row, CellData cell)
        {
            if (cell == null || cell.IsEmpty)
            {
                Cells.Remove(Key(col, row));
            }
            else
            {
                Cells[Key(col, row)] = cell;
            }
        }

        public void Compact(int col, int row)
        {
            CellData cell = Get(col, row);
            if (cell != null && cell.IsEmpty)
            {
                Cells.Remove(Key(col, row));
            }
        }

        public MergeRange MergeAt(int col, int row)
        {
            foreach (MergeRange merge in Merges)
            {
                if (merge.Contains(col, row))
                {
                    return merge;
                }
            }
            return null;
        }

        public void SetRows(int rows)
        {
            rows = Math.Max(1, rows);
            while (RowHeights.Count < rows)
            {
                RowHeights.Add(DefaultRowHeight);
                RowHidden.Add(false);
            }
            if (RowHeights.Count > rows)
            {
                RowHeights.RemoveRange(rows, RowHeights.Count - rows);
                RowHidden.RemoveRange(rows, RowHidden.Count - rows);
            }
            DropOutside();
        }

        public void SetCols(int cols)
        {
            cols = Math.Max(1, cols);
            while (ColWidths.Count < cols)
            {
                ColWidths.Add(ColWidths.Count == 0 ? LabelColWidth : DefaultColWidth);
                ColHidden.Add(false);
            }
            if (ColWidths.Count > cols)
            {
                ColWidths.RemoveRange(cols, ColWidths.Count - cols);
                ColHidden.RemoveRange(cols, ColHidden.Count - cols);
            }
            DropOutside();
        }

        /// <summary>
        /// Inserts count rows before row at (count &lt; 0 deletes -count rows from at), moving the
        /// cells, sizes and merges below.
        /// </summary>
        public void ShiftRows(int at, int count)
        {
            if (count == 0 || at < 0 || at > Rows)
            {
                return;
            }
            if (count > 0)
            {
                RowHeights.InsertRange(at, Repeat(DefaultRowHeight, count));
                RowHidden.InsertRange(at, Repeat(false, count));
            }
            else
            {
                int n = Math.Min(-count, Rows - at);
                if (n <= 0)
                {
                    return;
                }
                count = -n;
                RowHeights.RemoveRange(at, n);
                RowHidden.RemoveRange(at, n);
                if (RowHeights.Count == 0)
                {
                    RowHeights.Add(DefaultRowHeight);
                    RowHidden.Add(false);
                }
            }
            Dictionary<long, CellData> moved = new Dictionary<long, CellData>();
            foreach (KeyValuePair<long, CellData> pair in Cells)
            {
                int row = ShiftIndex(KeyRow(pair.Key), at, count);
                if (row >= 0)
                {
                    moved[Key(KeyCol(pair.Key), row)] = pair.Value;
                }
            }
            Cells = moved;
            List<MergeRange> merges = new List<MergeRange>();
            foreach (MergeRange merge in Merges)
            {
                int r1;
                int r2;
                if (ShiftSpan(merge.Row1, merge.Row2, at, count, out r1, out r2))
                {
                    merges.Add(new MergeRange(merge.Col1, r1, merge.Col2, r2));
                }
            }
            Merges = merges;
            DropOutside();
        }

        /// <summary>
        /// Inserts count columns before column at (count &lt; 0 deletes -count columns from at).
        /// </summary>
        public void ShiftCols(int at, int count)
        {
            if (count == 0 || at < 0 || at > Cols)
            {
                return;
            }
            if (count > 0)
            {
                ColWidths.InsertRange(at, Repeat(DefaultColWidth, count));
                ColHidden.InsertRange(at, Repeat(false, count));
            }
            else
            {
                int n = Math.Min(-count, Cols - at);
                if (n <= 0)
                {
                    return;
                }
                count = -n;
                ColWidths.RemoveRange(at, n);
                ColHidden.RemoveRange(at, n);
                if (ColWidths.Count == 0)
                {
                    ColWidths.Add(LabelColWidth);
                    ColHidden.Add(false);
                }
            }
            Dictionary<long, CellData> moved = new Dictionary<long, CellData>();
            foreach (KeyValuePair<long, CellData> pair in Cells)
            {
                int col = ShiftIndex(KeyCol(pair.Key), at, count);
                if (col >= 0)
                {
                    moved[Key(col, KeyRow(pair.Key))] = pair.Value;
                }
            }
            Cells = moved;
            List<MergeRange> merges = new List<MergeRange>();
            foreach (MergeRange merge in Merges)
            {
                int c1;
                int c2;
                if (ShiftSpan(merge.Col1, merge.Col2, at, count, out c1, out c2))
                {
                    merges.Add(new MergeRange(c1, merge.Row1, c2, merge.Row2));
                }
            }
            Merges = merges;
            DropOutside();
        }

        /// <summary>
        /// Keeps the cursor, selection and scroll position inside the sheet (data cells start at
        /// 1 when the sheet has any).
        /// </summary>
        public void ClampCursor()
        {
            int minCol = Cols > 1 ? 1 : 0;
            int minRow = Rows > 1 ? 1 : 0;
            int maxCol = Math.Max(minCol, Cols - 1);
            int maxRow = Math.Max(minRow, Rows - 1);
            CurCol = Clamp(CurCol, minCol, maxCol);
            CurRow = Clamp(CurRow, minRow, maxRow);
            SelCol1 = Clamp(SelCol1, minCol, maxCol);
            SelCol2 = Clamp(SelCol2, minCol, maxCol);
            SelRow1 = Clamp(SelRow1, minRow, maxRow);
            SelRow2 = Clamp(SelRow2, minRow, maxRow);
            TopRow = Clamp(TopRow, 1, Math.Max(1, maxRow));
            LeftCol = Clamp(LeftCol, 1, Math.Max(1, maxCol));
        }

        public Sheet Clone()
        {
            Sheet copy = new Sheet(Label, 1, 1);
            copy.CopyContentFrom(this);
            copy.CurCol = CurCol;
            copy.CurRow = CurRow;
            copy.SelCol1 = SelCol1;
            copy.SelRow1 = SelRow1;
            copy.SelCol2 = SelCol2;
            copy.SelRow2 = SelRow2;
            copy.TopRow = TopRow;
            copy.LeftCol = LeftCol;
            return copy;
        }

        /// <summary>
        /// Makes this sheet's content a copy of source's, keeping this sheet's label.
        /// </summary>
        public void CopyContentFrom(Sheet source)
        {
            FixedRow1 = source.FixedRow1;
            FixedRow2 = source.FixedRow2;
            FixedCol1 = source.FixedCol1;
            FixedCol2 = source.FixedCol2;
            Protected = source.Protected;
            Password = source.Password;
            ShowSheetLabel = source.ShowSheetLabel;
            ShowTopLabel = source.ShowTopLabel;
            ShowSideLabel = source.ShowSideLabel;
            ShowHScroll = source.ShowHScroll;
            ShowVScroll = source.ShowVScroll;
            ShowGridLine = source.ShowGridLine;
            RowHeights.Clear();
            RowHeights.AddRange(source.RowHeights);
            RowHidden.Clear();
            RowHidden.AddRange(source.RowHidden);
            ColWidths.Clear();
            ColWidths.AddRange(source.ColWidths);
            ColHidden.Clear();
            ColHidden.AddRange(source.ColHidden);
            RowCompages.Clear();
            RowCompages.AddRange(source.RowCompages);
            ColCompages.Clear();
            ColCompages.AddRange(source.ColCompages);
            Dictionary<long, CellData> cells = new Dictionary<long, CellData>();
            foreach (KeyValuePair<long, CellData> pair in source.Cells)
            {
                cells[pair.Key] = pair.Value.Clone();
            }
            Cells = cells;
            List<MergeRange> merges = new List<MergeRange>();
            foreach (MergeRange merge in source.Merges)
            {
                merges.Add(merge.Clone());
            }
            Merges = merges;
            ClampCursor();
        }

        private void DropOutside()
        {
            if (Cells.Count > 0)
            {
                List<long> outside = new List<long>();
                foreach (long key in Cells.Keys)
                {
                    if (!InRange(KeyCol(key), KeyRow(key)))
                    {
                        outside.Add(key);
                    }
                }
                foreach (long key in outside)
                {
                    Cells.Remove(key);
                }
            }
            Merges.RemoveAll(m => m.Col2 >= Cols || m.Row2 >= Rows || (m.Col1 == m.Col2 && m.Row1 == m.Row2));
            ClampCursor();
        }

        private static int ShiftIndex(int index, int at, int count)
        {
            if (index < at)
            {
                return index;
            }
            if (count > 0)
            {
                return index + count;
            }
            return index < at - count ? -1 : index + count;
        }

        private static bool ShiftSpan(int first, int last, int at, int count, out int newFirst, out int newLast)
        {
            if (count > 0)
            {
                newFirst = first >= at ? first + count : first;
                newLast = last >= at ? last + count : last;
                return true;
            }
            int end = at - count;
            newFirst = first < at ? first : (first < end ? at : first + count);
            newLast = last < at ? last : (last < end ? at - 1 : last + count);
            return newLast >= newFirst;
        }

        private static IEnumerable<T> Repeat<T>(T value, int count)
        {
            for (int i = 0; i < count; i++)
            {
                yield return value;
            }
        }

        private static int Clamp(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }

    internal sealed class Workbook
    {
        public readonly List<Sheet> Sheets = new List<Sheet>();
        public int Current;

        public static Workbook CreateDefault()
        {
            Workbook book = new Workbook();
            book.Sheets.Add(new Sheet(book.NewLabel(), Sheet.DefaultRows, Sheet.DefaultCols));
            return book;
        }

        public Sheet CurrentSheet
        {
            get
            {
                return Sheets[Current];
            }
        }

        public Sheet GetSheet(int index)
        {
            return index >= 0 && index < Sheets.Count ? Sheets[index] : null;
        }

        /// <summary>
        /// A label "SheetN" that no sheet has yet.
        /// </summary>
        public string NewLabel()
        {
            for (int n = Sheets.Count + 1; ; n++)
            {
                string label = "Sheet" + n;
                if (!Sheets.Exists(s => s.Label == label))
                {
                    return label;
                }
            }
        }

        public Workbook Clone()
        {
            Workbook copy = new Workbook();
            foreach (Sheet sheet in Sheets)
            {
                copy.Sheets.Add(sheet.Clone());
            }
            copy.Current = Current;
            return copy;
        }
    }
}
