/*
 * Builds a labelled text input with an optional calendar button, type checking when focus leaves,
 * and Enter-key navigation. MyInputText wraps a MyTextBox panel and relays its TextBox events.
 * Typing clears ValidityValue and marks the text as changed. Leaving the box validates it through
 * DataValidity, shows any message, and raises TextChangedLeave once per edit. sCheckedText
 * remembers the last text checked so the same text is not reported twice, while bTextChanged tells
 * user edits apart from values set through TextBoxText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// 输入框内的文本框
    /// </summary>
    public class MyTextBox : System.Windows.Forms.Panel
    {
        public System.Windows.Forms.TextBox baseTextBox1;

        public MyTextBox()
        {
            // The inner TextBox fills the panel, so sizing MyTextBox also sizes the text box.
            baseTextBox1 = new System.Windows.Forms.TextBox();
            baseTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            baseTextBox1.Dock = DockStyle.Fill;
            Controls.Add(baseTextBox1);
        }
    }

    /// <summary>
    /// 输入框:标签、文本框和帮助按钮。DataType:0字符,1整数,2数值,3日期
    /// </summary>
    public class MyInputText : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 数据类型
        /// </summary>
        public class MyDataType
        {
            public const int String = 0;
            public const int Integer = 1;
            public const int Decimal = 2;
            public const int Date = 3;
        }
        /// <summary>
        /// 条件比较方式:0等于,1大于等于,2小于等于,3相似于
        /// </summary>
        public class QueryConnection
        {
            public const int Equal = 0;
            public const int GreaterEqual = 1;
            public const int LessEqual = 2;
            public const int PrefixValueSuffix = 3;
        }

        public MyTextBox myTextBox1;
        private Label labelText;
        private Button helpButton;
        private MonthCalendar calendar;
        /// <summary>
        /// True after an edit that TextChangedLeave has not yet reported; setting TextBoxText
        /// clears it.
        /// </summary>
        private bool bTextChanged = false;
        /// <summary>
        /// The text DataValidity last checked. It is null until the first check, so the first Leave
        /// always validates.
        /// </summary>
        private string sCheckedText = null;

        public event KeyEventHandler TextBoxKeyDown;
        public event EventHandler TextChangedLeave;

        public MyInputText()
        {
            labelText = new Label();
            labelText.AutoSize = false;
            labelText.TextAlign = ContentAlignment.MiddleLeft;
            labelText.Visible = false;
            myTextBox1 = new MyTextBox();
            helpButton = new Button();
            helpButton.Text = "…";
            helpButton.Visible = false;
            helpButton.Click += new EventHandler(helpButton_Click);
            Controls.Add(myTextBox1);
            Controls.Add(helpButton);
            Controls.Add(labelText);
            myTextBox1.baseTextBox1.KeyDown += new KeyEventHandler(baseTextBox1_KeyDown);
            myTextBox1.baseTextBox1.TextChanged += new EventHandler(baseTextBox1_TextChanged);
            myTextBox1.baseTextBox1.Leave += new EventHandler(baseTextBox1_Leave);
            myTextBox1.baseTextBox1.GotFocus += new EventHandler(baseTextBox1_GotFocus);
            Size = new Size(188, 21);
        }

        #region 属性
        private string sLabelText = string.Empty;
        /// <summary>
        /// 标签文字
        /// </summary>
        public string LabelText
        {
            get { return sLabelText; }
            set
            {
                // Null is stored as empty, so the visibility test and ArrangeControls treat it as
                // having no label.
                sLabelText = value == null ? string.Empty : value;
                labelText.Text = sLabelText;
                labelText.Visible = sLabelText != string.Empty;
                ArrangeControls();
            }
        }
        private int iLabelWidth = 70;
        /// <summary>
        /// 标签宽度
        /// </summary>
        public int LabelWidth
        {
            get { return iLabelWidth; }
            set { iLabelWidth = value; ArrangeControls(); }
        }
        /// <summary>
        /// 文本框的值
        /// </summary>
        public string TextBoxText
        {
            get { return myTextBox1.baseTextBox1.Text; }
            // Assigning Text raises TextChanged synchronously, which sets bTextChanged and clears
            // ValidityValue. Resetting the flag afterwards means a value set in code never
            // triggers TextChangedLeave.
            set { myTextBox1.baseTextBox1.Text = value == null ? string.Empty : value; bTextChanged = false; }
        }
        [Browsable(true)]
        public override string Text
        {
            get { return TextBoxText; }
            set { TextBoxText = value; }
        }
        private bool bReadOnly = false;
        /// <summary>
        /// 只读
        /// </summary>
        public bool ReadOnly
        {
            get { return bReadOnly; }
            set
            {
                bReadOnly = value;
                myTextBox1.baseTextBox1.ReadOnly = value;
                myTextBox1.baseTextBox1.BackColor = value ? ReadOnlyBackColor : SystemColors.Window;
                // The help button is enabled only when the box is editable and HelpButtonEnabled
                // is true; the HelpButtonEnabled setter applies the same rule from the other side.
                helpButton.Enabled = !value && HelpButtonEnabled;
            }
        }
        private Color cReadOnlyBackColor = Color.FromArgb(223, 227, 239);
        public Color ReadOnlyBackColor
        {
            get { return cReadOnlyBackColor; }
            // A new color is applied at once only while the box is read-only; otherwise it is used
            // the next time ReadOnly is set to true.
            set { cReadOnlyBackColor = value; if (bReadOnly) myTextBox1.baseTextBox1.BackColor = value; }
        }
        public bool TextBoxReadOnly
        {
            get { return ReadOnly; }
            set { ReadOnly = value; }
        }
        public bool TextBoxEnabled
        {
            get { return myTextBox1.baseTextBox1.Enabled; }
            set { myTextBox1.baseTextBox1.Enabled = value; }
        }
        private int iDataType = 0;
        /// <summary>
        /// 数据类型:0字符,1整数,2数值,3日期
        /// </summary>
        public int DataType
        {
            get { return iDataType; }
            // Integer and decimal types align right. ArrangeControls runs because the calendar
            // button is shown only for type 3.
            set { iDataType = value; myTextBox1.baseTextBox1.TextAlign = (value == 1 || value == 2) ? HorizontalAlignment.Right : HorizontalAlignment.Left; ArrangeControls(); }
        }
        public int MaxLength
        {
            get { return myTextBox1.baseTextBox1.MaxLength; }
            set { myTextBox1.baseTextBox1.MaxLength = value; }
        }
        public char PasswordChar
        {
            get { return myTextBox1.baseTextBox1.PasswordChar; }
            set { myTextBox1.baseTextBox1.PasswordChar = value; }
        }
        public bool Multiline
        {
            get { return myTextBox1.baseTextBox1.Multiline; }
            set { myTextBox1.baseTextBox1.Multiline = value; }
        }
        private bool bHelpButton = false;
        /// <summary>
        /// 显示帮助按钮(日期输入显示日历)
        /// </summary>
        public bool HelpButton
        {
            get { return bHelpButton; }
            set { bHelpButton = value; ArrangeControls(); }
        }
        private bool bHelpButtonEnabled = true;
        public bool HelpButtonEnabled
        {
            get { return bHelpButtonEnabled; }
            set { bHelpButtonEnabled = value; helpButton.Enabled = value && !bReadOnly; }
        }
        /// <summary>
        /// 默认值,NewDateTime为操作日期,OperationUserCode、OperationUserName、OperationCompanyID为登录信息
        /// </summary>
        public string DefaultValue = string.Empty;
        /// <summary>
        /// 校验结果,空为通过;文本改变时清空
        /// </summary>
        public string ValidityValue = string.Empty;
        /// <summary>
        /// 不允许为空
        /// </summary>
        public bool NotAllowEmpty = false;
        /// <summary>
        /// 条件字段名和比较方式
        /// </summary>
        public string FieldName = string.Empty;
        public int QueryConnectionType = 0;
        /// <summary>
        /// 回车后移到的控件名称
        /// </summary>
        public string MoveFocus = string.Empty;
        /// <summary>
        /// 错误提示中使用的名称
        /// </summary>
        public string ErrorMessageName = string.Empty;
        public bool ShowValidityMessage = true;
        public int IntLength = 12;
        public int DecimalLength = 2;
        public Color BorderColor = Color.Empty;
        public new ButtonBorderStyle BorderStyle = ButtonBorderStyle.Solid;
        public string ConsultCode = string.Empty;
        public object ConsultParameter = null;
        public string ConsultSql = string.Empty;
        public bool CopyData = true;
        public string ExpressionCode = string.Empty;
        public bool InputAllChar = false;
        public bool LabelAlign = true;
        public int MaxLimit = 0;
        public int MinLimit = 0;
        public decimal MaxValue = 0;
        public decimal MinValue = 0;
        public int OperationState = 0;
        public bool Positive = true;
        public string ReferenceFieldName = string.Empty;
        public bool ReferenceMerge = false;
        public bool Resume = true;
        public bool ReturnData = true;
        public bool ReturnNull = false;
        public bool ShowDefaultValue = false;
        public bool StateAdd = false;
        public bool StateUpdate = false;
        public string ValidityCheckCode = string.Empty;
        public object ValidityCheckParameter = null;
        public string ValidityCheckSql = string.Empty;
        public bool ZeroClear = true;
        #endregion

        #region 方法
        /// <summary>
        /// 恢复默认值
        /// </summary>
        public void ResumeDefaultValue()
        {
            // Goes through TextBoxText, so restoring a default value does not count as a user
            // edit.
            TextBoxText = GetDefaultValue(DefaultValue, iDataType);
        }
        /// <summary>
        /// 解释默认值
        /// </summary>
        public static string GetDefaultValue(string sDefaultValue, int iDataType)
        {
            // Keywords are replaced by values from StaticVariable, with NewDateTime formatted as
            // yyyy-MM-dd. Any other text is used as written, e.g. "0" stays "0", and null gives an
            // empty string.
            switch (sDefaultValue)
            {
                case "NewDateTime": return StaticVariable.NewDateTime.ToString("yyyy-MM-dd");
                case "OperationUserCode": return StaticVariable.OperationUserCode;
                case "OperationUserName": return StaticVariable.OperationUserName;
                case "OperationCompanyID": return StaticVariable.OperationCompanyID;
                case "KjYear": return StaticVariable.KjYear.ToString();
                case "Period": return StaticVariable.Period.ToString();
            }
            return sDefaultValue == null ? string.Empty : sDefaultValue;
        }
        /// <summary>
        /// 按数据类型校验输入,通过时ValidityValue为空
        /// </summary>
        public bool DataValidity()
        {
            // The type checks use the trimmed text, but sCheckedText keeps the untrimmed text so
            // that Leave compares exactly what is in the box.
            string sText = TextBoxText.Trim();
            sCheckedText = TextBoxText;
            ValidityValue = string.Empty;
            if (sText != string.Empty)
            {
                decimal d;
                DateTime t;
                // Numeric types are checked with decimal.TryParse and dates with
                // DateTime.TryParse, both under the current culture. For example, "abc" with
                // DataType 2 sets the numeric message.
                if (iDataType == 1 && !decimal.TryParse(sText, out d) || iDataType == 2 && !decimal.TryParse(sText, out d))
                    ValidityValue = "请输入数值！";
                else if (iDataType == 3 && !DateTime.TryParse(sText, out t))
                    ValidityValue = "请输入正确的日期！";
            }
            else if (NotAllowEmpty)
                ValidityValue = "不允许为空！";
            // Empty text with NotAllowEmpty false passes without any type check.
            return ValidityValue == string.Empty;
        }
        #endregion

        #region 布局和事件
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ArrangeControls();
        }

        private void ArrangeControls()
        {
            if (myTextBox1 == null) return;
            // Example: Width 188, Height 21, a label with LabelWidth 70, HelpButton on and
            // DataType 3 put the text box at x 70 with width 97 and the button at x 167, 21 by 21.
            // The button is square and exists only for dates.
            int iLeft = sLabelText != string.Empty ? iLabelWidth : 0;
            int iButton = bHelpButton && iDataType == 3 ? Height : 0;
            labelText.SetBounds(0, 0, iLeft, Height);
            myTextBox1.SetBounds(iLeft, 0, Math.Max(Width - iLeft - iButton, 10), Height);
            helpButton.Visible = iButton > 0;
            helpButton.SetBounds(Width - iButton, 0, iButton, Height);
        }

        private void baseTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (TextBoxKeyDown != null) TextBoxKeyDown(this, e);
            // Handlers run first and see the key before focus moves. Multiline boxes keep Enter
            // for new lines.
            if (e.KeyCode == Keys.Enter && !Multiline)
            {
                Form f = FindForm();
                // A named target is looked up only when MoveFocus is set and the control is on a
                // form. Otherwise focus goes to the next tab stop inside Parent, wrapping around
                // after the last one.
                Control c = MoveFocus == string.Empty || f == null ? null : CommonFunction.FindControl(f, MoveFocus);
                if (c != null) c.Focus();
                else if (Parent != null) Parent.SelectNextControl(this, true, true, true, true);
            }
        }

        private void baseTextBox1_TextChanged(object sender, EventArgs e)
        {
            bTextChanged = true;
            // 校验结果属于原来的文本
            ValidityValue = string.Empty;
            // Raises this control's own TextChanged, so subscribers to MyInputText are told about
            // typing in the inner box.
            OnTextChanged(e);
        }

        private void baseTextBox1_Leave(object sender, EventArgs e)
        {
            // 已校验过的文本不再提示:Mono在提示框关闭、窗体重新激活时又对文本框发生Leave
            if (TextBoxText != sCheckedText && !DataValidity() && TextBoxText.Trim() != string.Empty && ShowValidityMessage)
            {
                // The condition short-circuits: DataValidity runs only when the text differs from
                // sCheckedText, and a message appears only for non-empty text. A required field
                // left empty therefore sets ValidityValue without showing a message. The message
                // starts with ErrorMessageName, or with the label text when ErrorMessageName is
                // empty.
                MessageWindow.Show((ErrorMessageName != string.Empty ? ErrorMessageName : sLabelText) + ValidityValue, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // 点击别的控件而离开时,提示框收走了鼠标抬起,那个控件之后才捕获鼠标:放开,下一次点击才能到达
                Form f = FindForm();
                // BeginInvoke delays the release until the message loop runs after the message box
                // has closed.
                if (f != null) f.BeginInvoke(new MethodInvoker(delegate { ReleaseCapture(f); }));
            }
            // Raised once per edit, after validation. The flag is cleared before the handler runs,
            // so a handler that moves focus again does not raise the event a second time.
            if (bTextChanged)
            {
                bTextChanged = false;
                if (TextChangedLeave != null) TextChangedLeave(this, e);
            }
        }

        private static void ReleaseCapture(Control c)
        {
            // Clears capture on this control and on every descendant, so whichever child holds the
            // mouse is released.
            c.Capture = false;
            foreach (Control child in c.Controls) ReleaseCapture(child);
        }

        private void baseTextBox1_GotFocus(object sender, EventArgs e)
        {
            // Relays the inner box's focus to this control's own GotFocus event.
            OnGotFocus(e);
        }

        /// <summary>
        /// 日期输入:弹出日历
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            Form f = FindForm();
            // The calendar is placed on the form so it can overlap other controls. Without a form,
            // or while read-only, nothing opens.
            if (f == null || bReadOnly) return;
            // Created once and reused; its handlers are attached only at creation.
            if (calendar == null)
            {
                calendar = new MonthCalendar();
                calendar.MaxSelectionCount = 1;
                calendar.DateSelected += new DateRangeEventHandler(calendar_DateSelected);
                calendar.Leave += new EventHandler(calendar_Leave);
            }
            DateTime t;
            // Text that does not parse leaves the calendar on its previous date.
            if (DateTime.TryParse(TextBoxText, out t)) calendar.SetDate(t);
            // The point just below the text box's left edge, converted from this control's
            // coordinates to the form's client coordinates.
            Point p = f.PointToClient(PointToScreen(new Point(myTextBox1.Left, Height)));
            calendar.Location = p;
            f.Controls.Add(calendar);
            calendar.BringToFront();
            calendar.Focus();
        }

        private void calendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            TextBoxText = e.Start.ToString("yyyy-MM-dd");
            // Set after TextBoxText, whose setter clears the flag, so a calendar pick counts as a
            // user edit and TextChangedLeave fires on the next Leave.
            bTextChanged = true;
            // Removes the calendar before focus returns to the text box.
            calendar_Leave(sender, e);
            myTextBox1.baseTextBox1.Focus();
        }

        private void calendar_Leave(object sender, EventArgs e)
        {
            // Removing the calendar from its parent hides it; the same instance stays available
            // for the next click.
            if (calendar.Parent != null) calendar.Parent.Controls.Remove(calendar);
        }
        #endregion
    }
}
