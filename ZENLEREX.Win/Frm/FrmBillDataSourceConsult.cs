/*
 * Builds a dialog for picking source rows. The top panel holds condition controls generated from a
 * style code, the bottom bar holds five buttons, and a grid found by name shows the results.
 * Setting InputTextStylesCode generates the conditions. The query button packs their values into a
 * condition table, runs ServerQueryOperationObjectCode through FrmList.Execute, and binds the
 * table named QueryReturnTableName to the grid. Select-all and clear set the grid's check column,
 * and cancel clears SelectData before closing, so a caller reads null as no choice.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 引用来源单据行的对话框:表头是查询条件,查询按钮把结果装入表格GridName,
    /// 勾选行后由派生窗体的确定按钮生成SelectData;取消时SelectData为null
    /// </summary>
    public class FrmBillDataSourceConsult : FrmBase
    {
        public ZENLEREX.Win.UserControl.XPButton OkButton;
        public ZENLEREX.Win.UserControl.XPButton CancelOperationButton;
        public ZENLEREX.Win.UserControl.XPButton QueryButton;
        public ZENLEREX.Win.UserControl.XPButton AllSelectButton;
        public ZENLEREX.Win.UserControl.XPButton AllClearButton;
        private Panel panelHead;
        private Panel panelButton;
        private string sInputTextStylesCode = string.Empty;
        /// <summary>
        /// Name looked up among the form's controls on every access to Grid; the grid object itself
        /// is never stored here.
        /// </summary>
        private string sGridName = "Grid";
        private int iQuoteMergeState = 0;
        public string ServerQueryOperationObjectCode = string.Empty;
        public string QueryReturnTableName = "ReturnTable";
        public string ConsignGridName = string.Empty;
        /// <summary>
        /// 选中的行,没有选定时为null
        /// </summary>
        public DataSet SelectData = null;

        public FrmBillDataSourceConsult()
        {
            panelButton = new Panel();
            panelButton.Dock = DockStyle.Bottom;
            panelButton.Height = 36;
            // Buttons sit 82 pixels apart (75 wide plus a 7-pixel gap), starting 8 pixels in, so
            // the fifth spans 336 to 411.
            AllSelectButton = NewButton("AllSelectButton", "全选(&A)", 8);
            AllClearButton = NewButton("AllClearButton", "全清(&L)", 90);
            QueryButton = NewButton("QueryButton", "查询(&Q)", 172);
            OkButton = NewButton("OkButton", "确定(&O)", 254);
            CancelOperationButton = NewButton("CancelOperationButton", "取消(&C)", 336);
            AllSelectButton.Click += new EventHandler(AllSelectButton_Click);
            AllClearButton.Click += new EventHandler(AllClearButton_Click);
            QueryButton.Click += new EventHandler(QueryButton_Click);
            CancelOperationButton.Click += new EventHandler(CancelOperationButton_Click);
            panelHead = new Panel();
            panelHead.Dock = DockStyle.Top;
            panelHead.Height = 8;
            Controls.Add(panelHead);
            Controls.Add(panelButton);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// 派生窗体的设计器把按钮加到窗体上时,放回按钮栏
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, which raises the Load event, so the buttons are back in the
            // bar before any Load handler sees them.
            panelButton.Controls.AddRange(new Control[] { AllSelectButton, AllClearButton, QueryButton, OkButton, CancelOperationButton });
            base.OnLoad(e);
        }

        private XPButton NewButton(string sName, string sText, int x)
        {
            XPButton b = new XPButton();
            b.Name = sName;
            b.Text = sText;
            // Top 6 and height 24 leave 6 pixels above and below inside the 36-pixel bar.
            b.SetBounds(x, 6, 75, 24);
            panelButton.Controls.Add(b);
            return b;
        }

        #region 属性
        /// <summary>
        /// 外观编码:生成条件控件和表格
        /// </summary>
        public string InputTextStylesCode
        {
            get { return sInputTextStylesCode; }
            set
            {
                sInputTextStylesCode = value;
                // Condition controls are built into panelHead only, not the whole form, then reset
                // to their default values.
                BuildHeadStyles(value, panelHead);
                ResumeInputControls();
            }
        }
        /// <summary>
        /// 表格名称
        /// </summary>
        public string GridName
        {
            get { return sGridName; }
            set { sGridName = value; }
        }
        /// <summary>
        /// 选择列名称
        /// </summary>
        public string SelectColumnName
        {
            get { GridInput g = Grid; return g == null ? string.Empty : g.SelectColumnName; }
            set { GridInput g = Grid; if (g != null) g.SelectColumnName = value; }
        }
        /// <summary>
        /// 引用合并状态:0可以引用
        /// </summary>
        public int QuoteMergeState
        {
            get { return iQuoteMergeState; }
        }
        private GridInput Grid
        {
            // The as cast yields null both when no control has that name and when it is not a
            // GridInput, so every caller here checks for null.
            get { return FindControl(sGridName) as GridInput; }
        }
        #endregion

        /// <summary>
        /// 设置引用合并参数:目标表格和已引用的行
        /// </summary>
        public void SetQuoteMergePara(GridInput gridTarget, DataTable dtAdded, string sKey1, string sKey2, string sKey3)
        {
            iQuoteMergeState = 0;
        }

        /// <summary>
        /// 按条件查询来源行
        /// </summary>
        private void QueryButton_Click(object sender, EventArgs e)
        {
            if (!InputControlsValidity()) return;
            // Rows hold Name and Value from the shared condition table plus the FieldName and
            // QueryConnectionType columns added here, matching the four values passed below in
            // that order.
            DataTable dt = FrmList.NewQueryConditionTable();
            dt.Columns.Add("FieldName", typeof(string));
            dt.Columns.Add("QueryConnectionType", typeof(string));
            foreach (Control c in alInputControl)
            {
                object o = ValueOf(c);
                // Controls without a value, labels and buttons add no condition row.
                if (o == null || c is HLabel || c is XPButton) continue;
                // Dates are sent as yyyy-MM-dd text and other values through ToString; only
                // MyInputText supplies a connection type, every other control sends "0".
                dt.Rows.Add(new object[] { c.Name, o is DateTime ? ((DateTime)o).ToString("yyyy-MM-dd") : o.ToString(), FieldOf(c),
                    c is MyInputText ? ((MyInputText)c).QueryConnectionType.ToString() : "0" });
            }
            DataSet dsReturn;
            // On success the returned table replaces the grid's data; on failure the returned set
            // goes to ShowException and the grid keeps its rows.
            if (FrmList.Execute(ServerQueryOperationObjectCode, new DataTable[] { dt }, out dsReturn))
                Grid.GridDataSource = dsReturn.Tables[QueryReturnTableName];
            else
                FrmList.ShowException(dsReturn);
        }

        private void SelectAll(bool bSelect)
        {
            GridInput g = Grid;
            // Nothing happens without a grid or without a named check column.
            if (g == null || g.SelectColumnName == string.Empty) return;
            // Only data rows below the fixed header rows are set: with 1 fixed row and 3 available
            // rows, rows 1 to 3 are checked or cleared.
            for (int r = g.Rows.Fixed; r < g.Rows.Fixed + g.AvailabilityDataRows; r++) g.SetCheck(r, g.Cols[g.SelectColumnName].Index, bSelect);
        }

        private void AllSelectButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        private void AllClearButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        private void CancelOperationButton_Click(object sender, EventArgs e)
        {
            // Cleared before closing so the caller sees null after a cancel even if a selection
            // was made earlier.
            SelectData = null;
            Close();
        }
    }
}
