// Small replacement of the ComponentOne FlexGrid for WinForms (a commercial library not
// available here), written from the calls this project makes. This file: rows, columns and
// their collections.
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    /// <summary>What rows and columns have in common.</summary>
    public abstract class RowCol
    {
        internal RowColCollection owner;
        internal int index = -1;
        private bool visible = true;
        private bool allowEditing = true;
        private CellStyle style;

        /// <summary>Position in its collection (-1 once removed).</summary>
        public int Index
        {
            get { return index; }
        }

        /// <summary>False hides the row or column (skipped when painting and navigating).</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    Changed(true);
                }
            }
        }

        /// <summary>False forbids in-place editing of the cells of this row or column.</summary>
        public bool AllowEditing
        {
            get { return allowEditing; }
            set { allowEditing = value; }
        }

        /// <summary>Style used to paint the cells (BackColor and ForeColor are honoured).</summary>
        public CellStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                Changed(false);
            }
        }

        /// <summary>Any object the caller wants to keep with the row or column.</summary>
        public object UserData { get; set; }

        internal C1FlexGridBase Grid
        {
            get { return owner == null ? null : owner.grid; }
        }

        internal void Changed(bool layout)
        {
            C1FlexGridBase g = Grid;
            if (g != null)
            {
                if (layout)
                {
                    g.LayoutChanged();
                }
                else
                {
                    g.Repaint();
                }
            }
        }
    }

    /// <summary>A grid row; its cells are read and written through the indexers.</summary>
    public class Row : RowCol
    {
        internal Dictionary<Column, object> data;
        private int height = -1;

        /// <summary>Height in pixels; a negative value means Rows.DefaultSize.</summary>
        public int Height
        {
            get { return height < 0 && owner != null ? owner.DefaultSize : height; }
            set
            {
                height = value;
                Changed(true);
            }
        }

        internal int DisplayHeight
        {
            get { return Visible ? Math.Max(0, Height) : 0; }
        }

        /// <summary>The cell of this row in the column with that name.</summary>
        public object this[string colName]
        {
            get { return GridOrThrow()[index, colName]; }
            set { GridOrThrow()[index, colName] = value; }
        }

        /// <summary>The cell of this row in the column at that index.</summary>
        public object this[int col]
        {
            get { return GridOrThrow()[index, col]; }
            set { GridOrThrow()[index, col] = value; }
        }

        private C1FlexGridBase GridOrThrow()
        {
            C1FlexGridBase g = Grid;
            if (g == null)
            {
                throw new InvalidOperationException("The row has been removed from the grid.");
            }
            return g;
        }

        internal object GetValue(Column c)
        {
            object v;
            if (data != null && data.TryGetValue(c, out v))
            {
                return v;
            }
            return null;
        }

        internal void SetValue(Column c, object v)
        {
            if (v == null)
            {
                if (data != null)
                {
                    data.Remove(c);
                }
                return;
            }
            if (data == null)
            {
                data = new Dictionary<Column, object>();
            }
            data[c] = v;
        }
    }

    /// <summary>A grid column, found by index or by Name.</summary>
    public class Column : RowCol
    {
        private string name = "";
        private string caption;
        private int width = -1;
        private Type dataType;
        private TextAlignEnum textAlign = TextAlignEnum.GeneralCenter;
        private TextAlignEnum textAlignFixed = TextAlignEnum.GeneralCenter;
        private string comboList = "";
        private string format = "";

        /// <summary>Key used by <c>Cols["Name"]</c> and <c>grid[row, "Name"]</c>; "" by default.</summary>
        public string Name
        {
            get { return name; }
            set { name = value ?? ""; }
        }

        /// <summary>Header text: the cell of this column in row 0.</summary>
        public string Caption
        {
            get
            {
                C1FlexGridBase g = Grid;
                if (g != null && g.Rows.Count > 0)
                {
                    object v = g[0, index];
                    return v == null ? "" : v.ToString();
                }
                return caption ?? "";
            }
            set
            {
                caption = value;
                C1FlexGridBase g = Grid;
                if (g != null && g.Rows.Count > 0)
                {
                    g[0, index] = value;
                }
            }
        }

        internal string PendingCaption
        {
            get { return caption; }
        }

        /// <summary>Width in pixels; a negative value means Cols.DefaultSize.</summary>
        public int Width
        {
            get { return width < 0 && owner != null ? owner.DefaultSize : width; }
            set
            {
                width = value;
                Changed(true);
            }
        }

        internal int DisplayWidth
        {
            get { return Visible ? Math.Max(0, Width) : 0; }
        }

        /// <summary>Type the data cells are converted to when written (null: stored as given).</summary>
        public Type DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                Changed(false);
            }
        }

        /// <summary>Alignment of the data cells.</summary>
        public TextAlignEnum TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                Changed(false);
            }
        }

        /// <summary>Alignment of the fixed cells (headers).</summary>
        public TextAlignEnum TextAlignFixed
        {
            get { return textAlignFixed; }
            set
            {
                textAlignFixed = value;
                Changed(false);
            }
        }

        /// <summary>Stored only; this grid does not sort.</summary>
        public bool AllowSorting { get; set; } = true;

        /// <summary>Stored only; this grid does not merge.</summary>
        public bool AllowMerging { get; set; }

        /// <summary>
        /// Choices for the editor: "a|b|c" gives a drop-down list, a leading "|" makes it editable;
        /// "..." gives a cell button (CellButtonClick), "|..." an editable cell with a button.
        /// </summary>
        public string ComboList
        {
            get { return comboList; }
            set
            {
                comboList = value ?? "";
                Changed(false);
            }
        }

        /// <summary>Format string used to show IFormattable values (e.g. "N2").</summary>
        public string Format
        {
            get { return format; }
            set
            {
                format = value ?? "";
                Changed(false);
            }
        }

        /// <summary>Moves this column to another index.</summary>
        public void Move(int indexNew)
        {
            if (owner == null)
            {
                throw new InvalidOperationException("The column has been removed from the grid.");
            }
            owner.Move(index, indexNew);
        }

        internal bool HasCellButton
        {
            get { return comboList == "..." || comboList == "|..."; }
        }

        internal bool ButtonOnly
        {
            get { return comboList == "..."; }
        }

        internal bool HasDropDown
        {
            get { return comboList.Length > 0 && !HasCellButton; }
        }

        internal bool IsBool
        {
            get { return dataType == typeof(bool) || dataType == typeof(bool?); }
        }

        internal bool IsNumeric
        {
            get { return C1FlexGridBase.IsNumericType(dataType); }
        }
    }

    /// <summary>What the row and column collections have in common.</summary>
    public abstract class RowColCollection : IEnumerable
    {
        internal readonly C1FlexGridBase grid;
        internal readonly List<RowCol> items = new List<RowCol>();
        private int fixedCount = 1;
        private int defaultSize;

        internal RowColCollection(C1FlexGridBase grid, int defaultSize)
        {
            this.grid = grid;
            this.defaultSize = defaultSize;
        }

        /// <summary>Number of rows or columns, fixed ones included. Growing adds empty ones, shrinking drops the last ones.</summary>
        public int Count
        {
            get { return items.Count; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (value > items.Count)
                {
                    InsertItems(items.Count, value - items.Count);
                }
                else if (value < items.Count)
                {
                    RemoveItems(value, items.Count - value);
                }
            }
        }

        /// <summary>Number of fixed (header) rows or columns at the start; default 1.</summary>
        public int Fixed
        {
            get { return Math.Min(fixedCount, items.Count); }
            set
            {
                fixedCount = Math.Max(0, value);
                if (items.Count < fixedCount)
                {
                    InsertItems(items.Count, fixedCount - items.Count);
                }
                grid.StructureChanged();
            }
        }

        /// <summary>Stored only.</summary>
        public int Frozen { get; set; }

        /// <summary>Default height of rows or width of columns, in pixels.</summary>
        public int DefaultSize
        {
            get { return defaultSize; }
            set
            {
                defaultSize = Math.Max(0, value);
                grid.LayoutChanged();
            }
        }

        /// <summary>Removes the row or column at the index.</summary>
        public void Remove(int index)
        {
            CheckIndex(index);
            RemoveItems(index, 1);
        }

        /// <summary>Removes count rows or columns starting at index.</summary>
        public void RemoveRange(int index, int count)
        {
            CheckIndex(index);
            RemoveItems(index, Math.Min(count, items.Count - index));
        }

        /// <summary>Moves a row or column from one index to another.</summary>
        public void Move(int indexOld, int indexNew)
        {
            CheckIndex(indexOld);
            CheckIndex(indexNew);
            if (indexOld == indexNew)
            {
                return;
            }
            RowCol item = items[indexOld];
            items.RemoveAt(indexOld);
            items.Insert(indexNew, item);
            Renumber(Math.Min(indexOld, indexNew));
            grid.ItemMoved();
        }

        /// <inheritdoc />
        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        internal abstract RowCol CreateItem();

        internal void CheckIndex(int index)
        {
            if (index < 0 || index >= items.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, "Index must be between 0 and " + (items.Count - 1) + ".");
            }
        }

        internal void InsertItems(int index, int count)
        {
            if (count <= 0)
            {
                return;
            }
            if (index < 0 || index > items.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, "Index must be between 0 and " + items.Count + ".");
            }
            List<RowCol> added = new List<RowCol>(count);
            for (int i = 0; i < count; i++)
            {
                RowCol item = CreateItem();
                item.owner = this;
                added.Add(item);
            }
            items.InsertRange(index, added);
            Renumber(index);
            grid.ItemsInserted(this, index, count);
        }

        internal void RemoveItems(int index, int count)
        {
            if (count <= 0)
            {
                return;
            }
            List<RowCol> removed = items.GetRange(index, count);
            items.RemoveRange(index, count);
            foreach (RowCol item in removed)
            {
                item.owner = null;
                item.index = -1;
            }
            Renumber(index);
            OnRemoved(removed);
            grid.ItemsRemoved(this, index, count);
        }

        internal virtual void OnRemoved(List<RowCol> removed)
        {
        }

        private void Renumber(int from)
        {
            for (int i = Math.Max(0, from); i < items.Count; i++)
            {
                items[i].index = i;
            }
        }
    }

    /// <summary>The rows of a grid.</summary>
    public class RowCollection : RowColCollection
    {
        internal RowCollection(C1FlexGridBase grid) : base(grid, 18)
        {
        }

        /// <summary>The row at the index.</summary>
        public Row this[int index]
        {
            get
            {
                CheckIndex(index);
                return (Row)items[index];
            }
        }

        /// <summary>Appends an empty row and returns it.</summary>
        public Row Add()
        {
            InsertItems(items.Count, 1);
            return (Row)items[items.Count - 1];
        }

        /// <summary>Inserts an empty row at the index and returns it.</summary>
        public Row Insert(int index)
        {
            InsertItems(index, 1);
            return (Row)items[index];
        }

        internal override RowCol CreateItem()
        {
            return new Row();
        }
    }

    /// <summary>The columns of a grid; <c>Cols["Name"]</c> finds a column by Name (null if none).</summary>
    public class ColumnCollection : RowColCollection
    {
        internal ColumnCollection(C1FlexGridBase grid) : base(grid, 75)
        {
        }

        /// <summary>The column at the index.</summary>
        public Column this[int index]
        {
            get
            {
                CheckIndex(index);
                return (Column)items[index];
            }
        }

        /// <summary>The column with that Name (exact match first, then ignoring case), or null.</summary>
        public Column this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : (Column)items[i];
            }
        }

        /// <summary>Index of the column with that Name, or -1.</summary>
        public int IndexOf(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return -1;
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (string.Equals(((Column)items[i]).Name, name, StringComparison.Ordinal))
                {
                    return i;
                }
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (string.Equals(((Column)items[i]).Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>True when a column has that Name.</summary>
        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        /// <summary>Appends an empty column and returns it.</summary>
        public Column Add()
        {
            InsertItems(items.Count, 1);
            return (Column)items[items.Count - 1];
        }

        /// <summary>Inserts an empty column at the index and returns it.</summary>
        public Column Insert(int index)
        {
            InsertItems(index, 1);
            return (Column)items[index];
        }

        internal override RowCol CreateItem()
        {
            return new Column();
        }

        internal override void OnRemoved(List<RowCol> removed)
        {
            foreach (RowCol rc in grid.Rows.items)
            {
                Row r = (Row)rc;
                if (r.data != null)
                {
                    foreach (RowCol c in removed)
                    {
                        r.data.Remove((Column)c);
                    }
                }
            }
        }
    }
}
