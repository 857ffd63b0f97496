// Small replacement of the ComponentOne FlexGrid for WinForms (a commercial library not
// available here), written from the calls this project makes. This file: cell styles, cell
// ranges, the tree settings, and the event arguments and delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace C1.Win.C1FlexGrid
{
    /// <summary>A named set of colours used to paint cells.</summary>
    public class CellStyle
    {
        internal CellStyleCollection owner;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private Font font;

        internal CellStyle(string name)
        {
            Name = name;
        }

        /// <summary>Name of the style in its collection.</summary>
        public string Name { get; private set; }

        /// <summary>Background colour (Color.Empty: inherit).</summary>
        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                Changed();
            }
        }

        /// <summary>Text colour (Color.Empty: inherit).</summary>
        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                Changed();
            }
        }

        /// <summary>Font (null: the grid's font).</summary>
        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                Changed();
            }
        }

        private void Changed()
        {
            if (owner != null && owner.grid != null)
            {
                owner.grid.Repaint();
            }
        }
    }

    /// <summary>
    /// The styles of a grid, by name. The designer string is a tab-separated list of
    /// <c>Name{Attr:Value;...}</c>; BackColor and ForeColor are read, the rest is ignored.
    /// </summary>
    public class CellStyleCollection : IEnumerable
    {
        internal C1FlexGridBase grid;
        private readonly List<CellStyle> styles = new List<CellStyle>();

        /// <summary>A collection with the built-in styles.</summary>
        public CellStyleCollection()
        {
            Add("Normal");
            Add("Alternate");
            CellStyle f = Add("Fixed");
            f.BackColor = SystemColors.Control;
            f.ForeColor = SystemColors.ControlText;
            CellStyle h = Add("Highlight");
            h.BackColor = SystemColors.Highlight;
            h.ForeColor = SystemColors.HighlightText;
            Add("Focus");
            Add("Editor");
            Add("Search");
            Add("Frozen");
            Add("NewRow");
            Add("EmptyArea").BackColor = SystemColors.AppWorkspace;
        }

        /// <summary>A collection with the built-in styles, changed by a designer style string.</summary>
        public CellStyleCollection(string styleInfo) : this()
        {
            Parse(styleInfo);
        }

        /// <summary>Number of styles.</summary>
        public int Count
        {
            get { return styles.Count; }
        }

        /// <summary>The style with that name, or null.</summary>
        public CellStyle this[string name]
        {
            get
            {
                foreach (CellStyle s in styles)
                {
                    if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return s;
                    }
                }
                return null;
            }
        }

        /// <summary>The style at the index.</summary>
        public CellStyle this[int index]
        {
            get { return styles[index]; }
        }

        /// <summary>Style for data cells.</summary>
        public CellStyle Normal
        {
            get { return Add("Normal"); }
        }

        /// <summary>Style for every other data row (used when its BackColor is set).</summary>
        public CellStyle Alternate
        {
            get { return Add("Alternate"); }
        }

        /// <summary>Style for fixed (header) cells.</summary>
        public CellStyle Fixed
        {
            get { return Add("Fixed"); }
        }

        /// <summary>Style for selected cells.</summary>
        public CellStyle Highlight
        {
            get { return Add("Highlight"); }
        }

        /// <summary>Style for the current cell (used when its BackColor is set).</summary>
        public CellStyle Focus
        {
            get { return Add("Focus"); }
        }

        /// <summary>Style for the in-place editor.</summary>
        public CellStyle Editor
        {
            get { return Add("Editor"); }
        }

        /// <summary>Style for the area past the last row and column.</summary>
        public CellStyle EmptyArea
        {
            get { return Add("EmptyArea"); }
        }

        /// <summary>Returns the style with that name, creating it when missing.</summary>
        public CellStyle Add(string name)
        {
            CellStyle s = this[name];
            if (s == null)
            {
                s = new CellStyle(name);
                s.owner = this;
                styles.Add(s);
            }
            return s;
        }

        /// <summary>True when a style has that name.</summary>
        public bool Contains(string name)
        {
            return this[name] != null;
        }

        /// <summary>Removes the style with that name.</summary>
        public void Remove(string name)
        {
            CellStyle s = this[name];
            if (s != null)
            {
                styles.Remove(s);
                s.owner = null;
            }
        }

        /// <inheritdoc />
        public IEnumerator GetEnumerator()
        {
            return styles.GetEnumerator();
        }

        /// <summary>Reads a designer style string into this collection.</summary>
        internal void Parse(string info)
        {
            if (string.IsNullOrEmpty(info))
            {
                return;
            }
            foreach (string entry in info.Split('\t'))
            {
                int open = entry.IndexOf('{');
                int close = entry.LastIndexOf('}');
                if (open <= 0 || close < open)
                {
                    continue;
                }
                CellStyle s = Add(entry.Substring(0, open).Trim());
                foreach (string attr in entry.Substring(open + 1, close - open - 1).Split(';'))
                {
                    int colon = attr.IndexOf(':');
                    if (colon <= 0)
                    {
                        continue;
                    }
                    string key = attr.Substring(0, colon).Trim();
                    string val = attr.Substring(colon + 1).Trim();
                    Color c;
                    if (key == "BackColor" && TryParseColor(val, out c))
                    {
                        s.BackColor = c;
                    }
                    else if (key == "ForeColor" && TryParseColor(val, out c))
                    {
                        s.ForeColor = c;
                    }
                }
            }
        }

        /// <summary>Writes the colours back as a style string.</summary>
        internal string Build()
        {
            StringBuilder sb = new StringBuilder();
            foreach (CellStyle s in styles)
            {
                sb.Append(s.Name).Append('{');
                if (!s.BackColor.IsEmpty)
                {
                    sb.Append("BackColor:").Append(ColorText(s.BackColor)).Append(';');
                }
                if (!s.ForeColor.IsEmpty)
                {
                    sb.Append("ForeColor:").Append(ColorText(s.ForeColor)).Append(';');
                }
                sb.Append("}\t");
            }
            return sb.ToString();
        }

        private static string ColorText(Color c)
        {
            if (c.IsNamedColor)
            {
                return c.Name;
            }
            return c.R + ", " + c.G + ", " + c.B;
        }

        internal static bool TryParseColor(string text, out Color color)
        {
            color = Color.Empty;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            if (text.IndexOf(',') >= 0)
            {
                string[] parts = text.Split(',');
                int[] n = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n[i]) || n[i] < 0 || n[i] > 255)
                    {
                        return false;
                    }
                }
                if (n.Length == 3)
                {
                    color = Color.FromArgb(n[0], n[1], n[2]);
                    return true;
                }
                if (n.Length == 4)
                {
                    color = Color.FromArgb(n[0], n[1], n[2], n[3]);
                    return true;
                }
                return false;
            }
            Color named = Color.FromName(text);
            if (named.IsKnownColor)
            {
                color = named;
                return true;
            }
            try
            {
                color = ColorTranslator.FromHtml(text);
                return !color.IsEmpty;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>A block of cells from (r1, c1) to (r2, c2), in any order.</summary>
    public struct CellRange
    {
        /// <summary>Row of the first corner.</summary>
        public int r1;

        /// <summary>Column of the first corner.</summary>
        public int c1;

        /// <summary>Row of the second corner.</summary>
        public int r2;

        /// <summary>Column of the second corner.</summary>
        public int c2;

        /// <summary>Makes a range from two corners.</summary>
        public CellRange(int r1, int c1, int r2, int c2)
        {
            this.r1 = r1;
            this.c1 = c1;
            this.r2 = r2;
            this.c2 = c2;
        }

        /// <summary>Smallest row of the range.</summary>
        public int TopRow
        {
            get { return Math.Min(r1, r2); }
        }

        /// <summary>Largest row of the range.</summary>
        public int BottomRow
        {
            get { return Math.Max(r1, r2); }
        }

        /// <summary>Smallest column of the range.</summary>
        public int LeftCol
        {
            get { return Math.Min(c1, c2); }
        }

        /// <summary>Largest column of the range.</summary>
        public int RightCol
        {
            get { return Math.Max(c1, c2); }
        }

        /// <summary>True when the range holds one cell.</summary>
        public bool IsSingleCell
        {
            get { return r1 == r2 && c1 == c2; }
        }

        /// <summary>True when the cell lies in the range.</summary>
        public bool Contains(int row, int col)
        {
            return row >= TopRow && row <= BottomRow && col >= LeftCol && col <= RightCol;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return "(" + r1 + "," + c1 + ")-(" + r2 + "," + c2 + ")";
        }
    }

    /// <summary>Outline tree settings; stored only, the grid draws no tree.</summary>
    public class GridTree
    {
        /// <summary>Look of the tree.</summary>
        public TreeStyleFlags Style { get; set; } = TreeStyleFlags.None;

        /// <summary>Column that shows the tree (-1: none).</summary>
        public int Column { get; set; } = -1;
    }

    /// <summary>Arguments naming a cell; Cancel stops what the event announces.</summary>
    public class RowColEventArgs : EventArgs
    {
        /// <summary>Makes the arguments for a cell.</summary>
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        /// <summary>Row of the cell.</summary>
        public int Row { get; private set; }

        /// <summary>Column of the cell.</summary>
        public int Col { get; private set; }

        /// <summary>Set to true to stop the action (editing, committing).</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>Handler of events about one cell.</summary>
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    /// <summary>Arguments of ValidateEdit; the editor text is in <c>grid.Editor.Text</c>.</summary>
    public class ValidateEditEventArgs : RowColEventArgs
    {
        /// <summary>Makes the arguments for a cell.</summary>
        public ValidateEditEventArgs(int row, int col) : base(row, col)
        {
        }
    }

    /// <summary>Handler of ValidateEdit.</summary>
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);

    /// <summary>Arguments of cursor changes: the old and the new current cell.</summary>
    public class RangeEventArgs : EventArgs
    {
        /// <summary>Makes the arguments.</summary>
        public RangeEventArgs(CellRange oldRange, CellRange newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        /// <summary>The current cell before the change.</summary>
        public CellRange OldRange { get; private set; }

        /// <summary>The current cell after the change.</summary>
        public CellRange NewRange { get; private set; }

        /// <summary>Set to true in BeforeRowColChange to keep the cursor where it is.</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>Handler of cursor-change events.</summary>
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
}
