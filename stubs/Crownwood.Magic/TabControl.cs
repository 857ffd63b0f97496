// Replaces the tab control of the Magic Library (Crownwood.Magic.Controls.TabControl), a
// third-party WinForms library that is not available here. This is a small stand-in written
// from this project's calls only (Chhs_Dispose.cs, Gy_MaterialEdit.cs): a TabPages collection,
// SelectedTab, SelectedIndex, the SelectionChanged event, a painted tab strip and
// click-to-select.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    /// <summary>
    /// A page of a <see cref="TabControl"/>; its Title is shown on the tab strip.
    /// </summary>
    public class TabPage : Panel
    {
        private string _title = "";

        /// <summary>
        /// The text on the tab: the Title, or the control Text when no Title is set.
        /// </summary>
        internal string Caption
        {
            get
            {
                return _title.Length > 0 ? _title : Text ?? "";
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value ?? "";
                TabControl owner = Parent as TabControl;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }
    }

    /// <summary>
    /// The pages of a <see cref="TabControl"/>. Adding a page puts it in the control; the first
    /// page added becomes the selected one.
    /// </summary>
    public class TabPageCollection : Collection<TabPage>
    {
        private readonly TabControl _owner;

        internal TabPageCollection(TabControl owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, TabPage item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
            _owner.PageAdded(index, item);
        }

        protected override void RemoveItem(int index)
        {
            TabPage page = this[index];
            base.RemoveItem(index);
            _owner.PageRemoved(index, page);
        }

        protected override void SetItem(int index, TabPage item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveItem(Count - 1);
            }
        }
    }

    /// <summary>
    /// A tab control: a strip of page titles on top, the selected page below it.
    /// </summary>
    public class TabControl : Control
    {
        private const int TabPaddingX = 10;
        private const int MinTabWidth = 40;

        private readonly TabPageCollection _pages;
        private int _selectedIndex = -1;

        public TabControl()
        {
            _pages = new TabPageCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public event EventHandler SelectionChanged;

        public TabPageCollection TabPages
        {
            get
            {
                return _pages;
            }
        }

        /// <summary>
        /// The index of the shown page, -1 when there is none. Setting it shows that page and
        /// hides the others; a value out of range is ignored.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (value < 0 || value >= _pages.Count)
                {
                    return;
                }
                Select(value);
            }
        }

        /// <summary>
        /// The shown page, null when there is none. Setting it to a page of this control shows it.
        /// </summary>
        public TabPage SelectedTab
        {
            get
            {
                return _selectedIndex >= 0 ? _pages[_selectedIndex] : null;
            }
            set
            {
                int index = value == null ? -1 : _pages.IndexOf(value);
                if (index >= 0)
                {
                    Select(index);
                }
            }
        }

        private int StripHeight
        {
            get
            {
                return Font.Height + 8;
            }
        }

        internal void PageAdded(int index, TabPage page)
        {
            page.Visible = false;
            Controls.Add(page);
            if (_selectedIndex >= index && _selectedIndex >= 0)
            {
                _selectedIndex++;
            }
            PerformLayout();
            if (_selectedIndex < 0)
            {
                Select(index);
            }
            Invalidate();
        }

        internal void PageRemoved(int index, TabPage page)
        {
            Controls.Remove(page);
            if (index < _selectedIndex)
            {
                _selectedIndex--;
            }
            else if (index == _selectedIndex)
            {
                _selectedIndex = -1;
                if (_pages.Count > 0)
                {
                    Select(Math.Min(index, _pages.Count - 1));
                }
                else
                {
                    OnSelectionChanged(EventArgs.Empty);
                }
            }
            Invalidate();
        }

        private void Select(int index)
        {
            if (index == _selectedIndex)
            {
                return;
            }
            _selectedIndex = index;
            for (int i = 0; i < _pages.Count; i++)
            {
                _pages[i].Visible = i == index;
            }
            TabPage page = _pages[index];
            page.Bounds = PageBounds();
            page.BringToFront();
            Invalidate();
            OnSelectionChanged(EventArgs.Empty);
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            EventHandler handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private Rectangle PageBounds()
        {
            int strip = StripHeight;
            return new Rectangle(1, strip + 1, Math.Max(0, Width - 2), Math.Max(0, Height - strip - 2));
        }

        private Rectangle[] TabBounds()
        {
            Rectangle[] bounds = new Rectangle[_pages.Count];
            int x = 2;
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    for (int i = 0; i < _pages.Count; i++)
                    {
                        string title = _pages[i].Caption;
                        int width = (int)Math.Ceiling(g.MeasureString(title.Length == 0 ? " " : title, Font).Width)
                            + 2 * TabPaddingX;
                        width = Math.Max(width, MinTabWidth);
                        bounds[i] = new Rectangle(x, 2, width, StripHeight - 2);
                        x += width;
                    }
                }
            }
            return bounds;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Rectangle bounds = PageBounds();
            foreach (TabPage page in _pages)
            {
                page.Bounds = bounds;
            }
            base.OnLayout(levent);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// Paints only one plain row of tabs along the top, in one fixed style. The Magic Library
        /// control also offers other appearances, close and scroll-arrow buttons, and tabs at the
        /// bottom, none of which this stub has.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int strip = StripHeight;
            using (Brush back = new SolidBrush(BackColor))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            Rectangle[] tabs = TabBounds();
            using (Pen border = new Pen(SystemColors.ControlDark))
            {
                g.DrawRectangle(border, 0, strip, Width - 1, Height - strip - 1);
                for (int i = 0; i < tabs.Length; i++)
                {
                    Rectangle r = tabs[i];
                    bool selected = i == _selectedIndex;
                    if (selected)
                    {
                        r = new Rectangle(r.X, r.Y - 2, r.Width, r.Height + 3);
                        g.FillRectangle(SystemBrushes.Window, r);
                    }
                    else
                    {
                        g.FillRectangle(SystemBrushes.ControlLight, r);
                    }
                    g.DrawLine(border, r.Left, r.Bottom - 1, r.Left, r.Top);
                    g.DrawLine(border, r.Left, r.Top, r.Right, r.Top);
                    g.DrawLine(border, r.Right, r.Top, r.Right, r.Bottom - 1);
                    TextRenderer.DrawText(g, _pages[i].Caption, Font, r, ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                        | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || e.Y >= StripHeight)
            {
                return;
            }
            Rectangle[] tabs = TabBounds();
            for (int i = 0; i < tabs.Length; i++)
            {
                if (tabs[i].Contains(e.Location))
                {
                    Select(i);
                    return;
                }
            }
        }
    }
}
