/*
 * Shows a maximized list of projects, with rows filled by query members of the FrmList base form.
 * From there it opens separate list forms for purchasing, contract, payment and stock documents of
 * a project. On load the form either runs the stored query at once or first asks for conditions in
 * a Prj_ProjectQc dialog, and the Query and Refresh buttons use the same QueryButtonOperation
 * path. Clicking a grid row stores that row's ProjectCode in _sProjectNode. Every menu handler and
 * the Details button then pass that stored value, not the current row, to the form they open, so a
 * document list shows the project last clicked, or an empty code if no such click has happened
 * yet.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;

using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Prj
{
    public class Prj_ProjectList : ZENLEREX.Win.Frm.FrmList
    {
        private ToolBarButton ExitButton;
        private ToolBarButton RefreshButton;
        private ToolBarButton SysHelpButton;
        /// <summary>
        /// Separator between the query buttons and Help/Exit; it gets no Tag, so
        /// toolBarBase_ButtonClick ignores it.
        /// </summary>
        private ToolBarButton toolBarButton4;
        private ToolBarButton QueryButton;
        private ToolBarButton XiangXButton;
        /// <summary>
        /// Drop-down attached to XiangXButton in InitializeComponent; menuItem8 and menuItem9 in it
        /// only hold submenus and have no Click handler of their own.
        /// </summary>
        private ContextMenu ArryMenu;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem menuItem10;
        private MenuItem menuItem11;
        private MenuItem menuItem12;
        private MenuItem menuItem13;
        private MenuItem menuItem14;
        /// <summary>
        /// Released in Dispose, but InitializeComponent never assigns it, so it stays null here.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        #region 构造函数与析构函数

        string _GridCode = string.Empty;
        /// <summary>
        /// Plain string storage with designer metadata; the setter does no checking, so null can be
        /// stored.
        /// </summary>
        [Description("网格编码"), Category("新增")]
        public string GridCode
        {
            get { return _GridCode; }
            set { _GridCode = value; }
        }

        string _GroupInputCode = string.Empty;
        [Description("录入分组编码"), Category("新增")]
        public string GroupInputCode
        {
            get { return _GroupInputCode; }
            set { _GroupInputCode = value; }
        }

        string _MainFormatSortCode = string.Empty;
        [Description("主档案格式类别编码"), Category("新增")]
        public string MainFormatSortCode
        {
            get { return _MainFormatSortCode; }
            set { _MainFormatSortCode = value; }
        }

        /// <summary>
        /// Project code captured by gridQuery1_Click; starts empty and keeps its old value when a
        /// later clicked row has an empty code.
        /// </summary>
        string _sProjectNode = string.Empty;

        /// <summary>
        /// Only builds the controls; the first query is started by the Load handler.
        /// </summary>
        public Prj_ProjectList()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The null check matters because components is never created in this class.
            if (disposing == true && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// With bShowDialog true it opens the condition dialog. If that leaves QueryCondition null,
        /// it returns with no query and the old condition kept; otherwise it copies the condition
        /// into the form, passes TitleBar and the dialog's TitleCondition to
        /// CommonProcess.BrowseRowData, then queries. With false it reruns the condition already
        /// held, and does nothing while that is null, e.g. Refresh before any accepted query.
        /// </summary>
        void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog)
            {
                Prj_ProjectQc Prj_ProjectQc = new Prj_ProjectQc();
                Prj_ProjectQc.ShowDialog();

                if (Prj_ProjectQc.QueryCondition != null)
                {
                    this.QueryCondition = Prj_ProjectQc.QueryCondition;
                    ZENLEREX.Win.Frm.CommonProcess commonProcess = new CommonProcess();
                    commonProcess.BrowseRowData(this.TitleBar, "QueryCondition", Prj_ProjectQc.TitleCondition);
                }
                else
                {
                    return;
                }


            }

            if (this.QueryCondition != null)
                this.QueryOperation();
        }

        //详细分配
        void XiangXAllotOperation()
        {
            // Same guard as the menu handlers: with one fixed row (Fixed = 1), an empty grid
            // (Count 1) or Row 0, the header row, returns silently.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            // A Row below Fixed - 1 falls to the message instead, e.g. Row -1 with Fixed 1 when
            // nothing is selected: -1 > 0 is false.
            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                // Opens the same Prj_CgPlanList as the purchase plan menu item, with the code from
                // the last grid click.
                Prj_CgPlanList fm = new Prj_CgPlanList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #region 初始化
        /// <summary>
        /// The Tag strings set here are the keys toolBarBase_ButtonClick switches on, so renaming a
        /// Tag without its case label disconnects that button. It also sets
        /// ServerQueryOperationObjectCode, QueryReturnTableName and InputControlsStylesCode on the
        /// base form and hooks Load, KeyDown and the grid Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Prj_ProjectList));
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.XiangXButton = new System.Windows.Forms.ToolBarButton();
            this.ArryMenu = new System.Windows.Forms.ContextMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Click += new System.EventHandler(this.gridQuery1_Click);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.QueryButton,
            this.XiangXButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "录入查询条件";
            // 
            // XiangXButton
            // 
            this.XiangXButton.DropDownMenu = this.ArryMenu;
            this.XiangXButton.ImageIndex = 12;
            this.XiangXButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.XiangXButton.Tag = "XiangXButton";
            this.XiangXButton.Text = "详细";
            // 
            // ArryMenu
            // 
            this.ArryMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem1,
            this.menuItem5,
            this.menuItem6,
            this.menuItem7,
            this.menuItem8,
            this.menuItem9,
            this.menuItem10});
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "采购计划";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "采购发票";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "工程合同";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "用料计划";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            this.menuItem5.Text = "采购订单";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 5;
            this.menuItem6.Text = "付款";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 6;
            this.menuItem7.Text = "应付票据";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 7;
            this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem11,
            this.menuItem12});
            this.menuItem8.Text = "入库";
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 8;
            this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem13,
            this.menuItem14});
            this.menuItem9.Text = "出库";
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 9;
            this.menuItem10.Text = "领料申请";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 0;
            this.menuItem11.Text = "采购入库单列表";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 1;
            this.menuItem12.Text = "其它入库单列表";
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 0;
            this.menuItem13.Text = "生产领料单列表";
            this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 1;
            this.menuItem14.Text = "其它出库单列表";
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // Prj_ProjectList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Prj_ProjectList";
            this.Name = "Prj_ProjectList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Prj_ProjectList_Query";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prj_ProjectList_KeyDown);
            this.Load += new System.EventHandler(this.Prj_ProjectList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
        #endregion

        #region 事件及处理方法
        //工具栏按钮响应
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons without a Tag, such as the separator, do nothing.
            if (e.Button.Tag == null)
                return;

            switch (e.Button.Tag.ToString())
            {
                case "QueryButton"://查询
                    // Query asks for new conditions; Refresh below passes false and reruns the
                    // ones already held.
                    this.QueryButtonOperation(true);
                    break;
                case "XiangXButton"://详细
                    // Clicking the main part of the drop-down button acts like the purchase plan
                    // menu item.
                    this.XiangXAllotOperation();
                    break;
                case "RefreshButton"://刷新
                    this.QueryButtonOperation(false);
                    break;
                case "SysHelpButton":
                    // Help is delivered as an F1 keystroke to the active window rather than
                    // handled here.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
            }
        }

        //ESC退出
        private void Prj_ProjectList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Escape closes the form like the Exit button; other keys are left alone.
                case Keys.Escape:
                    this.Close();
                    break;
            }
        }

        //缺省查询
        private void Prj_ProjectList_Load(object sender, System.EventArgs e)
        {
            // When ShowFormQuery is true the held conditions are queried at once and the dialog is
            // skipped; otherwise the user must enter conditions first, and if the dialog yields no
            // condition the grid gets no query.
            if (this.ShowFormQuery == true)
                this.QueryButtonOperation(false);

            if (this.ShowFormQuery == true)
                return;

            this.QueryButtonOperation(true);
        }
        #endregion
        /// <summary>
        /// Records the ProjectCode of the selected row for the handlers that open document lists.
        /// It reads RowSel, the end row of the selection, not Row, which the menu guards check.
        /// </summary>
        private void gridQuery1_Click(object sender, System.EventArgs e)
        {
            bool isfirst = false;
            // Returns on a grid with only fixed rows or no rows, and below when no column is named
            // ProjectCode.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Rows.Count == 0)
                return;

            int nModalRNum = this.gridQuery1.RowSel;

            if (this.gridQuery1.Cols["ProjectCode"] == null)
                return;

            if (this.gridQuery1.Rows[nModalRNum]["ProjectCode"] != null)
            {
                isfirst = true;
                string ProjectNodeCode = string.Empty;
                // An empty code leaves _sProjectNode unchanged: clicking a row with code A, then a
                // row with "", keeps A.
                if (this.gridQuery1.Rows[nModalRNum]["ProjectCode"] != null && this.gridQuery1.Rows[nModalRNum]["ProjectCode"].ToString() != "")
                {
                    ProjectNodeCode = this.gridQuery1.Rows[nModalRNum]["ProjectCode"].ToString();
                    _sProjectNode = ProjectNodeCode;
                }

            }
            else
            {
                // isfirst is still false on this path, so a null cell always brings up the
                // message.
                if (!isfirst)
                    MessageWindow.Show("请先选中需要查看的项目！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //采购计划
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // Guard against an empty grid or the header row being current; see
            // XiangXAllotOperation for the cases.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                // ProjectValue carries the stored code; ProjectCode gets the literal name
                // "ProjectCode", the same column name gridQuery1_Click reads.
                Prj_CgPlanList fm = new Prj_CgPlanList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                // Show is non-modal, so several document lists can stay open, each with the code
                // it was given at opening.
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //采购发票
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            // Same guard and _sProjectNode hand-off as menuItem2_Click; only the opened form type
            // differs.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                // The purchase invoice list receives the last clicked code, not necessarily the
                // current row's.
                Prj_CgInvoiceList fm = new Prj_CgInvoiceList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //采购订单
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            // Same pattern as menuItem2_Click, opening the purchase order list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_CgOrderList fm = new Prj_CgOrderList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //工程合同
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            // Same guard; the project contract list gets the stored code.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                // The new form is opened each time, so repeated clicks open repeated windows.
                Prj_PContractList fm = new Prj_PContractList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //付款
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            // Same guard and hand-off; opens the payment bill list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_ApPayBillList fm = new Prj_ApPayBillList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //应付票据
        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            // Same guard and hand-off; opens the payable note list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_ApNoteList fm = new Prj_ApNoteList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //领料申请
        private void menuItem10_Click(object sender, System.EventArgs e)
        {
            // Same pattern, opening the material requisition list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_PPMateOutList fm = new Prj_PPMateOutList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //采购入库单列表
        private void menuItem11_Click(object sender, System.EventArgs e)
        {
            // Reached from the submenu of menuItem8; same guard and hand-off, opening the purchase
            // stock-in list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_KfStockInBillList fm = new Prj_KfStockInBillList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }

        //其它入库单列表
        private void menuItem12_Click(object sender, EventArgs e)
        {
            // Second item under menuItem8; same pattern for the other stock-in list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_KfOtherInBillList fm = new Prj_KfOtherInBillList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }

        //生产领料单
        private void menuItem13_Click(object sender, EventArgs e)
        {
            // Reached from the submenu of menuItem9; same pattern for the production material-out
            // list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_KfMaterialOutBillList fm = new Prj_KfMaterialOutBillList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //其它出库单列表
        private void menuItem14_Click(object sender, System.EventArgs e)
        {
            // Second item under menuItem9; same pattern for the other stock-out list.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_KfOtherOutBillList fm = new Prj_KfOtherOutBillList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
        //用料计划
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            // Same guard and hand-off, opening the material usage plan list; the value is whatever
            // the last grid click stored.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1))
                return;

            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
            {
                Prj_PPOtherPlanList fm = new Prj_PPOtherPlanList();
                fm.ProjectValue = _sProjectNode;
                fm.ProjectCode = "ProjectCode";
                fm.Show();
            }
            else
            {
                MessageWindow.Show("网格当前行无数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }
    }
}
