/*
 * Builds a form's input controls and grid columns at run time from a style definition read into a
 * DataSet, then reads, fills, resets, validates and locks those controls as one group. BuildStyles
 * walks the Control table, creates each control not already on the form, places it and records the
 * input ones in alInputControl. It then groups the Column rows by grid name and hands each group
 * to the grid of that name. Every created control keeps its style row in Tag, and
 * ResumeInputControls and SetInputControlsState read it back, so those calls depend on BuildStyles
 * having run. Events of generated controls are raised again through the form's own public events.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 各基础窗体的公共部分:按外观编码生成输入控件和表格列,查找控件,转发生成控件的事件。
    /// 外观编码的定义在 Styles/编码.xml:Control表每行一个控件,Column表每行一个表格列
    /// </summary>
    public class FrmBase : System.Windows.Forms.Form
    {
        #region 事件
        /// <summary>
        /// Raised by the Generated_ handlers below, with the original sender, when the matching
        /// event fires on a control created by BuildStyles. The grid events also fire for designer
        /// grids that received columns there. Nothing is raised when no handler is attached.
        /// </summary>
        public event EventHandler InputTextTextChangedLeave;
        public event EventHandler InputComboBoxSelectedIndexChanged;
        public event EventHandler InputCheckBoxCheckedChanged;
        public event EventHandler RadioButtonCheckedChanged;
        public event EventHandler ButtonClick;
        public event GridInput.RowChangeEventHandler InputGridCellEditChange;
        public event RangeEventHandler InputGridAfterRowColChange;
        public event GridInput.RowEventHandler InputGridBeforeDeleteRow;
        #endregion

        /// <summary>
        /// 生成的输入控件(不含表格),按生成顺序
        /// </summary>
        protected ArrayList alInputControl = new ArrayList();
        /// <summary>
        /// Backing value for StateExplain; this class only stores it and never reads it.
        /// </summary>
        private bool bStateExplain = false;

        public FrmBase()
        {
            // KeyPreview makes the form receive key events before the focused control does.
            KeyPreview = true;
        }

        /// <summary>
        /// 在状态栏显示说明
        /// </summary>
        public bool StateExplain
        {
            get { return bStateExplain; }
            set { bStateExplain = value; }
        }

        /// <summary>
        /// 按名称查找控件,没有时返回null
        /// </summary>
        public Control FindControl(string sName)
        {
            return CommonFunction.FindControl(this, sName);
        }

        #region 外观
        /// <summary>
        /// 读取外观定义 Styles/编码.xml,没有时返回null
        /// </summary>
        public static DataSet LoadStyles(string sStylesCode)
        {
            // A null or blank code, or a code with no matching file, gives null, and BuildStyles
            // then creates nothing. Example: code " A01 " is trimmed and read from Styles\A01.xml
            // under the application base directory.
            if (sStylesCode == null || sStylesCode.Trim() == string.Empty) return null;
            string sFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles"), sStylesCode.Trim() + ".xml");
            if (!File.Exists(sFile)) return null;
            DataSet ds = new DataSet();
            // ReadXml names each table after its XML element, which is how BuildStyles finds the
            // Control and Column tables by name.
            ds.ReadXml(sFile);
            return ds;
        }

        /// <summary>
        /// 按外观编码在容器中生成控件;已有同名表格(设计器中的表格)只生成列
        /// </summary>
        protected void BuildStyles(string sStylesCode, Control container)
        {
            DataSet ds = LoadStyles(sStylesCode);
            if (ds == null) return;
            DataTable dtControl = ds.Tables["Control"];
            // Slot counter for auto-placed controls. It is shared by all rows of this call, so
            // PlaceControl lays controls out in the order the rows appear.
            int iAuto = 0;
            if (dtControl != null)
            {
                foreach (DataRow dr in dtControl.Rows)
                {
                    string sName = StylesValue(dr, "Name", string.Empty);
                    // A control that already has this name, such as a grid placed in the designer,
                    // is reused as it is. It is not created, placed or added to alInputControl;
                    // only the grid settings below still apply to it.
                    Control c = FindControl(sName);
                    if (c == null)
                    {
                        c = CreateControl(dr);
                        // Grids, tab controls and panels hold tables or other controls rather than
                        // one value, so they are kept out of the list used to read, reset and lock
                        // inputs.
                        if (!(c is GridInput || c is GridQuery || c is Crownwood.Magic.Controls.TabControl || c is Panel)) alInputControl.Add(c);
                        // 没有指定上级的表格放在窗体中,其他控件放在容器中
                        Control parent = StylesValue(dr, "Parent", string.Empty) != string.Empty ? FindControl(StylesValue(dr, "Parent", string.Empty))
                            : c is GridInput || c is GridQuery ? (Control)this : container;
                        // Placement runs before the control is added, so auto layout measures the
                        // client width of the parent the control is about to join.
                        PlaceControl(c, dr, parent, ref iAuto);
                        // A tab control parent takes the new control through its TabPages
                        // collection, so a row whose Parent is a tab control must create a
                        // TabPage.
                        if (parent is Crownwood.Magic.Controls.TabControl) ((Crownwood.Magic.Controls.TabControl)parent).TabPages.Add((Crownwood.Magic.Controls.TabPage)c);
                        else parent.Controls.Add(c);
                        // Bringing a grid to the front makes WinForms dock it after the other
                        // docked controls, so a Fill-docked grid takes only the space those
                        // controls leave.
                        if (c is GridInput || c is GridQuery) c.BringToFront();
                    }
                    // These grid settings are also applied to reused designer grids. FixedRowInput
                    // must read True or False, because bool.Parse throws on any other text; the
                    // default is False.
                    if (c is GridInput) ((GridInput)c).ShowFixedRowInput = bool.Parse(StylesValue(dr, "FixedRowInput", "False"));
                    if (c is GridInput && StylesValue(dr, "DataTableName", string.Empty) != string.Empty) ((GridInput)c).DataTableName = StylesValue(dr, "DataTableName", string.Empty);
                }
            }
            DataTable dtColumn = ds.Tables["Column"];
            if (dtColumn == null) return;
            // Column rows are split by their Grid value, which defaults to "Grid". Each group is a
            // clone of the Column schema that holds only that grid's rows. Example: rows for Grid,
            // Grid and Grid2 give two tables, with two rows and one row.
            Hashtable htGrid = new Hashtable();
            foreach (DataRow dr in dtColumn.Rows)
            {
                string sGrid = StylesValue(dr, "Grid", "Grid");
                if (!htGrid.Contains(sGrid)) htGrid[sGrid] = dtColumn.Clone();
                ((DataTable)htGrid[sGrid]).ImportRow(dr);
            }
            foreach (DictionaryEntry de in htGrid)
            {
                // A group whose name matches no control, or matches a control that is not a grid,
                // is ignored.
                Control grid = FindControl((string)de.Key);
                if (grid is GridInput)
                {
                    ((GridInput)grid).StylesDataColmns = (DataTable)de.Value;
                    ((GridInput)grid).GridInitialize();
                    // 设计器中的表格也转发事件(先去掉,生成的表格不会重复)
                    ((GridInput)grid).CellEditChange -= new GridInput.RowChangeEventHandler(Generated_CellEditChange);
                    ((GridInput)grid).CellEditChange += new GridInput.RowChangeEventHandler(Generated_CellEditChange);
                    ((GridInput)grid).AfterRowColChange -= new RangeEventHandler(Generated_AfterRowColChange);
                    ((GridInput)grid).AfterRowColChange += new RangeEventHandler(Generated_AfterRowColChange);
                    ((GridInput)grid).BeforeDeleteRow -= new GridInput.RowEventHandler(Generated_BeforeDeleteRow);
                    ((GridInput)grid).BeforeDeleteRow += new GridInput.RowEventHandler(Generated_BeforeDeleteRow);
                }
                else if (grid is GridQuery)
                {
                    ((GridQuery)grid).StylesDataColmns = (DataTable)de.Value;
                    ((GridQuery)grid).DataInitialize(null);
                }
            }
        }

        /// <summary>
        /// 在窗体上方的表头面板中生成控件,面板高度随控件,表格放在窗体中
        /// </summary>
        protected void BuildHeadStyles(string sStylesCode, Panel panelHead)
        {
            // The width is set first so that auto placement inside BuildStyles computes its
            // columns from the form's client width.
            panelHead.Width = ClientSize.Width;
            BuildStyles(sStylesCode, panelHead);
            // The height grows to the lowest control bottom plus a 6 pixel margin and never goes
            // below 8. Example: controls ending at 26 and 52 give a height of 58.
            int iHeight = 8;
            foreach (Control c in panelHead.Controls) iHeight = Math.Max(iHeight, c.Bottom + 6);
            panelHead.Height = iHeight;
            // When the panel is docked, sending it to the back keeps it outermost among docked
            // controls, ahead of any generated grid that was brought to the front.
            panelHead.SendToBack();
        }

        /// <summary>
        /// 生成一个控件:MyInputText、InputComboBox、InputCheckBox、GroupRadioButton、HNumericUpDown、HLabel、XPButton、GridInput、GridQuery、TabControl、TabPage、Panel
        /// </summary>
        private Control CreateControl(DataRow dr)
        {
            // A missing Type gives a MyInputText, and so does any unknown Type, through the
            // default branch.
            string sType = StylesValue(dr, "Type", "MyInputText");
            string sCaption = StylesValue(dr, "Caption", string.Empty);
            Control c;
            switch (sType)
            {
                case "InputComboBox":
                    InputComboBox cb = new InputComboBox();
                    cb.LabelText = sCaption;
                    // Items supplies value/text pairs from the style row's Items text and,
                    // optionally, from a server query.
                    foreach (DataRow item in Items(dr))
                        cb.AddItem(item[0], item[1].ToString());
                    cb.DefaultValue = StylesValue(dr, "DefaultValue", string.Empty);
                    cb.NotAllowEmpty = bool.Parse(StylesValue(dr, "NotAllowEmpty", "False"));
                    cb.SelectedIndexChanged += new EventHandler(Generated_SelectedIndexChanged);
                    c = cb;
                    break;
                case "InputCheckBox":
                    InputCheckBox ck = new InputCheckBox();
                    ck.Text = sCaption;
                    ck.DefaultValue = StylesValue(dr, "DefaultValue", string.Empty);
                    ck.CheckedChanged += new EventHandler(Generated_CheckedChanged);
                    c = ck;
                    break;
                case "GroupRadioButton":
                    GroupRadioButton rb = new GroupRadioButton();
                    rb.Text = sCaption;
                    foreach (DataRow item in Items(dr))
                        rb.AddItem(item[0].ToString(), item[1].ToString());
                    rb.DefaultValue = StylesValue(dr, "DefaultValue", string.Empty);
                    rb.CheckedChanged += new EventHandler(Generated_RadioChanged);
                    c = rb;
                    break;
                case "HNumericUpDown":
                    HNumericUpDown nu = new HNumericUpDown();
                    // The numeric box is always limited to 0–9999, whatever the style row says.
                    nu.Minimum = 0;
                    nu.Maximum = 9999;
                    c = nu;
                    break;
                case "HLabel":
                    c = new HLabel();
                    c.Text = sCaption;
                    break;
                case "XPButton":
                    XPButton bt = new XPButton();
                    bt.Text = sCaption;
                    // Buttons are enabled in every state by default. SetInputControlsState later
                    // picks one of these three flags according to the operation state.
                    bt.StateAdd = bool.Parse(StylesValue(dr, "StateAdd", "True"));
                    bt.StateUpdate = bool.Parse(StylesValue(dr, "StateUpdate", "True"));
                    bt.StateBrowse = bool.Parse(StylesValue(dr, "StateBrowse", "True"));
                    bt.Click += new EventHandler(Generated_ButtonClick);
                    c = bt;
                    break;
                case "GridInput":
                    GridInput gi = new GridInput();
                    // FixedRows defaults to one header row; int.Parse throws on text that is not a
                    // number.
                    gi.Rows.Fixed = int.Parse(StylesValue(dr, "FixedRows", "1"));
                    gi.DataTableName = StylesValue(dr, "DataTableName", string.Empty);
                    // A non-empty SelectColumnName both names the selection column and switches it
                    // on.
                    gi.ShowSelectColumn = StylesValue(dr, "SelectColumnName", string.Empty) != string.Empty;
                    gi.SelectColumnName = StylesValue(dr, "SelectColumnName", string.Empty);
                    gi.ShowSumGrid = bool.Parse(StylesValue(dr, "ShowSumGrid", "False"));
                    gi.CellEditChange += new GridInput.RowChangeEventHandler(Generated_CellEditChange);
                    gi.AfterRowColChange += new RangeEventHandler(Generated_AfterRowColChange);
                    gi.BeforeDeleteRow += new GridInput.RowEventHandler(Generated_BeforeDeleteRow);
                    c = gi;
                    break;
                case "GridQuery":
                    c = new GridQuery();
                    break;
                case "TabControl":
                    c = new Crownwood.Magic.Controls.TabControl();
                    break;
                case "TabPage":
                    Crownwood.Magic.Controls.TabPage tp = new Crownwood.Magic.Controls.TabPage();
                    tp.Title = sCaption;
                    c = tp;
                    break;
                case "Panel":
                    c = new Panel();
                    break;
                default:
                    MyInputText it = new MyInputText();
                    it.LabelText = sCaption;
                    // DataType is stored as a number; only the Date type also shows the help
                    // button.
                    it.DataType = int.Parse(StylesValue(dr, "DataType", "0"));
                    it.HelpButton = it.DataType == MyInputText.MyDataType.Date;
                    it.FieldName = StylesValue(dr, "FieldName", string.Empty);
                    it.QueryConnectionType = int.Parse(StylesValue(dr, "QueryConnectionType", "0"));
                    it.NotAllowEmpty = bool.Parse(StylesValue(dr, "NotAllowEmpty", "False"));
                    it.DefaultValue = StylesValue(dr, "DefaultValue", string.Empty);
                    it.ReadOnly = bool.Parse(StylesValue(dr, "ReadOnly", "False"));
                    it.CopyData = bool.Parse(StylesValue(dr, "CopyData", "True"));
                    it.ReturnData = bool.Parse(StylesValue(dr, "ReturnData", "True"));
                    it.Multiline = bool.Parse(StylesValue(dr, "Multiline", "False"));
                    it.ConsultCode = StylesValue(dr, "ConsultCode", string.Empty);
                    it.ReferenceFieldName = StylesValue(dr, "ReferenceFieldName", string.Empty);
                    it.ValidityCheckCode = StylesValue(dr, "ValidityCheckCode", string.Empty);
                    it.ValidityCheckSql = StylesValue(dr, "ValidityCheckSql", string.Empty);
                    it.TextChangedLeave += new EventHandler(Generated_TextChangedLeave);
                    c = it;
                    break;
            }
            // FindControl, FieldOf and the Column table's Grid value all match on Name. Tag keeps
            // the whole style row, which ResumeInputControls and SetInputControlsState read later.
            c.Name = StylesValue(dr, "Name", string.Empty);
            c.Tag = dr;
            // Controls built hidden are skipped by auto placement in PlaceControl and take no
            // slot.
            c.Visible = bool.Parse(StylesValue(dr, "Visible", "True"));
            return c;
        }

        /// <summary>
        /// 定位:有X、Y时按给定位置,Dock为Fill/Top/Bottom时停靠,否则可见的控件依次排列(每行列数由容器宽度决定)
        /// </summary>
        private static void PlaceControl(Control c, DataRow dr, Control parent, ref int iAuto)
        {
            // Dock takes priority over X/Y, which take priority over auto placement. Dock must
            // spell a DockStyle member exactly, because Enum.Parse without ignoreCase is
            // case-sensitive and throws otherwise.
            string sDock = StylesValue(dr, "Dock", string.Empty);
            // The default size is 230×21, which fits one 240×26 layout slot. A radio group
            // defaults to 340×44, which spans two rows of slots.
            int iWidth = int.Parse(StylesValue(dr, "Width", c is GroupRadioButton ? "340" : "230"));
            int iHeight = int.Parse(StylesValue(dr, "Height", c is GroupRadioButton ? "44" : "21"));
            // LabelWidth is applied only when the column exists and holds a value, so the label
            // width stays unchanged otherwise.
            if (c is MyInputText && dr.Table.Columns.Contains("LabelWidth") && StylesValue(dr, "LabelWidth", "") != "") ((MyInputText)c).LabelWidth = int.Parse(StylesValue(dr, "LabelWidth", "70"));
            if (sDock != string.Empty)
            {
                c.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), sDock);
                // The size still matters when docked: Top and Bottom keep the given height.
                c.Size = new Size(iWidth, iHeight);
            }
            else if (StylesValue(dr, "X", string.Empty) != string.Empty)
                c.SetBounds(int.Parse(StylesValue(dr, "X", "0")), int.Parse(StylesValue(dr, "Y", "0")), iWidth, iHeight);
            else if (c.Visible)
            {
                // Slots are 240 wide and 26 high, starting at 8,8. Example: a 500 pixel client
                // width gives (500−8)/240 = 2 columns; there is always at least one.
                int iColumns = Math.Max(1, (parent.ClientSize.Width - 8) / 240);
                c.SetBounds(8 + (iAuto % iColumns) * 240, 8 + (iAuto / iColumns) * 26, iWidth, iHeight);
                // A radio group takes the rest of its row plus the whole next row. Example with 3
                // columns: a group in slot 1 adds 3−1+3 = 5, so the next control starts in slot 6.
                // That is the first slot of the third row, at y 60, below the group's bottom at
                // 52.
                iAuto += c is GroupRadioButton ? iColumns - iAuto % iColumns + iColumns : 1;
            }
        }

        /// <summary>
        /// 下拉项:Items为 值=文字;值=文字 ,或ItemsSource为服务器查询操作(返回表的第一、二列为值和文字)
        /// </summary>
        private static DataRow[] Items(DataRow dr)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Value");
            dt.Columns.Add("Text");
            // Items such as "1=Yes;0=No" give two rows, (1, Yes) and (0, No). Entries with no '='
            // or starting with '=' are dropped, and the text keeps everything after the first '='.
            foreach (string s in StylesValue(dr, "Items", string.Empty).Split(';'))
            {
                int i = s.IndexOf('=');
                if (i > 0) dt.Rows.Add(new object[] { s.Substring(0, i), s.Substring(i + 1) });
            }
            string sSource = StylesValue(dr, "ItemsSource", string.Empty);
            // Server rows are appended after the fixed ones. The query runs only when the service
            // in StaticVariable is set, and a failed call adds nothing and shows nothing.
            if (sSource != string.Empty && StaticVariable.sZENLEREXWebService != null)
            {
                DataSet dsOut = null;
                if (StaticVariable.sZENLEREXWebService.Execute(new AccessDataSet().CreatInDataSet(sSource), ref dsOut))
                {
                    DataTable dtSource = dsOut.Tables["ReturnTable"];
                    foreach (DataRow r in dtSource.Rows)
                        dt.Rows.Add(new object[] { r[0], r[dtSource.Columns.Count > 1 ? 1 : 0] });
                }
            }
            // The returned rows stay attached to this local table; callers only read their first
            // two fields.
            DataRow[] rows = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(rows, 0);
            return rows;
        }

        /// <summary>
        /// 取外观定义中的值,没有该列或为空时取默认值
        /// </summary>
        protected static string StylesValue(DataRow dr, string sColumn, string sDefault)
        {
            return GridInputColumnCollection.Text(dr, sColumn, sDefault);
        }
        #endregion

        #region 输入控件
        /// <summary>
        /// 控件对应的字段名
        /// </summary>
        protected static string FieldOf(Control c)
        {
            // A MyInputText with a FieldName maps to that field. Any other control, or a
            // MyInputText with an empty FieldName, maps to its control name.
            if (c is MyInputText && ((MyInputText)c).FieldName != string.Empty) return ((MyInputText)c).FieldName;
            return c.Name;
        }

        /// <summary>
        /// 控件的值,空为null
        /// </summary>
        protected static object ValueOf(Control c)
        {
            // Typed controls return their own typed value. Labels and buttons give null, and
            // everything else falls through to its trimmed Text.
            if (c is InputComboBox) return ((InputComboBox)c).SelectedValue;
            if (c is InputCheckBox) return ((InputCheckBox)c).Checked;
            if (c is GroupRadioButton) return ((GroupRadioButton)c).value;
            if (c is HNumericUpDown) return ((HNumericUpDown)c).Value;
            if (c is HLabel || c is XPButton) return null;
            string s = c.Text.Trim();
            if (s == string.Empty) return null;
            if (c is MyInputText)
            {
                MyInputText it = (MyInputText)c;
                decimal d;
                DateTime t;
                // Integer text is parsed as a decimal and then cast, so "12.7" gives 12 by
                // truncation. Text that fails to parse for its type is returned as the trimmed
                // string.
                if (it.DataType == MyInputText.MyDataType.Integer && decimal.TryParse(s, out d)) return (int)d;
                if (it.DataType == MyInputText.MyDataType.Decimal && decimal.TryParse(s, out d)) return d;
                if (it.DataType == MyInputText.MyDataType.Date && DateTime.TryParse(s, out t)) return t;
            }
            return s;
        }

        /// <summary>
        /// 各输入控件(返回数据的)的值组成的一行表,列为控件的字段名;空值的列按控件的数据类型
        /// </summary>
        protected DataTable InputControlsData(string sTableName)
        {
            DataTable dt = new DataTable(sTableName);
            DataRow dr = dt.NewRow();
            foreach (Control c in alInputControl)
            {
                // Labels, buttons and MyInputText boxes with ReturnData off are left out. When two
                // controls share a field name, only the first in build order counts.
                if (c is HLabel || c is XPButton || c is MyInputText && !((MyInputText)c).ReturnData) continue;
                string sField = FieldOf(c);
                if (dt.Columns.Contains(sField)) continue;
                object o = ValueOf(c);
                // The column type follows the value, or ColumnType when the value is null. So an
                // empty Integer box still gives an int column holding DBNull.
                dt.Columns.Add(sField, o == null ? ColumnType(c) : o.GetType());
                dr[sField] = o == null ? DBNull.Value : o;
            }
            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// 控件值的类型
        /// </summary>
        private static Type ColumnType(Control c)
        {
            if (c is InputCheckBox) return typeof(bool);
            if (c is HNumericUpDown) return typeof(decimal);
            if (c is MyInputText)
            {
                switch (((MyInputText)c).DataType)
                {
                    case MyInputText.MyDataType.Integer: return typeof(int);
                    case MyInputText.MyDataType.Decimal: return typeof(decimal);
                    case MyInputText.MyDataType.Date: return typeof(DateTime);
                }
            }
            // Every other control, and text boxes of any other data type, are read as string.
            return typeof(string);
        }

        /// <summary>
        /// 设置控件的值
        /// </summary>
        protected static void SetValueOf(Control c, object o)
        {
            // DBNull is treated like null, so database nulls clear controls the same way.
            if (o == DBNull.Value) o = null;
            // A check box is ticked by a bool true, or by the text "1" or "true" in any case. A
            // number box keeps its value when o is null or not numeric. A date shown in a
            // MyInputText is written as yyyy-MM-dd. Buttons are never changed.
            if (c is InputComboBox) ((InputComboBox)c).SelectedValue = o;
            else if (c is InputCheckBox) ((InputCheckBox)c).Checked = o != null && (o is bool ? (bool)o : o.ToString() == "1" || o.ToString().ToLower() == "true");
            else if (c is GroupRadioButton) ((GroupRadioButton)c).value = o == null ? string.Empty : o.ToString();
            else if (c is HNumericUpDown) { decimal d; if (o != null && decimal.TryParse(o.ToString(), out d)) ((HNumericUpDown)c).Value = d; }
            else if (c is MyInputText && o is DateTime) c.Text = ((DateTime)o).ToString("yyyy-MM-dd");
            else if (!(c is XPButton)) c.Text = o == null ? string.Empty : o.ToString();
        }

        /// <summary>
        /// 各输入控件恢复默认值
        /// </summary>
        protected void ResumeInputControls()
        {
            // Each control type restores its own default, and combo and number defaults go through
            // GetDefaultValue with 0 as its second argument. A radio group with an empty default
            // keeps its current choice. The number box reads DefaultValue directly from the style
            // row in its Tag.
            foreach (Control c in alInputControl)
            {
                if (c is MyInputText) ((MyInputText)c).ResumeDefaultValue();
                else if (c is InputComboBox) SetValueOf(c, MyInputText.GetDefaultValue(((InputComboBox)c).DefaultValue, 0));
                else if (c is InputCheckBox) SetValueOf(c, ((InputCheckBox)c).DefaultValue);
                else if (c is GroupRadioButton && ((GroupRadioButton)c).DefaultValue != string.Empty) SetValueOf(c, ((GroupRadioButton)c).DefaultValue);
                else if (c is HNumericUpDown) SetValueOf(c, MyInputText.GetDefaultValue(((DataRow)c.Tag)["DefaultValue"].ToString(), 0));
            }
        }

        /// <summary>
        /// 检查输入控件:不允许为空的必须有值,数值和日期必须正确
        /// </summary>
        protected bool InputControlsValidity()
        {
            // Stops at the first failing control in build order. It shows one error, moves focus
            // to that control and returns false.
            foreach (Control c in alInputControl)
            {
                string sMessage = null;
                // The message is the label text followed by the box's ValidityValue text.
                if (c is MyInputText && !((MyInputText)c).DataValidity())
                    sMessage = ((MyInputText)c).LabelText + ((MyInputText)c).ValidityValue;
                else if (c is InputComboBox && ((InputComboBox)c).NotAllowEmpty && ((InputComboBox)c).SelectedValue == null)
                    sMessage = ((InputComboBox)c).LabelText + "不允许为空！";
                if (sMessage != null)
                {
                    MessageWindow.Show(sMessage, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    c.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 按状态设置输入控件:新增(0)、修改(1)时按外观定义,其他状态(浏览2,单据自定的状态)只读
        /// </summary>
        protected void SetInputControlsState(int iOperationState)
        {
            foreach (Control c in alInputControl)
            {
                // States above 1, meaning browse and any custom state, lock everything. In states
                // 0 and 1 the style row's ReadOnly decides. Example: a box with ReadOnly False is
                // editable in state 1 and locked in state 2.
                bool bReadOnly = iOperationState > 1 || bool.Parse(StylesValue((DataRow)c.Tag, "ReadOnly", "False"));
                // Buttons ignore ReadOnly: state 0 uses StateAdd, state 1 uses StateUpdate and any
                // other state uses StateBrowse. Labels are left untouched, and other controls are
                // disabled instead of made read-only.
                if (c is MyInputText) ((MyInputText)c).ReadOnly = bReadOnly;
                else if (c is InputComboBox) ((InputComboBox)c).ReadOnly = bReadOnly;
                else if (c is XPButton)
                    c.Enabled = iOperationState == 0 ? ((XPButton)c).StateAdd : iOperationState == 1 ? ((XPButton)c).StateUpdate : ((XPButton)c).StateBrowse;
                else if (!(c is HLabel)) c.Enabled = !bReadOnly;
            }
        }
        #endregion

        #region 转发生成控件的事件
        private void Generated_TextChangedLeave(object sender, EventArgs e)
        {
            MyInputText it = (MyInputText)sender;
            // The lookup runs first, so handlers of InputTextTextChangedLeave already see the
            // filled reference controls. It is skipped when there is no ConsultCode or the box is
            // blank.
            if (it.ConsultCode != string.Empty && it.TextBoxText.Trim() != string.Empty) Consult(it);
            if (InputTextTextChangedLeave != null) InputTextTextChangedLeave(sender, e);
        }

        /// <summary>
        /// 参照:按输入的编码查询ConsultCode,把结果第一行的ReferenceFieldName各列(目标=来源;...)填入同名控件;
        /// 查不到时提示,ValidityValue不为空
        /// </summary>
        private void Consult(MyInputText it)
        {
            // The query condition has one row: the box's field name and its trimmed text.
            DataTable dt = FrmList.NewQueryConditionTable();
            dt.Rows.Add(new object[] { FieldOf(it), it.TextBoxText.Trim() });
            DataSet dsReturn;
            // A failed call shows the returned error and leaves every other control untouched.
            if (!FrmList.Execute(it.ConsultCode, new DataTable[] { dt }, out dsReturn))
            {
                FrmList.ShowException(dsReturn);
                return;
            }
            DataTable dtReturn = dsReturn.Tables["ReturnTable"];
            if (dtReturn.Rows.Count == 0)
            {
                // ValidityValue keeps the not-found text, which InputControlsValidity shows after
                // the label whenever this box fails its check.
                it.ValidityValue = "不存在！";
                MessageWindow.Show(it.LabelText + it.TextBoxText.Trim() + "不存在！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (string sPair in it.ReferenceFieldName.Split(';'))
            {
                // Each pair reads target=source. A pair without '=' uses the same name for both,
                // so "CustName=Name;Phone" fills CustName from column Name and Phone from column
                // Phone. Only the first returned row is used, and unknown targets or missing
                // columns are skipped.
                string[] s = sPair.Split('=');
                Control c = FindControl(s[0].Trim());
                string sSource = s[s.Length - 1].Trim();
                if (c != null && dtReturn.Columns.Contains(sSource)) SetValueOf(c, dtReturn.Rows[0][sSource]);
            }
        }
        private void Generated_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InputComboBoxSelectedIndexChanged != null) InputComboBoxSelectedIndexChanged(sender, e);
        }
        private void Generated_CheckedChanged(object sender, EventArgs e)
        {
            if (InputCheckBoxCheckedChanged != null) InputCheckBoxCheckedChanged(sender, e);
        }
        private void Generated_RadioChanged(object sender, EventArgs e)
        {
            if (RadioButtonCheckedChanged != null) RadioButtonCheckedChanged(sender, e);
        }
        private void Generated_ButtonClick(object sender, EventArgs e)
        {
            if (ButtonClick != null) ButtonClick(sender, e);
        }
        /// <summary>
        /// The grid forwarders serve both generated grids and the designer grids that BuildStyles
        /// wired up.
        /// </summary>
        private void Generated_CellEditChange(object sender, GridInput.RowChangeEventArgs e)
        {
            if (InputGridCellEditChange != null) InputGridCellEditChange(sender, e);
        }
        private void Generated_AfterRowColChange(object sender, RangeEventArgs e)
        {
            if (InputGridAfterRowColChange != null) InputGridAfterRowColChange(sender, e);
        }
        private void Generated_BeforeDeleteRow(object sender, GridInput.RowChangeEventArgs e)
        {
            if (InputGridBeforeDeleteRow != null) InputGridBeforeDeleteRow(sender, e);
        }
        #endregion
    }
}
