/*
 * Shows purchase plans from a server-side condition query in a grid and launches the bill window
 * and the batch plan actions from toolbar buttons, drop-down menus and keyboard shortcuts. The
 * mode string must be set before the form loads, because Load reads it once to decide which
 * buttons and grid columns are shown. Each batch action first checks the "Cg_PlanInput_Edit"
 * permission and then collects the PlanMainID/PlanSubID pairs of the ticked rows into a DataTable.
 * It sends that table to the web service under an operation code. On success it opens a follow-up
 * dialog with a copy of the table or shows a message, and on failure it shows the first message of
 * the server's Exception table. Row ticking is kept in the grid's "Select" column, which the click
 * handler and the select-all buttons write and every batch action reads.
 */
using System;
using System.Drawing; 
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm; 


namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_PlanList 的摘要说明。
	/// </summary>
	public class Cg_PlanList : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton ExitButton;  
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary>
		/// Separator that Load hides in both known modes.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton; 
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton AnalyzeButton;
		/// <summary>
		/// Drop-down button. Its own click reaches the toolbar handler with the "SupplyAllotButton"
		/// tag, and its menu offers assigning a supplier or retracting with the "Supplier" object
		/// name.
		/// </summary>
		private System.Windows.Forms.ToolBarButton SupplyAllotButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		/// <summary>
		/// Menu of SupplyAllotButton. Item 0 runs the supplier allotment and item 1 retracts with
		/// "Supplier".
		/// </summary>
		private System.Windows.Forms.ContextMenu ArryMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton qxuanButton;
		private System.Windows.Forms.ToolBarButton qxiaoButton;
		private System.Windows.Forms.ToolBarButton xdaButton;
		private System.Windows.Forms.ToolBarButton fshiButton;
		/// <summary>
		/// Menu of xdaButton. Item 0 runs the release action and item 1 retracts with "Person".
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

//属性
//采购计划状态
private string _sPlanListState = "01"; //01 采购计划制定 02 采购计划处理

/// <summary>
/// Callers should assign sPlanListState after construction and before the form is shown, since only
/// the Load handler applies it.
/// </summary>
public Cg_PlanList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
 
		} 
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on an explicit Dispose, never during
			// finalization, then lets the base form release its own controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_PlanList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.AnalyzeButton = new System.Windows.Forms.ToolBarButton();
			this.SupplyAllotButton = new System.Windows.Forms.ToolBarButton();
			this.ArryMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.qxuanButton = new System.Windows.Forms.ToolBarButton();
			this.qxiaoButton = new System.Windows.Forms.ToolBarButton();
			this.xdaButton = new System.Windows.Forms.ToolBarButton();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.fshiButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 1;
			this.gridQuery1.Rows.DefaultSize = 18;
			this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
			this.gridQuery1.Click += new System.EventHandler(this.gridBaseSetQuery_Click);
			this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.BrowseButton,
																							this.CopyButton,
																							this.AddButton,
																							this.toolBarButton5,
																							this.qxuanButton,
																							this.qxiaoButton,
																							this.toolBarButton1,
																							this.xdaButton,
																							this.fshiButton,
																							this.AnalyzeButton,
																							this.SupplyAllotButton,
																							this.toolBarButton4,
																							this.QueryButton,
																							this.RefreshButton,
																							this.toolBarButton2,
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			// 
			// CopyButton
			// 
			this.CopyButton.ImageIndex = 7;
			this.CopyButton.Tag = "CopyButton";
			this.CopyButton.Text = "复制";
			this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.AddButton.ToolTipText = "新增一张单据(F5)";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Pushed = true;
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.ToolTipText = "刷新当前表格内容";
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
			// BrowseButton
			// 
			this.BrowseButton.ImageIndex = 6;
			this.BrowseButton.Tag = "BrowseButton";
			this.BrowseButton.Text = "浏览";
			this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "查询(Ctrl+F)";
			// 
			// AnalyzeButton
			// 
			this.AnalyzeButton.ImageIndex = 12;
			this.AnalyzeButton.Tag = "AnalyzeButton";
			this.AnalyzeButton.Text = "分解";
			// 
			// SupplyAllotButton
			// 
			this.SupplyAllotButton.DropDownMenu = this.ArryMenu;
			this.SupplyAllotButton.ImageIndex = 13;
			this.SupplyAllotButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.SupplyAllotButton.Tag = "SupplyAllotButton";
			this.SupplyAllotButton.Text = "分配";
			this.SupplyAllotButton.ToolTipText = "指定供应商";
			// 
			// ArryMenu
			// 
			this.ArryMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.menuItem3});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "指定供应商";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "收回";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// qxuanButton
			// 
			this.qxuanButton.ImageIndex = 14;
			this.qxuanButton.Tag = "qxuanButton";
			this.qxuanButton.Text = "全选";
			// 
			// qxiaoButton
			// 
			this.qxiaoButton.ImageIndex = 15;
			this.qxiaoButton.Tag = "qxiaoButton";
			this.qxiaoButton.Text = "全消";
			// 
			// xdaButton
			// 
			this.xdaButton.DropDownMenu = this.contextMenu1;
			this.xdaButton.ImageIndex = 16;
			this.xdaButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.xdaButton.Tag = "xdaButton";
			this.xdaButton.Text = "下达";
			this.xdaButton.ToolTipText = "下达采购任务";
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem5,
																						 this.menuItem6});
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "下达";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "收回";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// fshiButton
			// 
			this.fshiButton.ImageIndex = 17;
			this.fshiButton.Tag = "fshiButton";
			this.fshiButton.Text = "方式";
			// 
			// Cg_PlanList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "PlanMainID";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Cg_PlanList";
			this.Name = "Cg_PlanList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Cg_Plan_ConditionQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_PlanList_KeyDown);
			this.Load += new System.EventHandler(this.Cg_PlanList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
//属性
//采购计划状态
public string sPlanListState
{
    // Holds "01" or "02". Load applies it once, and every query dialog opened later receives it
    // again.
    get{return _sPlanListState;}
    // Setting this after Load leaves the visible buttons and columns unchanged but changes what
    // the next query dialog gets.
    set{_sPlanListState = value;}
}

#region "本地辅助函数"
/// <summary>
/// Opens the bill window in state 0 without checking the grid selection. It passes the refreshed
/// row condition and the whole last query result table.
/// </summary>
private void AddRowOperation()
{
    //更新行查询条件
    base.UpdateBrowseRowQueryCondition();

    Cg_PlanBill Cg_PlanBillTemp = new Cg_PlanBill();

    Cg_PlanBillTemp.QueryCondition = this.BrowseRowQueryCondition;
    Cg_PlanBillTemp.QueryData = this.QueryReturnTable;
    Cg_PlanBillTemp.OperationState = 0;
    // Inside an MDI frame the bill opens as a non-blocking child window; otherwise it is modal and
    // this call waits until it closes.
    if (this.MdiParent != null) 
    {
        Cg_PlanBillTemp.MdiParent = this.MdiParent;
        Cg_PlanBillTemp.Show();
    }
    else
    {
        Cg_PlanBillTemp.ShowDialog();
    }
}


/// <summary>
/// Called with state 2 for browse and double-click, and with state 0 and Copy true for copy-add.
/// Both open the bill for the grid's current row.
/// </summary>
private void BrowseRowOperation(int OperationState,bool Copy)
{
    // Stops when the grid has only fixed rows or the cursor sits on the last fixed row. For
    // example, with one fixed row, Row 0 is the header and nothing opens.
    if((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed) || (this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1) ) return;

    // The key column is PlanMainID, set in InitializeComponent. A null or "0" key means the row
    // has no plan behind it.
    if(this.gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode]==null ||
        this.gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0" ) return;

    //更新行查询条件
    base.UpdateBrowseRowQueryCondition();
 
    //实例化制单窗口
    Cg_PlanBill Cg_PlanBillTemp = new Cg_PlanBill();
    // Copy together with state 0 lets the bill start a new document pre-filled from the browsed
    // one.
    Cg_PlanBillTemp.Copy = Copy; 
    Cg_PlanBillTemp.QueryCondition = this.BrowseRowQueryCondition;
    Cg_PlanBillTemp.OperationState = OperationState;
    Cg_PlanBillTemp.QueryData = this.QueryReturnTable;

    if (this.MdiParent != null) 
    {
        Cg_PlanBillTemp.MdiParent = this.MdiParent;
        Cg_PlanBillTemp.Show();
    }
    else
    {
        Cg_PlanBillTemp.ShowDialog();
    }
}

/// <summary>
/// True opens the condition dialog and queries with its result. False is the refresh path, which
/// re-runs the stored condition.
/// </summary>
private void QueryButtonOperation(bool bShowDialog)
{
    if(bShowDialog)
    {
        //实例化查询对话框
        Cg_PlanQc QueryDialog = new Cg_PlanQc();
        // Passes the list mode so the dialog can tailor its condition to plan making or plan
        // processing.
        QueryDialog.sPlanQcState = _sPlanListState;
        QueryDialog.ShowDialog(); 
        // A null condition from the dialog leaves the grid, stored condition and title bar
        // untouched.
        if(QueryDialog.QueryCondition != null)
        {
            //取得传递过来的查询条件，检索表格数据
            this.QueryCondition = QueryDialog.QueryCondition;

            //显示查询标题栏条件字段
            ZENLEREX.Win.Frm.CommonProcess FrmBaseProess = new CommonProcess();
            // Writes the dialog's readable condition text into the title bar field
            // "QueryCondition" so the user sees which filter produced the grid.
            FrmBaseProess.BrowseRowData(this.TitleBar,"QueryCondition",QueryDialog.TitleCondition);

            if(this.QueryCondition != null) this.QueryOperation();
        }
    }
    else
    {
        // Refresh does nothing until a query has succeeded at least once, because QueryCondition
        // starts out null.
        if(this.QueryCondition != null) this.QueryOperation();
    }
}

/// <summary>
/// Supplier allotment. The server checks all ticked plan lines under "Cg_Plan_SupplyAllotCheck",
/// and then a single dialog receives every line at once, whatever the count.
/// </summary>
private void SupplyAllotOperation()
{
    if(!CommonFunction.Security("Cg_PlanInput_Edit")) return;

    bool b = false;
    // An empty grid returns silently, without the "select first" message.
    if((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)) return;

    DataTable dtTemp = new DataTable("SupplyAllotCheck");
    dtTemp.Columns.Add("PlanMainID",Type.GetType("System.String"));
    dtTemp.Columns.Add("PlanSubID", Type.GetType("System.String"));

    for(int i = this.gridQuery1.Rows.Fixed;i < this.gridQuery1.Rows.Count;i++)
    {
        // Evaluated on every pass. A grid without a Select column aborts without any message.
        if(this.gridQuery1.Cols["Select"] == null) return;
        // The cell text is parsed with bool.Parse, so only "True"/"False" in any letter case
        // count. The click handler stores booleans and select-all stores those strings, and any
        // other text would throw FormatException.
        if(this.gridQuery1.Rows[i]["Select"] != null && bool.Parse(this.gridQuery1.Rows[i]["Select"].ToString()))
        {
            b = true;
            string s_PlanMainID = string.Empty;
            string s_PlanSubID = string.Empty;

            // A ticked row with an empty PlanMainID or PlanSubID ends the whole action silently,
            // discarding the rows gathered before it.
            if(this.gridQuery1.Rows[i]["PlanMainID"] != null && this.gridQuery1.Rows[i]["PlanMainID"].ToString() != "")
                s_PlanMainID = this.gridQuery1.Rows[i]["PlanMainID"].ToString();
            else return;
            if (this.gridQuery1.Rows[i]["PlanSubID"] != null && this.gridQuery1.Rows[i]["PlanSubID"].ToString() != "")
                s_PlanSubID = this.gridQuery1.Rows[i]["PlanSubID"].ToString();
            else return;

            dtTemp.Rows.Add(new object[] {s_PlanMainID,s_PlanSubID});
        }
    }

    // b is true once any ticked row was reached. By this point every ticked row also supplied both
    // keys, so dtTemp holds one row per ticked row.
    if(!b)
    {
        MessageWindow.Show("请先选中需要分配的采购计划！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
    }
    else
    {
        if(dtTemp.Rows.Count <= 0) return;

        //设置当前执行操作的对象源
        AccessDataSet ClassMethod = new AccessDataSet();
        // The operation code names the server-side object. The ID table is added as a second table
        // of the request set.
        DataSet DataSetSource =  ClassMethod.CreatInDataSet("Cg_Plan_SupplyAllotCheck");
        DataSetSource.Tables.Add(dtTemp);

        DataSet ReturnData = null;
		
        // Execute reports success as its return value and fills ReturnData by reference with the
        // server's answer, including its Exception table on failure.
        if(StaticVariable.sZENLEREXWebService.Execute(DataSetSource, ref ReturnData))
        {
            if(dtTemp.Rows.Count > 0)
            {
                Cg_SupplyAllotSingle f = new Cg_SupplyAllotSingle();
                // The dialog gets a copy because dtTemp is disposed right after the dialog closes.
                f.SupplyAllotQuery = dtTemp.Copy();
                f.ShowDialog();
            } 
        }
        else
        {
            DataSetSource.Dispose();
            // Shows only the first row of the server's Exception table.
            MessageWindow.Show(ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        if(ReturnData!= null) ReturnData.Dispose();
        if(dtTemp!=null) dtTemp.Dispose();
    }
}
/// <summary>
/// Quantity decomposition. It uses the same gathering and the same server check as allotment, but
/// the multi dialog opens only when exactly one plan line is ticked.
/// </summary>
private void QuqntityAllotOperation()
{
    if(!CommonFunction.Security("Cg_PlanInput_Edit")) return;

    bool b = false;
    if((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)) return;

    DataTable dtTemp = new DataTable("SupplyAllotCheck");
    dtTemp.Columns.Add("PlanMainID",Type.GetType("System.String"));
    dtTemp.Columns.Add("PlanSubID", Type.GetType("System.String"));

    for(int i = this.gridQuery1.Rows.Fixed;i < this.gridQuery1.Rows.Count;i++)
    {
        if(this.gridQuery1.Cols["Select"] == null) return;
        if(this.gridQuery1.Rows[i]["Select"] != null && bool.Parse(this.gridQuery1.Rows[i]["Select"].ToString()))
        {
            b = true;
            string s_PlanMainID = string.Empty;
            string s_PlanSubID = string.Empty;

            if(this.gridQuery1.Rows[i]["PlanMainID"] != null && this.gridQuery1.Rows[i]["PlanMainID"].ToString() != "")
                s_PlanMainID = this.gridQuery1.Rows[i]["PlanMainID"].ToString();
            else return;
            if (this.gridQuery1.Rows[i]["PlanSubID"] != null && this.gridQuery1.Rows[i]["PlanSubID"].ToString() != "")
                s_PlanSubID = this.gridQuery1.Rows[i]["PlanSubID"].ToString();
            else return;

            dtTemp.Rows.Add(new object[] {s_PlanMainID,s_PlanSubID});
        }
    }

    if(!b)
    {
        MessageWindow.Show("请先选中需要分解的采购计划！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
    }
    else
    {
        if(dtTemp.Rows.Count <= 0) return;

        //设置当前执行操作的对象源
        AccessDataSet ClassMethod = new AccessDataSet();
        DataSet DataSetSource =  ClassMethod.CreatInDataSet("Cg_Plan_SupplyAllotCheck");
        DataSetSource.Tables.Add(dtTemp);

        DataSet ReturnData = null;
		
        if(StaticVariable.sZENLEREXWebService.Execute(DataSetSource, ref ReturnData))
        {
            // One ticked line opens the decomposition dialog with a copy of that single row.
            if(dtTemp.Rows.Count == 1)
            {
                Cg_SupplyAllotMulti f = new Cg_SupplyAllotMulti();
                f.SupplyAllotQuery = dtTemp.Copy();
                f.ShowDialog();
            }
            // Two or more ticked lines pass the server check and then produce this error, so the
            // user must untick down to one line.
            if(dtTemp.Rows.Count > 1)
            {
                MessageWindow.Show("只能选中一条分录进行采购计划分解！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
        }
        else
        {
            DataSetSource.Dispose();
            MessageWindow.Show(ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        if(ReturnData!= null) ReturnData.Dispose();
        if(dtTemp!=null) dtTemp.Dispose();
    }
}

/// <summary>
/// Takes back allotted or released plan lines. objectName is "Supplier" from the allot menu or
/// "Person" from the release menu and travels as a one-row BackObject table beside the ID table.
/// </summary>
private void SupplyRetractOperation(string objectName)
{
    if(!CommonFunction.Security("Cg_PlanInput_Edit")) return;

    bool b = false;
    if((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)) return;

    DataTable IDDataTable = new DataTable("ID");
    IDDataTable.Columns.Add("PlanMainID",Type.GetType("System.String"));
    IDDataTable.Columns.Add("PlanSubID", Type.GetType("System.String"));

    DataTable dtBackObject = new DataTable("BackObject");
    dtBackObject.Columns.Add("ObjectName",typeof(string));

    for(int i = this.gridQuery1.Rows.Fixed;i < this.gridQuery1.Rows.Count;i++)
    {
        if(this.gridQuery1.Cols["Select"] == null) return;
        if(this.gridQuery1.Rows[i]["Select"] != null && bool.Parse(this.gridQuery1.Rows[i]["Select"].ToString()))
        {
            b = true;
            string sPlanMainID = string.Empty;
            string sPlanSubID = string.Empty;

            if(this.gridQuery1.Rows[i]["PlanMainID"] != null && this.gridQuery1.Rows[i]["PlanMainID"].ToString() != "")
                sPlanMainID = this.gridQuery1.Rows[i]["PlanMainID"].ToString();
            else return;
            if (this.gridQuery1.Rows[i]["PlanSubID"] != null && this.gridQuery1.Rows[i]["PlanSubID"].ToString() != "")
                sPlanSubID = this.gridQuery1.Rows[i]["PlanSubID"].ToString();
            else return;

            IDDataTable.Rows.Add(new object[]{sPlanMainID,sPlanSubID});
        }
    }

    if(!b)
    {
        MessageWindow.Show("请先选中需要收回的采购计划！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
    }
    else
    {
 
        if(IDDataTable.Rows.Count <= 0) return;

        // Added only after at least one ID row exists, so the request always carries exactly one
        // object name.
        dtBackObject.Rows.Add(new object[]{objectName});
        //设置当前执行操作的对象源
        AccessDataSet ClassMethod = new AccessDataSet();
        DataSet DataSetSource = ClassMethod.CreatInDataSet("Cg_Plan_SupplyRetract");
        DataSetSource.Tables.Add(IDDataTable);
        DataSetSource.Tables.Add(dtBackObject);

        DataSet ReturnData = null;
		
        if(StaticVariable.sZENLEREXWebService.Execute(DataSetSource, ref ReturnData))
        {
            // Retraction opens no dialog. The grid keeps showing the old state until the user
            // refreshes.
            MessageWindow.Show("收回成功！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
            DataSetSource.Dispose();
            MessageWindow.Show(ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        if(ReturnData!= null) ReturnData.Dispose();
        if(IDDataTable!=null) IDDataTable.Dispose();
	
    }
}



#endregion

#region "代码-事件相应"
		/// <summary>
		/// 双击操作代码
		/// </summary>
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
            // Col is negative when no cell is current, for example after a click outside the
            // cells.
            if(this.gridQuery1.Col < 0) return;
            // Double-clicks on the Select column are left to tick handling, so they never open the
            // bill.
            if(this.gridQuery1.Cols[this.gridQuery1.Col].Name != "Select")
            {
                this.BrowseRowOperation(2,false);
            }
		}

		/// <summary>
		/// Toggles the tick of the current row when the Select column is clicked. Ticking requires
		/// a checker, but unticking is always allowed.
		/// </summary>
		private void gridBaseSetQuery_Click(object sender, System.EventArgs e)
		{
            if(this.gridQuery1.Col < 0) return;
            if(this.gridQuery1.Cols[this.gridQuery1.Col].Name == "Select")
            {
                if((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed) || (this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1) ) return;

                // The else below belongs to the inner if, so nothing is toggled when there is no
                // Select column.
                if(this.gridQuery1.Cols["Select"] != null)
                    if(this.gridQuery1.Rows[this.gridQuery1.Row]["Select"] == null || !bool.Parse(this.gridQuery1.Rows[this.gridQuery1.Row]["Select"].ToString()))
                    {
                        // && binds tighter than ||. A row can be ticked when the grid has no
                        // Checker column, or when its Checker cell is non-empty. For example, a
                        // row with an empty Checker stays unticked.
                        if(this.gridQuery1.Cols["Checker"] == null || this.gridQuery1.Rows[this.gridQuery1.Row]["Checker"] != null && this.gridQuery1.Rows[this.gridQuery1.Row]["Checker"].ToString() != "")
                            this.gridQuery1.Rows[this.gridQuery1.Row]["Select"] = true;
                    }
                    else
                        this.gridQuery1.Rows[this.gridQuery1.Row]["Select"] = false;
            }
		}

		/// <summary>
		/// Buttons are told apart by their Tag string. Separators carry no Tag and return at once.
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            if(e.Button.Tag == null) return;

            // Only Copy and Add are permission-checked here. The batch actions check the
            // permission themselves.
            if(!SecurityOperation(sender,e.Button.Tag.ToString())) return;
			switch(e.Button.Tag.ToString())
			{
				case "CopyButton" :
                    //复制新增 制单窗口  
                    this.BrowseRowOperation(0,true);
                    break;

                case "AddButton" :
                    //新增 制单窗口
                    this.AddRowOperation();
                    break;

                case "BrowseButton" :
                    //浏览 制单窗口
                    this.BrowseRowOperation(2,false);
                    break;
 
                case "RefreshButton" :
                    //刷新表格 执行表格刷新
                    this.QueryButtonOperation(false);
                    break; 

                case "SysHelpButton" :
                    //界面帮助
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;

                case "SupplyAllotButton" :
                    //分配
                    this.SupplyAllotOperation(); 
                    break;

                case "AnalyzeButton" :
                    //分解
                    this.QuqntityAllotOperation();
                    break;

                case "ExitButton" :
                    //退出
                    this.Close();
                    break;
                case "QueryButton" :
                    //查询
                    this.QueryButtonOperation(true);
                    break;
                case "qxuanButton":
                    //全选
                    if(this.gridQuery1.Row >= this.gridQuery1.Rows.Fixed)
                        this.Select_ReCall_All(true);
                    break;
                case "qxiaoButton":
                    //全消
                    if(this.gridQuery1.Row >= this.gridQuery1.Rows.Fixed)
                        this.Select_ReCall_All(false);
                    break;
                // The button body opens the release dialog. Its drop-down offers release or
                // retract.
                case "xdaButton" :
                    this.PlanXiadaOperation();
                    break;
                case "fshiButton":
                    this.StockModeOperation();
                    break;
			}
		}

        /// <summary>
        /// True ticks every data row except those without a plan key, and false clears the whole
        /// column. Unlike the click handler, it ignores the Checker column.
        /// </summary>
        private void Select_ReCall_All(bool OperType)
        {
            for(int i = this.gridQuery1.Rows.Fixed;i < this.gridQuery1.Rows.Count;i++)
                if(OperType)//全选
                {
                    // Stored as strings that bool.Parse accepts, and then overwritten with "False"
                    // for rows whose key is null or "0".
                    this.gridQuery1[i,"Select"] = "True";
                    if(this.gridQuery1[i,this.BrowseQueryConditionColmnsCode]==null ||
                        this.gridQuery1[i,this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0" )
                        this.gridQuery1[i,"Select"] = "False";
                }
                else//全消
                {
                    // null counts as unticked for every reader of the Select column, since each
                    // one tests for null before parsing.
                    this.gridQuery1[i,"Select"] = null;
                }
        }


		/// <summary>
		/// Sends the ticked lines to "Cg_Plan_XDStockModeCheck" and, on success, opens the
		/// purchase-mode dialog with a copy of them.
		/// </summary>
		private void StockModeOperation()
		{
			if(!CommonFunction.Security("Cg_PlanInput_Edit")) return;

			bool b = false;
			if((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)) return;

			DataTable dtTemp = new DataTable("SupplyAllotCheck");
			// Columns added by name alone default to string, which matches the typed columns in
			// the other actions.
			dtTemp.Columns.Add("PlanMainID");
			dtTemp.Columns.Add("PlanSubID");

			for(int i = this.gridQuery1.Rows.Fixed;i < this.gridQuery1.Rows.Count;i++)
			{
				if(this.gridQuery1.Cols["Select"] == null) return;
				if(this.gridQuery1.Rows[i]["Select"] != null && bool.Parse(this.gridQuery1.Rows[i]["Select"].ToString()))
				{
					b = true;
					string s_PlanMainID = string.Empty;
					string s_PlanSubID = string.Empty;

					if(this.gridQuery1.Rows[i]["PlanMainID"] != null && this.gridQuery1.Rows[i]["PlanMainID"].ToString() != "")
						s_PlanMainID = this.gridQuery1.Rows[i]["PlanMainID"].ToString();
					else 
						return;
					if (this.gridQuery1.Rows[i]["PlanSubID"] != null && this.gridQuery1.Rows[i]["PlanSubID"].ToString() != "")
						s_PlanSubID = this.gridQuery1.Rows[i]["PlanSubID"].ToString();
					else 
						return;

					dtTemp.Rows.Add(new object[] {s_PlanMainID,s_PlanSubID});
				}
			}

			if(!b)
				MessageWindow.Show("请先选中采购计划！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				if(dtTemp.Rows.Count <= 0) return;

				//设置当前执行操作的对象源
				AccessDataSet ClassMethod = new AccessDataSet();
				DataSet DataSetSource =  ClassMethod.CreatInDataSet("Cg_Plan_XDStockModeCheck");
				DataSetSource.Tables.Add(dtTemp);

				DataSet ReturnData = null;
		
				if(StaticVariable.sZENLEREXWebService.Execute(DataSetSource, ref ReturnData))
				{
					if(dtTemp.Rows.Count > 0)
					{
						Cg_PlanStockMode f = new Cg_PlanStockMode();
						f.TransDataQuery = dtTemp.Copy();
						f.ShowDialog();
					} 
				}
				else
				{
					DataSetSource.Dispose();
					MessageWindow.Show(ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				
				if(ReturnData!= null) ReturnData.Dispose();
				if(dtTemp!=null) dtTemp.Dispose();
			}
		}


		/// <summary>
		/// Release. It shares the check code with StockModeOperation, and on success the release
		/// dialog receives a copy of the ticked lines.
		/// </summary>
		private void PlanXiadaOperation()
		{
			if(!CommonFunction.Security("Cg_PlanInput_Edit")) return;

			bool b = false;
			if((this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)) return;

			DataTable dtTemp = new DataTable("SupplyAllotCheck");
			dtTemp.Columns.Add("PlanMainID");
			dtTemp.Columns.Add("PlanSubID");

			for(int i = this.gridQuery1.Rows.Fixed;i < this.gridQuery1.Rows.Count;i++)
			{
				if(this.gridQuery1.Cols["Select"] == null) return;
				if(this.gridQuery1.Rows[i]["Select"] != null && bool.Parse(this.gridQuery1.Rows[i]["Select"].ToString()))
				{
					b = true;
					string s_PlanMainID = string.Empty;
					string s_PlanSubID = string.Empty;

					if(this.gridQuery1.Rows[i]["PlanMainID"] != null && this.gridQuery1.Rows[i]["PlanMainID"].ToString() != "")
						s_PlanMainID = this.gridQuery1.Rows[i]["PlanMainID"].ToString();
					else 
						return;
					if (this.gridQuery1.Rows[i]["PlanSubID"] != null && this.gridQuery1.Rows[i]["PlanSubID"].ToString() != "")
						s_PlanSubID = this.gridQuery1.Rows[i]["PlanSubID"].ToString();
					else 
						return;

					dtTemp.Rows.Add(new object[] {s_PlanMainID,s_PlanSubID});
				}
			}

			if(!b)
				MessageWindow.Show("请先选中需要下达的采购计划！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				if(dtTemp.Rows.Count <= 0) return;

				//设置当前执行操作的对象源
				AccessDataSet ClassMethod = new AccessDataSet();
				DataSet DataSetSource =  ClassMethod.CreatInDataSet("Cg_Plan_XDStockModeCheck");
				DataSetSource.Tables.Add(dtTemp);

				DataSet ReturnData = null;
		
				if(StaticVariable.sZENLEREXWebService.Execute(DataSetSource, ref ReturnData))
				{
					if(dtTemp.Rows.Count > 0)
					{
						Cg_PlanXiada f = new Cg_PlanXiada();
						f.PlanXiadaQuery = dtTemp.Copy();
						f.ShowDialog();
					} 
				}
				else
				{
					DataSetSource.Dispose();
					MessageWindow.Show(ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				if(ReturnData!= null) ReturnData.Dispose();
				if(dtTemp!=null) dtTemp.Dispose();
			}
		}

        /// <summary>
        /// Keyboard twins of toolbar buttons. They are gated by each button's Enabled flag rather
        /// than its visibility.
        /// </summary>
        private void Cg_PlanList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case System.Windows.Forms.Keys.F5://录入数据
                    if(AddButton.Enabled)
                    {
                        // Same permission check as the Add toolbar button, since the Tag is
                        // "AddButton".
                        if(!SecurityOperation(sender,AddButton.Tag.ToString())) return;
                        this.AddRowOperation();
                    }
					break;
				case System.Windows.Forms.Keys.F : //查询
                    // Ctrl+F opens the query dialog, gated by the Browse button's Enabled flag.
                    if ( (ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if(this.BrowseButton.Enabled)
                            this.QueryButtonOperation(true);
                    }
					break;
                case System.Windows.Forms.Keys.C://复制新增 执行表格查询
                    if ( (ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if(CopyButton.Enabled)
                        {
                            // Ctrl+C copy-add repeats the CopyButton path, including its
                            // permission check.
                            if(!SecurityOperation(sender,CopyButton.Tag.ToString())) return;
                            this.BrowseRowOperation(0,true);
                        }
                    }
                    break;
			} 
		}

        /// <summary>
        /// Returns false only when the user lacks "Cg_PlanInput_Edit" for Copy or Add. An empty key
        /// and every other tag pass.
        /// </summary>
        private bool SecurityOperation(object sender,string KeyString)
        {
            if(KeyString =="") return true;
			string sOperationName = "Cg_PlanInput_Edit";
            //编辑窗口功能权限检查
                switch(KeyString)
                {
                    case "CopyButton" :
                        //复制新增
                        return ZENLEREX.Win.Common.CommonFunction.Security(sOperationName);

                    case "AddButton" :
                        //新增
                        return ZENLEREX.Win.Common.CommonFunction.Security(sOperationName);

                    default:
                        return true;
                }
        }

        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            this.PlanXiadaOperation();
        }

        private void menuItem1_Click_1(object sender, System.EventArgs e)
        {
            this.SupplyAllotOperation();
        }

        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            // Retracts lines assigned to a supplier.
            this.SupplyRetractOperation("Supplier");
        }

        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            // Retracts lines released to a person.
            this.SupplyRetractOperation("Person");
        }

        /// <summary>
        /// "01" hides the processing buttons and the Select, SenderName and SendDate columns. "02"
        /// hides Browse, Copy and Add and shows those columns. Any other value leaves every button
        /// visible and keeps the title.
        /// </summary>
        private void Cg_PlanList_Load(object sender, System.EventArgs e)
        {
            switch(_sPlanListState)
            {
                case "01":
                    {
                        this.toolBarButton5.Visible = false;
                        this.qxuanButton.Visible = false;
                        this.qxiaoButton.Visible = false;
                        this.toolBarButton1.Visible = false;
                        this.xdaButton.Visible = false;
                        this.fshiButton.Visible = false;
                        this.AnalyzeButton.Visible = false;
                        this.SupplyAllotButton.Visible = false;
                        this.toolBarButton4.Visible = false;
                        // Hiding Select in mode "01" leaves no visible column to tick, so the
                        // batch actions have no reachable buttons there either.
                        this.gridQuery1.Cols["Select"].Visible = false;
                        this.gridQuery1.Cols["SenderName"].Visible = false;
                        this.gridQuery1.Cols["SendDate"].Visible = false;
                        this.Text = "采购计划列表";
                    }
                    break;
                case "02":
                    {
                        this.BrowseButton.Visible = false;
                        this.CopyButton.Visible = false;
                        this.AddButton.Visible = false;
                        this.toolBarButton5.Visible = false;
                        // Mode "02" shows who released each line and when, next to the tick column
                        // used by the batch actions.
                        this.gridQuery1.Cols["Select"].Visible = true;
                        this.gridQuery1.Cols["SenderName"].Visible = true;
                        this.gridQuery1.Cols["SendDate"].Visible = true;
                        this.Text = "采购计划处理";
                    }
                    break;
            }
        }

#endregion
	}
}
