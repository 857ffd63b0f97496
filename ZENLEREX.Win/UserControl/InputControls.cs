/*
 * Supplies small WinForms input controls and the constants that forms use with them. InputComboBox
 * pairs a label with a drop-down list. It keeps each item's value in a list parallel to the
 * displayed texts, so a value and its text share the same index. GroupRadioButton lays its radio
 * buttons out in three columns, stores each button's value in its Tag and raises one event per new
 * selection. InputCheckBox and InputComboBox make a control read-only by disabling the inner
 * control, and XPButton only carries state fields for forms to read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// 控件的枚举类型
    /// </summary>
    public class emunType
    {
        public enum BtnShape { Standard, Stand, Rectangle, Rect, Ellipse, Style1 }
        public enum XPStyle { Default, Normal, NORMAL }
        /// <summary>
        /// 数据类型,同MyInputText.DataType
        /// </summary>
        public class DataValueType
        {
            public const int CHAR = 0;
        }
        /// <summary>
        /// 状态:0新增,1修改,2浏览
        /// </summary>
        public class Operation
        {
            public const int Add = 0;
            public const int Update = 1;
            public const int Browse = 2;
        }
        /// <summary>
        /// 条件比较方式,同MyInputText.QueryConnectionType
        /// </summary>
        public class QueryConnectionType
        {
            public const int Client = 0;
        }
    }

    /// <summary>
    /// 按钮
    /// </summary>
    public class XPButton : System.Windows.Forms.Button
    {
        public emunType.BtnShape BtnShape = emunType.BtnShape.Standard;
        public emunType.XPStyle BtnStyle = emunType.XPStyle.Default;
        /// <summary>
        /// 窗体状态:0新增,1修改,2浏览
        /// </summary>
        public int OperationState = 0;
        /// <summary>
        /// 在新增、浏览、修改状态下可用
        /// </summary>
        public bool StateAdd = false;
        public bool StateBrowse = false;
        public bool StateUpdate = false;
    }

    /// <summary>
    /// 下拉选择框:标签和下拉列表,列表项为值和显示文字
    /// </summary>
    public class InputComboBox : System.Windows.Forms.UserControl
    {
        private Label labelText;
        private ComboBox comboBox1;
        /// <summary>
        /// Index i holds the value for comboBox1.Items[i]. Only AddItem and ClearItems change
        /// either list, and they change both, which keeps the indexes aligned.
        /// </summary>
        private ArrayList alValue = new ArrayList();
        public event EventHandler SelectedIndexChanged;

        public InputComboBox()
        {
            labelText = new Label();
            labelText.TextAlign = ContentAlignment.MiddleLeft;
            labelText.Visible = false;
            comboBox1 = new ComboBox();
            // DropDownList does not accept typed text, so SelectedIndex always names an item or is
            // -1.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            Controls.Add(comboBox1);
            Controls.Add(labelText);
            Size = new Size(188, 21);
        }

        /// <summary>
        /// 标签文字
        /// </summary>
        public string LabelText
        {
            get { return labelText.Text; }
            // Hiding the label when its text is empty gives the label's width to the list.
            // OnResize is called directly so the layout updates at once.
            set { labelText.Text = value; labelText.Visible = value != null && value != string.Empty; OnResize(EventArgs.Empty); }
        }
        /// <summary>
        /// This is a plain field, so a new width takes effect only at the next resize or LabelText
        /// change.
        /// </summary>
        public int LabelWidth = 70;
        /// <summary>
        /// 增加列表项
        /// </summary>
        public void AddItem(object oValue, string sText)
        {
            alValue.Add(oValue);
            comboBox1.Items.Add(sText);
        }
        /// <summary>
        /// 清除列表项
        /// </summary>
        public void ClearItems()
        {
            alValue.Clear();
            comboBox1.Items.Clear();
        }
        /// <summary>
        /// 选中项的值,没有选中时为null
        /// </summary>
        public object SelectedValue
        {
            // Reads the value through the parallel list; an index of -1 gives null.
            get { return comboBox1.SelectedIndex < 0 ? null : alValue[comboBox1.SelectedIndex]; }
            set
            {
                int iIndex = -1;
                for (int i = 0; i < alValue.Count; i++)
                {
                    // Values are compared as trimmed strings, so 5 matches "5 ". The last matching
                    // item wins, and no match or a null value leaves -1, which clears the
                    // selection.
                    if (value != null && alValue[i] != null && alValue[i].ToString().Trim() == value.ToString().Trim()) iIndex = i;
                }
                comboBox1.SelectedIndex = iIndex;
            }
        }
        /// <summary>
        /// 选中项的值,没有选中时为"null"
        /// </summary>
        public string Value
        {
            // Returns the literal text "null" when nothing is selected, not a null reference.
            get { return SelectedValue == null ? "null" : SelectedValue.ToString(); }
            set { SelectedValue = value; }
        }
        public int SelectedIndex
        {
            get { return comboBox1.SelectedIndex; }
            set { comboBox1.SelectedIndex = value; }
        }
        public override string Text
        {
            get { return comboBox1.Text; }
            // The setter selects by item value, while the getter returns the displayed text, so
            // the text read back can differ from the text that was set.
            set { SelectedValue = value; }
        }
        private bool bReadOnly = false;
        public bool ReadOnly
        {
            get { return bReadOnly; }
            // A disabled list cannot be opened, so the user cannot change the selection, but code
            // still can.
            set { bReadOnly = value; comboBox1.Enabled = !value; }
        }
        public string DefaultValue = string.Empty;
        public bool NotAllowEmpty = false;

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // OnResize can run before the constructor has created the child controls; the null
            // check skips the layout in that case.
            if (comboBox1 == null) return;
            int iLeft = labelText.Visible ? LabelWidth : 0;
            labelText.SetBounds(0, 0, iLeft, Height);
            // Example: Width 188 with a visible label 70 wide puts the list at x 70 with width
            // 118. The list is never made narrower than 10.
            comboBox1.SetBounds(iLeft, 0, Math.Max(Width - iLeft, 10), Height);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-raises the event with this control as sender, so handlers receive the
            // InputComboBox rather than the inner list.
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }
    }

    /// <summary>
    /// 复选框
    /// </summary>
    public class InputCheckBox : System.Windows.Forms.CheckBox
    {
        public bool ReadOnly
        {
            // Read-only is the inverse of Enabled, so a read-only box is also grayed out and
            // cannot take focus.
            get { return !Enabled; }
            set { Enabled = !value; }
        }
        public string DefaultValue = string.Empty;
    }

    /// <summary>
    /// 标签
    /// </summary>
    public class HLabel : System.Windows.Forms.Label
    {
    }

    /// <summary>
    /// 数值输入
    /// </summary>
    public class HNumericUpDown : System.Windows.Forms.NumericUpDown
    {
    }

    /// <summary>
    /// 单选按钮组:每个按钮的Tag为其值,value为选中按钮的值
    /// </summary>
    public class GroupRadioButton : System.Windows.Forms.GroupBox
    {
        public event EventHandler CheckedChanged;

        /// <summary>
        /// 增加一个选项
        /// </summary>
        public void AddItem(string sValue, string sText)
        {
            RadioButton rb = new RadioButton();
            rb.Text = sText;
            rb.Tag = sValue;
            rb.AutoSize = true;
            // The position uses the control count before this button is added: three buttons per
            // row, 110 apart across and 22 down. For example, the fourth item (count 3) goes to
            // (8, 38). Any other child controls also count toward the position.
            rb.Location = new Point(8 + (Controls.Count % 3) * 110, 16 + (Controls.Count / 3) * 22);
            rb.CheckedChanged += new EventHandler(rb_CheckedChanged);
            Controls.Add(rb);
            // The first item added is checked, so the group starts with a value. Because the
            // handler is already attached, this also raises CheckedChanged.
            if (Controls.Count == 1) rb.Checked = true;
        }
        /// <summary>
        /// 选中项的值
        /// </summary>
        public string value
        {
            get
            {
                foreach (Control c in Controls)
                {
                    // The first checked radio button wins; if none is checked, the result is an
                    // empty string.
                    if (c is RadioButton && ((RadioButton)c).Checked) return c.Tag.ToString();
                }
                return string.Empty;
            }
            set
            {
                foreach (Control c in Controls)
                {
                    // A value that matches no Tag leaves the current choice unchanged. Checking
                    // one button unchecks the others in the same group box.
                    if (c is RadioButton && c.Tag.ToString() == value) ((RadioButton)c).Checked = true;
                }
            }
        }
        public string DefaultValue = string.Empty;

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the old button also raises CheckedChanged on it. Only the newly checked
            // button passes this test, so one selection raises one event.
            if (((RadioButton)sender).Checked && CheckedChanged != null) CheckedChanged(this, e);
        }
    }
}
