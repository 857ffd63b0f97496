// Replaces the event delegates and event-argument classes of the Cell ActiveX spreadsheet
// control (AxCELL50Lib, the CELL50 OCX wrapper), which is not available here. This is a small
// stand-in written from this project's calls: one delegate and one argument class per event
// the code hooks, each class with exactly the public fields the handlers read.
namespace AxCELL50Lib
{
    public delegate void _DCell2000Events_KeyDownEventHandler(object sender, _DCell2000Events_KeyDownEvent e);

    public class _DCell2000Events_KeyDownEvent
    {
        public int keyCode;

        public _DCell2000Events_KeyDownEvent(int keyCode)
        {
            this.keyCode = keyCode;
        }
    }

    public delegate void _DCell2000Events_FormulaEditEventHandler(object sender, _DCell2000Events_FormulaEditEvent e);

    public class _DCell2000Events_FormulaEditEvent
    {
        public int col;
        public int row;
        public string formula;

        public _DCell2000Events_FormulaEditEvent(int col, int row, string formula)
        {
            this.col = col;
            this.row = row;
            this.formula = formula;
        }
    }

    public delegate void _DCell2000Events_CalcFuncEventHandler(object sender, _DCell2000Events_CalcFuncEvent e);

    public class _DCell2000Events_CalcFuncEvent
    {
        public string name;
        public int paranum;

        public _DCell2000Events_CalcFuncEvent(string name, int paranum)
        {
            this.name = name;
            this.paranum = paranum;
        }
    }

    public delegate void _DCell2000Events_MenuStartEventHandler(object sender, _DCell2000Events_MenuStartEvent e);

    public class _DCell2000Events_MenuStartEvent
    {
        public int section;
        public int col;
        public int row;

        public _DCell2000Events_MenuStartEvent(int section, int col, int row)
        {
            this.section = section;
            this.col = col;
            this.row = row;
        }
    }

    public delegate void _DCell2000Events_MenuCommandEventHandler(object sender, _DCell2000Events_MenuCommandEvent e);

    public class _DCell2000Events_MenuCommandEvent
    {
        public int itemid;

        public _DCell2000Events_MenuCommandEvent(int itemid)
        {
            this.itemid = itemid;
        }
    }

    public delegate void _DCell2000Events_SelChangedEventHandler(object sender, _DCell2000Events_SelChangedEvent e);

    public class _DCell2000Events_SelChangedEvent
    {
        public int newcol;
        public int newrow;

        public _DCell2000Events_SelChangedEvent(int newcol, int newrow)
        {
            this.newcol = newcol;
            this.newrow = newrow;
        }
    }

    public delegate void _DCell2000Events_AllowMoveEventHandler(object sender, _DCell2000Events_AllowMoveEvent e);

    /// <summary>
    /// Empty in this stub, so a handler gets no event data at all; a wrapper made by aximp builds
    /// such a class only for an event that has parameters, and gives it one public field and one
    /// constructor argument per parameter.
    /// </summary>
    public class _DCell2000Events_AllowMoveEvent
    {
    }

    public delegate void _DCell2000Events_MouseLClickEventHandler(object sender, _DCell2000Events_MouseLClickEvent e);

    /// <summary>
    /// Empty in this stub as well, unlike the aximp wrapper class, which holds the event's
    /// parameters as public fields.
    /// </summary>
    public class _DCell2000Events_MouseLClickEvent
    {
    }
}
