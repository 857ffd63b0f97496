/*
 * A list form for cash flow adjustment records, with a master grid (gridQuery1) over a detail grid
 * (gridQuery2). On Load, InitAttributeValue sets the server object codes; it must run before any
 * query, because every request is built from those codes. The query button or Ctrl+F opens the
 * condition dialog and keeps its QueryCondition DataSet. QueryOperation copies that DataSet's
 * tables into a request, sends it through the shared web service and binds the returned table to
 * the master grid. Selecting a master row calls ExecuteSubQuery, which fills the detail grid for
 * that row's VoucherMainID. Double-click or the 分配 button opens the edit dialog for the current
 * row.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Data;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 现金流量调整单查询列表
	/// </summary>
	public partial class Cwzz_CashFlowAdjustList : ZENLEREX.Win.Frm.FrmBaseList
	{
        #region 变量

        #region 组件设计
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Master grid. Its current row drives the detail query and the edit dialog, and
        /// Row_Changed writes data-table changes back into it.
        /// </summary>
        public ZENLEREX.Win.UserControl.GridQuery gridQuery1;
        private System.Windows.Forms.ImageList imageListTree;
        #endregion
        /// <summary>
        /// 查询返回表
        /// </summary>
        public System.Data.DataTable QueryReturnTable = null;

        /// <summary>
        /// 浏览查询条件
        /// </summary>
        public DataTable BrowseRowQueryCondition = null;

        /// <summary>
        /// 明细网格
        /// </summary>
        public ZENLEREX.Win.UserControl.GridQuery gridQuery2;
        private System.Windows.Forms.ToolBarButton tbnCheck;
        private System.Windows.Forms.ToolBarButton tbnUnCheck;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton tbnHelp;
        private System.Windows.Forms.ToolBarButton tbnExit;
        /// <summary>
        /// Holds the tables returned by the condition dialog. The refresh button reuses them, and
        /// Dispose releases them.
        /// </summary>
        public DataSet QueryCondition=null;
        /// <summary>
        /// Each table here is copied into the setting request, so the tables stay owned by this
        /// DataSet.
        /// </summary>
        public DataSet SettingCondition = null;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.ToolBarButton tbnQuery;

        /// <summary>
        /// 网格附加查询条件
        /// </summary>
        public System.Data.DataTable GridQueryCondition = null;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private ToolBarButton CashButton;
        private ToolBarButton toolBarButton3;
		#endregion

        public Cwzz_CashFlowAdjustList()
        {
            InitializeComponent();
            //初始化BrowseRowQueryCondition对象
            BrowseRowQueryCondition = new DataTable("QueryCondition");
            BrowseRowQueryCondition.Columns.Add("Name");
            BrowseRowQueryCondition.Columns.Add("Value");
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // QueryCondition is disposed on every Dispose call, while components are disposed only
            // when disposing is true.
            if (QueryCondition != null) 
                QueryCondition.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region 属性
        /// <summary>
        /// 参入客户
        /// </summary>
        [Category("新增"), Description("传入客户编码")]
        public string NeedCusCode
        {
            get { return _NeedCusCode; }
            set { _NeedCusCode = value; }
        }

        /// <summary>
        /// 传入使用日期
        /// </summary>
        [Category("新增"), Description("传入使用日期")]
        public string NeedDate
        {
            get { return _NeedDate; }
            set { _NeedDate = value; }
        }

        /// <summary>
        /// 物料传入
        /// </summary>
        [Category("新增"), Description("传入物料编码")]
        public string MaterialCode
        {
            get { return _MaterialCode; }
            set { _MaterialCode = value; }
        }

        /// <summary>
        /// 控件外观码
        /// </summary>
        [Category("新增"), Description("控件组外观编码")]
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
        }

        private string _NeedCusCode = string.Empty;
        private string _NeedDate = string.Empty;
        private string _MaterialCode = string.Empty;

       

        /// <summary>
        /// 查询返回表名
        /// </summary>
        [Category("新增"), Description("查询返回表名")]
        public string QueryReturnTableName
        {
            get { return _QueryReturnTableName; }
            set { _QueryReturnTableName = value; }
        }

        /// <summary>
        /// 主从关联返回表名
        /// </summary>
        [Category("新增"), Description("分类查询返回表名")]
        public string QuerySortReturnTableName
        {
            get { return _QuerySortReturnTableName; }
            set { _QuerySortReturnTableName = value; }
        }

        /// <summary>
        /// 浏览查询条件列代码
        /// </summary>
        [Category("新增"), Description("浏览查询条件列代码")]
        public string BrowseQueryConditionColmnsCode
        {
            get { return _BrowseQueryConditionColmnsCode; }
            set { _BrowseQueryConditionColmnsCode = value; }
        }

        /// <summary>
        /// 浏览查询条件组合列代码
        /// </summary>
        [Category("新增"), Description("浏览查询条件组合列代码")]
        public string BrowseQueryConditionComColmnsCode
        {
            get { return _BrowseQueryConditionComColmnsCode; }
            set { _BrowseQueryConditionComColmnsCode = value; }
        }

        /// <summary>
        /// 分类查询操作代码
        /// </summary>
        [Category("新增"), Description("Server端进行分类查询操作的对象代码")]
        public string ServerQuerySortOperationObjectCode
        {
            get { return _ServerQuerySortOperationObjectCode; }
            set { _ServerQuerySortOperationObjectCode = value; }
        }
        
        /// <summary>
        /// 查询代码
        /// </summary>
        [Category("新增"), Description("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }

        /// <summary>
        /// Server端删除对象代码
        /// </summary>
        [Category("新增"), Description("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode
        {
            get { return _ServerDelOperationObjectCode; }
            set { _ServerDelOperationObjectCode = value; }
        }
        
        /// <summary>
        /// 网格和网格关系代码
        /// </summary>
        [Category("新增"), Description("网格和网格关系代码")]
        public string GridGridConnectCode
        {
            get { return _GridGridConnectCode; }
            set { _GridGridConnectCode = value; }
        }

        /// <summary>
        /// 网格查询
        /// </summary>
        [Category("新增"), Description("Server端进行网格查询操作的对象代码")]
        public string ServerGridQueryOperationObjectCode
        {
            get { return _ServerGridQueryOperationObjectCode; }
            set { _ServerGridQueryOperationObjectCode = value; }
        }

        /// <summary>
        /// 设置操作对象代码
        /// </summary>
        [Category("新增"), Description("Server端进行设置操作的对象代码")]
        public string ServerSettingOperationObjectCode
        {
            get { return _ServerSettingOperationObjectCode; }
            set { _ServerSettingOperationObjectCode = value; }
        }

        /// <summary>
        /// These defaults only last until Load, where InitAttributeValue overwrites them.
        /// </summary>
        private string _GridGridConnectCode = string.Empty;
        private string _BrowseQueryConditionColmnsCode = string.Empty;
        private string _BrowseQueryConditionComColmnsCode = string.Empty;
        private string _InputControlsStylesCode = string.Empty;
        /// <summary>
        /// Both methods that read a result look up the response table by this name, and
        /// InitAttributeValue sets it to the same value.
        /// </summary>
        private string _QueryReturnTableName = "ReturnTable";
        private string _QuerySortReturnTableName = "ReturnTable";

        private string _ServerQuerySortOperationObjectCode = string.Empty;
        private string _ServerQueryOperationObjectCode = string.Empty;
        private string _ServerDelOperationObjectCode = string.Empty;
        private string _ServerGridQueryOperationObjectCode = string.Empty;
        private string _ServerSettingOperationObjectCode = string.Empty;
        

        /// <summary>
        /// 初始化属性值
        /// </summary>
        private void InitAttributeValue()
        {
            //返回表名
            QueryReturnTableName = "ReturnTable";
            QuerySortReturnTableName = "ReturnTable";
            //关键字及服务对象
            ServerDelOperationObjectCode = "";
            ServerSettingOperationObjectCode = "";
            // QueryOperation sends this code to pick the server object that fills the master grid.
            ServerQueryOperationObjectCode = "Cwzz_CashFlowAdjust_QueryFill";
            ServerQuerySortOperationObjectCode = "";
            //网格服务对象
            ServerGridQueryOperationObjectCode = "Cwzz_CashFlowAdjust_GridQueryCondition";
            //浏览记录条件
            BrowseQueryConditionColmnsCode = "VoucherSubID" ;
            GridGridConnectCode = "VoucherSubID";
            //控件集外观
            InputControlsStylesCode = "Cwzz_CashFlowAdjustList";
        }
        
		#endregion
	
		#region 方法
        /// <summary>
        /// 记录浏览操作
        /// </summary>
        private void BrowseRowOperation(int OperationState,bool Copy)
		{
            // Does nothing when the grid has only header rows, or when the cursor is not on a
            // data row.
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed
                || this.gridQuery1.Row < this.gridQuery1.Rows.Fixed)
                return;
            // The browse condition is refreshed from the current row before the dialog opens.
            UpdateBrowseRowQueryCondition();
            Cwzz_CashFlowAdjustEdit Chang;
            Chang = new Cwzz_CashFlowAdjustEdit();
            // The edit dialog gets the current row's VoucherMainID and CompanyID as text. It is
            // shown modally, so the list waits until it closes.
            Chang.QueryConditionCode = this.gridQuery1.Rows[this.gridQuery1.Row]["VoucherMainID"].ToString();
            Chang.QueryConditionCompanyID = this.gridQuery1.Rows[this.gridQuery1.Row]["CompanyID"].ToString();
            Chang.ShowDialog();
		}

        /// <summary>
        /// 执行子查询操作
        /// </summary>
        public void SubQueryOperation()
        {
            DataSet DSend;
            AccessDataSet DSproduct;
            DataSet DSback;
            DSproduct = new AccessDataSet();
            // The request DataSet is created before the null check below, so it also exists on the
            // early-return path.
            DSend = DSproduct.CreatInDataSet(ServerGridQueryOperationObjectCode);
            if (GridQueryCondition == null)
                return;
            //添加附加查询条件
            if (GridQueryCondition != null)
                DSend.Tables.Add(GridQueryCondition);
            DSback = new DataSet();
            // On failure, the response's "Exception" table supplies the message (first row,
            // "Message" column). On success, the table named by QueryReturnTableName is bound to
            // the detail grid.
            if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(DSend, ref DSback))
            {
                DataTable table;
                table = DSback.Tables[QueryReturnTableName];
                this.gridQuery2.DataInitialize(table);
            }
            else
                ZENLEREX.Win.Common.MessageWindow.Show(DSback.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            //去除附加查询条件
            if (QueryCondition != null)
                DSend.Tables.Remove(GridQueryCondition);
        }

        /// <summary>
        /// 执行网格查询
        /// </summary>
        private void ExecuteSubQuery()
        {
            // The detail grid is cut back to its header rows first. Any early return below
            // therefore leaves it empty, so it never shows details of a previous row.
            this.gridQuery2.Rows.Count = this.gridQuery2.Rows.Fixed;
            //如不存在基础结点，则退出
            if (this.gridQuery1.Row < this.gridQuery1.Rows.Fixed)
                return;
            // The row must have both VoucherMainID and VoucherSubID filled, but only VoucherMainID
            // goes into the condition.
            if (this.gridQuery1[this.gridQuery1.Row, "VoucherMainID"] == null || this.gridQuery1[this.gridQuery1.Row, "VoucherMainID"].ToString() == "")
                return;
            if (this.gridQuery1[this.gridQuery1.Row, "VoucherSubID"] == null || this.gridQuery1[this.gridQuery1.Row, "VoucherSubID"].ToString() == "")
                return;
            if (GridQueryCondition == null)
            {
                GridQueryCondition = new DataTable("GridQueryCondition");
                GridQueryCondition.Columns.Add("Name");
                GridQueryCondition.Columns.Add("Value");
            }
            else
                GridQueryCondition.Clear();
            //为查询条件Copy
            DataTable NewGridQueryCondition;
            DataRow row;
            NewGridQueryCondition = new DataTable("GridQueryCondition");
            NewGridQueryCondition.Columns.Add("Name");
            NewGridQueryCondition.Columns.Add("Value");
            // The condition is a single Name/Value row. If the current row has VoucherMainID X,
            // the server receives Name "VoucherMainID" and Value X.
            row = NewGridQueryCondition.NewRow();
            row["Name"] = "VoucherMainID";
            row["Value"] = this.gridQuery1[this.gridQuery1.Row, "VoucherMainID"];
            NewGridQueryCondition.Rows.Add(row);
            // A new table replaces whatever GridQueryCondition held, so the request never carries
            // rows left from an earlier selection.
            GridQueryCondition = NewGridQueryCondition;
            SubQueryOperation();
        }
         
        /// <summary>
        /// 执行设置条件操作
        /// </summary>
        public void SettingOperation()
        {
            AccessDataSet DSproduct;
            DataSet DSend;
            int i;
            int coun;
            DataTable table;
            DataSet DSback;
            DSproduct = new AccessDataSet();
            DSend = DSproduct.CreatInDataSet(ServerSettingOperationObjectCode);
            //添加设置条件
            if (SettingCondition != null)
            {
                coun = SettingCondition.Tables.Count;
                for (i = 0; i < coun; i++)
                {
                    // Tables are copied because a DataTable can belong to only one DataSet. This
                    // keeps SettingCondition's tables out of DSend, which is disposed at the end.
                    table = SettingCondition.Tables[i].Copy();
                    DSend.Tables.Add(table);
                }
            }
            //执行
            
            DSback = new DataSet();
            // A successful call does nothing further; only a failure shows the server's exception
            // message.
            if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(DSend, ref DSback))
            {
            }
            else
                ZENLEREX.Win.Common.MessageWindow.Show(DSback.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            DSend.Dispose();
        }

        /// <summary>
        /// 查询操作
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            // With true, the dialog runs, and only a non-null QueryCondition from it starts a
            // master query followed by a detail query. With false (refresh), the last condition is
            // re-run on the master grid only; if no query has run yet, nothing happens.
            if (bShowDialog)
            {
                Cwzz_CashFlowAdjustQc QueryForm;
                QueryForm = new Cwzz_CashFlowAdjustQc();
                QueryForm.ShowDialog();
                if (QueryForm.QueryCondition != null)
                {
                    QueryCondition = QueryForm.QueryCondition;
                    QueryOperation();
                    ExecuteSubQuery();
                }
            }
            else if (QueryCondition != null)
                QueryOperation();
        }

        /// <summary>
        /// 执行查询操作
        /// </summary>
        public void QueryOperation()
        {
            AccessDataSet DSproduct;
            DataSet DSend;
            int i;
            int coun;
            DataTable table;
            DataSet DSback;
            DSproduct = new AccessDataSet();
            DSend = DSproduct.CreatInDataSet(ServerQueryOperationObjectCode);
            //添加浏览查询条件
            if (QueryCondition != null)
            {
                coun = QueryCondition.Tables.Count;
                for (i = 0; i < coun; i++)
                {
                    // Copied for the same reason as in SettingOperation: QueryCondition keeps its
                    // tables for later refreshes while DSend is disposed.
                    table = QueryCondition.Tables[i].Copy();
                    DSend.Tables.Add(table);
                }
            }
            //执行

            DSback = new DataSet();
            if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(DSend, ref DSback))
            {
                // Each successful query yields a new table, and the handler is attached to it.
                // Later row edits or additions in that table are then mirrored into the master
                // grid by Row_Changed.
                QueryReturnTable = DSback.Tables[QueryReturnTableName];
                QueryReturnTable.RowChanged += new System.Data.DataRowChangeEventHandler(this.Row_Changed);
                this.gridQuery1.DataInitialize(QueryReturnTable);
                
            }
            else
                ZENLEREX.Win.Common.MessageWindow.Show(DSback.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            DSend.Dispose();
        }

        /// <summary>
        /// 更新查询条件
        /// </summary>
        public void UpdateBrowseRowQueryCondition()
        {
            ZENLEREX.Win.Frm.CommonProcess CommonPro;
            CommonPro = new ZENLEREX.Win.Frm.CommonProcess();
            // CommonProcess fills BrowseRowQueryCondition from the master grid's current row,
            // using the VoucherSubID column code and the combined column code.
            CommonPro.UpdateListBrowseRowQueryCondition(this.gridQuery1, this.BrowseRowQueryCondition, this.BrowseQueryConditionColmnsCode,this.BrowseQueryConditionComColmnsCode);
        }
        
        /// <summary>
        /// 行发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Row_Changed(object sender, System.Data.DataRowChangeEventArgs e)
        {
            // A changed row is handed to CommonProcess with the browse condition, which locates
            // and updates the matching grid row.
            if (e.Action == System.Data.DataRowAction.Change)
            {
                ZENLEREX.Win.Frm.CommonProcess CommonPro;
                CommonPro = new ZENLEREX.Win.Frm.CommonProcess();
                CommonPro.UpdateQueryGridRow(this.gridQuery1, this.BrowseRowQueryCondition, e);
            }
            else if (e.Action == System.Data.DataRowAction.Add)
            {
                int count;
                int coun;
                int cou;
                int i;
                count = this.gridQuery1.Cols.Count;
                cou = this.gridQuery1.Cols.Fixed;
                // An added row gets a new last grid row. For example, with Rows.Count 3 and
                // Cols.Fixed 1 across 5 columns, the count becomes 4 and cells 1 to 4 of row 3 are
                // filled.
                this.gridQuery1.Rows.Count = this.gridQuery1.Rows.Count + 1;
                coun = this.gridQuery1.Rows.Count - 1;
                for (i = cou; i < count; i++)
                {
                    // The grid's column metadata maps each grid column to a data field. DataType 0
                    // stores the field as trimmed text; other types store the raw value.
                    if (this.gridQuery1.Colmns[this.gridQuery1.Cols[i].Name].DataType == 0)
                        this.gridQuery1[coun, i] = e.Row[this.gridQuery1.Colmns[this.gridQuery1.Cols[i].Name].FieldsName].ToString().Trim();
                    else
                        this.gridQuery1[coun, i] = e.Row[this.gridQuery1.Colmns[this.gridQuery1.Cols[i].Name].FieldsName];
                    
                }
                
            }
        }
		#endregion

        #region 事件
        /// <summary>
        /// 窗体加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cwzz_CashFlowAdjustList_Load(object sender, System.EventArgs e)
        {
            // InitAttributeValue runs first, so CommonlyInputInitialize already receives the style
            // code it sets.
            InitAttributeValue();
            this.StateExplain = false;
            //初始化时获取数据配置
            this.CommonlyInputInitialize(InputControlsStylesCode, 0);
            // Integer arithmetic: with a form height of 600 and a toolbar height of 43, the master
            // grid becomes 557/2 + 200 = 478 pixels tall, and the detail grid fills the rest.
            this.gridQuery1.Height=(this.Height-this.toolBarBase.Height)/2+200;
        }

        /// <summary>
        /// 工具栏事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null)
                return;
            // Dispatch uses the Tag strings set in the designer. Tags not listed, such as
            // CheckButton and UnCheckButton, fall through and do nothing.
            switch (e.Button.Tag.ToString())
            {
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;
                case "RefreshButton":
                    QueryButtonOperation(false);
                    break;
                case "CashButton":
                    // Same action as double-clicking a master row: it opens the edit dialog for
                    // that row.
                    BrowseRowOperation(2, false);
                    break;
                case "HelpButton":
                    // Help is raised by sending an F1 keystroke instead of calling a help API
                    // directly.
                    System.Windows.Forms.SendKeys.Send("{F1}");             //帮助
                    break;
                case "ExitButton":
                    this.Close();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 主网格鼠标单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridQuery1_Click(object sender, System.EventArgs e)
        {
            //如基础网格有行，执行子查询
            if (this.gridQuery1.Rows.Count > this.gridQuery1.Rows.Fixed)
                ExecuteSubQuery();
        }

        /// <summary>
        /// 网格数据双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
        {
            BrowseRowOperation(2, false);
        }

        /// <summary>
        /// 窗体按下键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cwzz_CashFlowAdjustList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F://查询
                    // Ctrl+F acts only while the query button is enabled, so disabling that button
                    // also blocks the shortcut.
                    if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control && tbnQuery.Enabled)
                        QueryButtonOperation(true);
                    break;
            }
        }

        /// <summary>
        /// 保存上次选中行
        /// </summary>
        private int CurrentRow;
        
        private void gridQuery1_Leave(object sender, System.EventArgs e)
        {
            // Resetting to 0 makes the next RowColChange skip the detail query while 0 is a header
            // row. Clicking the grid still runs the query.
            CurrentRow = 0;
        }

        /// <summary>
        /// 离开单元格时记录当前行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridQuery1_LeaveCell(object sender, System.EventArgs e)
        {
            // Only data rows are recorded; a header-row position leaves the last recorded row
            // unchanged.
            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed - 1)
                CurrentRow = this.gridQuery1.Row;
        }

        /// <summary>
        /// 行发生变化时执行子查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridQuery1_RowColChange(object sender, EventArgs e)
        {
            // The detail query runs only when the recorded row is a data row and differs from the
            // new current row, so repeated events on the same row do not resend the request.
            if (CurrentRow > this.gridQuery1.Rows.Fixed - 1
                && CurrentRow != this.gridQuery1.Row)
                ExecuteSubQuery();
        }
	}
}
