// Replaces DevExpress.XtraBars (BarManager, Bar, BarButtonItem, BarDockControl ...) from the
// commercial DevExpress library, which is not available here. This is a small stand-in
// written from this project's calls (the designer code of FrmCallBoard.cs in folder 009):
// once the manager has a Form and EndInit has run, each bar is shown as a ToolStrip docked on
// that form (a Control, as FrmCallBoard hands its UserControl), and its buttons raise the items' ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// A command of the bar manager. Clicking its button on a bar raises ItemClick.
    /// </summary>
    public class BarItem : Component
    {
        private string _caption = "";

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value ?? "";
                EventHandler handler = CaptionChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        internal event EventHandler CaptionChanged;

        /// <summary>
        /// Raises ItemClick as a click on the item's button does.
        /// </summary>
        public void PerformClick()
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
            {
                handler(this, new ItemClickEventArgs(this));
            }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>
    /// The link of an item on a bar.
    /// </summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        internal BarItem Item { get; private set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }

        public bool RotateWhenVertical { get; set; }

        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        private readonly LinkPersistInfoCollection _links = new LinkPersistInfoCollection();
        private readonly BarOptions _options = new BarOptions();

        public Bar()
        {
            BarName = "";
            Text = "";
            DockStyle = BarDockStyle.Top;
        }

        public string BarName { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public LinkPersistInfoCollection LinksPersistInfo
        {
            get
            {
                return _links;
            }
        }

        public BarOptions OptionsBar
        {
            get
            {
                return _options;
            }
        }

        public string Text { get; set; }
    }

    /// <summary>
    /// A docking area of the form in the designer code. The bars are shown by the manager's own
    /// strips, so this control stays empty.
    /// </summary>
    public class BarDockControl : Control
    {
    }

    public class BarCollection : Collection<Bar>
    {
        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
            {
                Add(bar);
            }
        }
    }

    public class BarItemCollection : Collection<BarItem>
    {
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                Add(item);
            }
        }
    }

    public class LinkPersistInfoCollection : Collection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links)
            {
                Add(link);
            }
        }
    }

    public class BarDockControlCollection : Collection<BarDockControl>
    {
    }

    /// <summary>
    /// Holds the bars and items of a form. When Form is set and EndInit has run, every bar is
    /// shown as a ToolStrip docked on the form on the bar's side, one button per linked item.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly BarCollection _bars = new BarCollection();
        private readonly BarDockControlCollection _dockControls = new BarDockControlCollection();
        private readonly BarItemCollection _items = new BarItemCollection();
        private readonly List<ToolStrip> _strips = new List<ToolStrip>();
        private Control _form;
        private bool _initializing;

        public bool AllowCustomization { get; set; }

        public bool AllowMoveBarOnToolbar { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public bool AllowShowToolbarsPopup { get; set; }

        public bool ShowFullMenusAfterDelay { get; set; }

        public bool ShowScreenTipsInToolbars { get; set; }

        public bool ShowShortcutInScreenTips { get; set; }

        public bool UseAltKeyForMenu { get; set; }

        public bool UseF10KeyForMenu { get; set; }

        public int MaxItemId { get; set; }

        public BarCollection Bars
        {
            get
            {
                return _bars;
            }
        }

        public BarDockControlCollection DockControls
        {
            get
            {
                return _dockControls;
            }
        }

        public BarItemCollection Items
        {
            get
            {
                return _items;
            }
        }

        public Control Form
        {
            get
            {
                return _form;
            }
            set
            {
                if (_form == value)
                {
                    return;
                }
                RemoveStrips();
                _form = value;
                if (!_initializing)
                {
                    ShowBars();
                }
            }
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            ShowBars();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveStrips();
            }
            base.Dispose(disposing);
        }

        private void ShowBars()
        {
            RemoveStrips();
            if (_form == null)
            {
                return;
            }
            foreach (Bar bar in _bars)
            {
                ToolStrip strip = CreateStrip(bar);
                if (strip == null)
                {
                    continue;
                }
                _strips.Add(strip);
                // Added last, the strip is docked before the controls added earlier (a panel
                // filling the form keeps the rest of the client area).
                _form.Controls.Add(strip);
            }
        }

        private static ToolStrip CreateStrip(Bar bar)
        {
            DockStyle dock;
            switch (bar.DockStyle)
            {
                case BarDockStyle.Top:
                    dock = DockStyle.Top;
                    break;
                case BarDockStyle.Bottom:
                    dock = DockStyle.Bottom;
                    break;
                case BarDockStyle.Left:
                    dock = DockStyle.Left;
                    break;
                case BarDockStyle.Right:
                    dock = DockStyle.Right;
                    break;
                default:
                    return null;
            }
            ToolStrip strip = new ToolStrip();
            strip.Name = bar.BarName;
            strip.Text = bar.Text;
            strip.Dock = dock;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            if (dock == DockStyle.Left || dock == DockStyle.Right)
            {
                strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            }
            foreach (LinkPersistInfo link in bar.LinksPersistInfo)
            {
                BarItem item = link.Item;
                if (item == null)
                {
                    continue;
                }
                ToolStripButton button = new ToolStripButton(item.Caption);
                button.Name = item.Name;
                button.DisplayStyle = ToolStripItemDisplayStyle.Text;
                button.Click += delegate
                {
                    item.PerformClick();
                };
                item.CaptionChanged += delegate
                {
                    if (!button.IsDisposed)
                    {
                        button.Text = item.Caption;
                    }
                };
                strip.Items.Add(button);
            }
            return strip;
        }

        private void RemoveStrips()
        {
            foreach (ToolStrip strip in _strips)
            {
                if (strip.Parent != null)
                {
                    strip.Parent.Controls.Remove(strip);
                }
                strip.Dispose();
            }
            _strips.Clear();
        }
    }
}
