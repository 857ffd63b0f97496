/*
 * Edits the planned payment schedule of one contract in a grid, and saves each row to the server
 * as soon as its edit is committed. The caller fills the public contract fields before the form
 * loads. Load copies them into named input controls and, when a contract ID is present, queries
 * the existing rows. Each committed row must pass a duplicate-date check and a total-amount check
 * before SaveRow inserts or updates it, and the toolbar handles delete, print, help and exit.
 * Query, insert, update and delete each build a request set with AccessDataSet, call
 * StaticVariable.sZENLEREXWebService.Execute, and read an Exception table when it returns false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;  
using ZENLEREX.Win.Common;
using System.Data;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Prj
{
	/// <summary>
	/// The handlers look up MyInputText controls by the names CompactMainID, CompactCode, Money and
	/// PreMoney and cast them directly. These lookups happen only after CommonlyInputInitialize has
	/// run in Load.
	/// </summary>
	public class Prj_PlanPayment : ZENLEREX.Win.Frm.FrmBaseInput
	{
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.Panel panel2;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set by the caller after construction and before the form is shown. Load copies this into
		/// the CompactMainID control, and a non-empty value triggers the initial query.
		/// </summary>
		public string sPlanCompactMainID = "";
		public string sPlanCompactCode = "";
		/// <summary>
		/// sMoney and sPreMoney end up in controls that RowEditChange reads with decimal.Parse, so
		/// they must hold numeric text in the current culture's format.
		/// </summary>
		public string sMoney = "";
		public string sPreMoney = "";
		/// <summary>
		/// Read only once, in Load, so changing it after the form has loaded does not enable or
		/// disable the grid.
		/// </summary>
		public bool bEnable=true ;
		/// <summary>
		/// Shared between SaveRow and RowEditChange. SaveRow writes the server's error code on a
		/// failed update, and RowEditChange reads it to choose the focus column and then clears it.
		/// </summary>
		string sErrorCode = "";
			
		/// <summary>
		/// Only builds the controls. Data loading waits for the Load event, which gives the caller
		/// time to set the public fields first.
		/// </summary>
		public Prj_PlanPayment()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. Everything else is left to the base
			// form's Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Prj_PlanPayment));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(656, 42);
			this.panel1.TabIndex = 13;
			// 
			// toolBarBase
			// 
			this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.PrintSetButton,
																						   this.PrintButton,
																						   this.PrintViewButton,
																						   this.toolBarButton,
																						   this.DelButton,
																						   this.toolBarButton1,
																						   this.SysHelpButton,
																						   this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
			this.toolBarBase.Divider = false;
			this.toolBarBase.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarBase.DropDownArrows = true;
			this.toolBarBase.ImageList = this.imageListBase;
			this.toolBarBase.Location = new System.Drawing.Point(10, 1);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.ShowToolTips = true;
			this.toolBarBase.Size = new System.Drawing.Size(657, 43);
			this.toolBarBase.TabIndex = 13;
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// PrintSetButton
			// 
			this.PrintSetButton.ImageIndex = 1;
			this.PrintSetButton.Tag = "PrintSetButton";
			this.PrintSetButton.Text = "设置";
			this.PrintSetButton.ToolTipText = "打印设置";
			// 
			// PrintButton
			// 
			this.PrintButton.ImageIndex = 0;
			this.PrintButton.Tag = "PrintButton";
			this.PrintButton.Text = "打印";
			this.PrintButton.ToolTipText = "打印当前表格内容";
			// 
			// PrintViewButton
			// 
			this.PrintViewButton.ImageIndex = 2;
			this.PrintViewButton.Tag = "PrintViewButton";
			this.PrintViewButton.Text = "预览";
			this.PrintViewButton.ToolTipText = "打印预览";
			// 
			// toolBarButton
			// 
			this.toolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
			// imageListBase
			// 
			this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Location = new System.Drawing.Point(0, 80);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 344);
			this.panel2.TabIndex = 17;
			// 
			// gridInputAddRow
			// 
			this.gridInputAddRow.AllowMerging = ((C1.Win.C1FlexGrid.AllowMergingEnum)(5));
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
			this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			this.gridInputAddRow.Colmns = null;
			this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			this.gridInputAddRow.CopyOperation = false;
			this.gridInputAddRow.DataRows = 8;
			this.gridInputAddRow.DataTableName = "";
			this.gridInputAddRow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInputAddRow.FixedRowHeigth = 21;
			this.gridInputAddRow.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridInputAddRow.GridDataSource = null;
			this.gridInputAddRow.GridStylesCode = "";
			this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.gridInputAddRow.Location = new System.Drawing.Point(0, 0);
			this.gridInputAddRow.Name = "gridInputAddRow";
			this.gridInputAddRow.OperationState = 0;
			this.gridInputAddRow.Print = false;
			this.gridInputAddRow.ReferenceDataOperation = false;
			this.gridInputAddRow.Resume = true;
			this.gridInputAddRow.ReturnData = true;
			this.gridInputAddRow.RowHeigth = 21;
			this.gridInputAddRow.Rows.Count = 9;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Size = new System.Drawing.Size(656, 344);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;" +
				"}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:High" +
				"light;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:A" +
				"ppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;For" +
				"eColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1" +
				"{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDar" +
				"k;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubto" +
				"tal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDark" +
				"Dark;ForeColor:White;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			// 
			// Prj_PlanPayment
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "Prj_PlanPayment";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Prj_PlanPayment_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region 自定义属性
		/// <summary>
		/// The properties in this region are plain get/set wrappers over their backing fields. Load
		/// assigns six of them, so values set in the designer for those six are replaced when the
		/// form loads.
		/// </summary>
		string _InputControlsStylesCode = string.Empty;
		[CategoryAttribute("新增"), DescriptionAttribute("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get{ return _InputControlsStylesCode;}
			set{ _InputControlsStylesCode=value;}
		}
		/// <summary>
		/// Names the grid column that holds the server-side row ID. SaveRow and DeleteRowOperation
		/// both decide between their two paths by whether this cell is null.
		/// </summary>
		string _OperationColumnID = string.Empty;
		[CategoryAttribute("新增"), DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get{ return _OperationColumnID;}
			set{ _OperationColumnID=value;}
		}
		string _QueryConditionCode = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码")]
		public string QueryConditionCode
		{
			get{ return _QueryConditionCode;}
			set{ _QueryConditionCode=value;}
		}
		string _QueryConditionName = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称")]
		public string QueryConditionName
		{
			get { return _QueryConditionName;}
			set { _QueryConditionName=value;}
		}
		string _QueryConditionCodeText = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			get {return _QueryConditionCodeText;}
			set {_QueryConditionCodeText=value;}
		}
		string _QueryConditionNameText = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称内容")]
		public string QueryConditionNameText
		{
			get {return _QueryConditionNameText;}
			set {_QueryConditionNameText=value;}
		}
		string _ServerQueryOperationObjectCode = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get {return _ServerQueryOperationObjectCode;}
			set {_ServerQueryOperationObjectCode=value;}
		}
		string _ServerInsertOperationObjectCode = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get {return _ServerInsertOperationObjectCode;}
			set {_ServerInsertOperationObjectCode=value;}
		}
		string _ServerUpdateOperationObjectCode = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get {return _ServerUpdateOperationObjectCode;}
			set {_ServerUpdateOperationObjectCode=value;}
		}
		string _ServerDelOperationObjectCode = string.Empty;
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get {return _ServerDelOperationObjectCode;}
			set {_ServerDelOperationObjectCode=value;}
		}
		#endregion
		#region 自定义方法
        /// <summary>
        /// Server object codes and the key column must be set before CommonlyInputInitialize and
        /// any query or save use them.
        /// </summary>
        private void Prj_PlanPayment_Load(object sender, System.EventArgs e) {
            this.OperationColumnID = "PlanPaymentID";
            this.ServerQueryOperationObjectCode = "Prj_PlanPayment_QueryAll";
            this.ServerInsertOperationObjectCode = "Prj_PlanPayment_Insert";
            this.ServerUpdateOperationObjectCode = "Prj_PlanPayment_Update";
            this.ServerDelOperationObjectCode = "Prj_PlanPayment_Delete";
            this.InputControlsStylesCode = "Prj_PlanPayment";
            // Runs after the server codes are set and before any named input control is looked up
            // or filled.
            base.CommonlyInputInitialize(InputControlsStylesCode, 0);
            ((MyInputText)CommonFunction.FindControl(this, "CompactMainID")).Text = sPlanCompactMainID;
            ((MyInputText)CommonFunction.FindControl(this, "CompactCode")).Text = sPlanCompactCode;
            ((MyInputText)CommonFunction.FindControl(this, "Money")).Text = sMoney;
            ((MyInputText)CommonFunction.FindControl(this, "PreMoney")).Text = sPreMoney;
            
            //填充网格
            MyInputText input = (MyInputText)CommonFunction.FindControl(this, "CompactMainID");
            // The grid is loaded only when a contract ID was supplied. Otherwise it starts empty.
            if (input.TextBoxText.ToString() != "")
            {
                // A new table is built for each query because QueryOperation adds it to the
                // request DataSet. A DataTable can belong to only one DataSet. The table's single
                // column carries the trimmed contract ID.
                DataTable dtQueryCondition = new DataTable("DeptCode");
                dtQueryCondition.Columns.Add("CompactMainID");
                DataRow drQueryCondition = dtQueryCondition.NewRow();
                drQueryCondition["CompactMainID"] = input.TextBoxText.ToString().Trim();
                dtQueryCondition.Rows.Add(drQueryCondition);
                this.QueryOperation(dtQueryCondition);
            }
            // bEnable false makes the grid read-only for this contract.
            if (bEnable==true)
                gridInputAddRow.Enabled = true;
            else
                gridInputAddRow.Enabled = false;
        }
		/// <summary>
		/// Sends the condition table to the server's query object and binds the returned
		/// BaseSetDataTable to the grid. On failure the server's exception message is shown.
		/// </summary>
		public void QueryOperation(DataTable dtCompactMainID)
		{
			AccessDataSet AccessDS = new AccessDataSet();
			// CreatInDataSet builds the request for the given server object code. The caller's
			// condition table is then appended to that request.
			DataSet dsSendData =  AccessDS.CreatInDataSet(ServerQueryOperationObjectCode);//Identity
			dsSendData.Tables.Add(dtCompactMainID);
			DataSet dsReturnData = new DataSet();
			// Execute reports success through its return value and fills dsReturnData through the
			// ref parameter. Both branches read tables from that returned set.
			if(StaticVariable.sZENLEREXWebService.Execute(dsSendData,ref dsReturnData))  
			{
				// Replaces the grid's whole data source with the returned rows.
				this.gridInputAddRow.GridDataSource = dsReturnData.Tables["BaseSetDataTable"];
			}
			else
			{
					MessageWindow.Show(dsReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Button actions are chosen by each button's Tag string, so a Tag renamed in the designer
		/// silently disables its action. Buttons with no Tag, such as the separators, are ignored.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag == null)
				return;
			switch(e.Button.Tag.ToString())
			{
				case "DelButton":
					DeleteRowOperation();
					break;
				case "SysHelpButton":
					// Raises F1 so the same help as the keyboard shortcut opens.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					// The cursor is moved to row 0 and then checked again. The form closes only if
					// the grid actually accepted the move. When a failed save in RowEditChange has
					// set Row back to the edited row, the form stays open.
					gridInputAddRow.Row = 0;
					if (gridInputAddRow.Row == 0)
						this.Close();
					break;
				case "PrintSetButton":
					PrintSetButtonOperation();                
					break;
				case "PrintButton":
					PrintButtonOperation();
					break;
				case "PrintViewButton":
					PrintViewButtonOperation();
					break;
			}
		}
		/// <summary>
		/// The three print helpers pass the same style code to the base form. Preview and print
		/// also pass the grid as the content to output.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(this.InputControlsStylesCode);
		}
		
		private void PrintViewButtonOperation()
		{
			
			base.PrintViewOperation(this.InputControlsStylesCode, gridInputAddRow);
		}
		private void PrintButtonOperation()
		{
			base.PrintOperation(this.InputControlsStylesCode, gridInputAddRow);
			
		}

        /// <summary>
        /// Runs when a row edit is committed. The row is checked for duplicate dates, then for the
        /// amount limit, and only then sent to the server. If either check fails, the message is
        /// shown, the edited row is removed and nothing is saved.
        /// </summary>
        private void gridInputAddRow_RowEditChange(object sender, GridInput.RowChangeEventArgs e) {
            // Copying the contract code and ID into the row first makes them part of the data that
            // GetGridRowData sends in SaveRow.
            this.gridInputAddRow[e.Row, "CompactCode"] = ((MyInputText)CommonFunction.FindControl(this, "CompactCode")).Text;//成品销售合同主表_合同编码
            this.gridInputAddRow[e.Row, "CompactMainID"] = ((MyInputText)CommonFunction.FindControl(this, "CompactMainID")).Text;//成品销售合同主表_主表编号
            
            string sPayDate = "";
            // startRow is the first data row. endRow is exclusive, so the loops cover exactly
            // AvailabilityDataRows rows below the fixed rows.
            int startRow = gridInputAddRow.Rows.Fixed;
            int endRow = gridInputAddRow.AvailabilityDataRows + gridInputAddRow.Rows.Fixed;
            int iRealY = 0;
            
            //日期判重
            for (int pPayDateRow = startRow; pPayDateRow < endRow; pPayDateRow++) {
                if (this.gridInputAddRow[pPayDateRow, "PlanPayDate"] != null) {
                    sPayDate = this.gridInputAddRow[pPayDateRow, "PlanPayDate"].ToString().Trim();
                }
                for (int pPayDateRow2 = startRow; pPayDateRow2 < endRow; pPayDateRow2++) {
                    if (this.gridInputAddRow[pPayDateRow2, "PlanPayDate"] != null && sPayDate == this.gridInputAddRow[pPayDateRow2, "PlanPayDate"].ToString().Trim()) {
                        iRealY += 1;
                    }
                }//end for
            }//end for
            
            // Any total above the number of data rows means at least one date appears more than
            // once.
            if (iRealY > endRow - startRow) {
                MessageWindow.Show("日期不能有重复！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.gridInputAddRow.DelRow(e.Row);
                return;
            }
            
            //金额判断
            decimal dMoney = new decimal(0);//合同金额
            // decimal.Parse throws on empty or non-numeric text, so Money and PreMoney must be
            // filled by the caller before editing.
            dMoney = decimal.Parse(((MyInputText)CommonFunction.FindControl(this, "Money")).Text);
            decimal dPreMoney = new decimal(0); ;//以前已经支付金额
            dPreMoney = decimal.Parse(((MyInputText)CommonFunction.FindControl(this, "PreMoney")).Text);
            decimal dSumPlanPayMoneyContent = new decimal(0);//累计计划支付金额
            for (int i = startRow; i < endRow; i++) {
                // A blank PlanPayMoney adds nothing to the total.
                if (this.gridInputAddRow[i, "PlanPayMoney"] != null && this.gridInputAddRow[i, "PlanPayMoney"].ToString().Trim() != "")
                    dSumPlanPayMoneyContent = dSumPlanPayMoneyContent + decimal.Parse(this.gridInputAddRow[i, "PlanPayMoney"].ToString().Trim());//计划支付金额
            }
            // Only a total strictly above the contract amount is rejected, so an exact match is
            // accepted. For example, Money 1000 with PreMoney 300 and rows of 400 and 350 gives
            // 1050, which is rejected. Rows of 400 and 300 give exactly 1000, which passes.
            if (dSumPlanPayMoneyContent + dPreMoney > dMoney) {
                MessageWindow.Show("累计计划付款金额不能大于合同金额！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.gridInputAddRow.DelRow(e.Row);
                return;
            }
            
            // Cancelling keeps the user on the failed row, so the edit is not lost.
            if (SaveRow(e.Row) == false) {
                e.Cancel = true;
                this.gridInputAddRow.Row = e.Row;
                //焦点设置，设置合同检查员
                if (sErrorCode == "206") {
                    this.gridInputAddRow.Col = this.gridInputAddRow.Cols["CheckName"].Index;
                    sErrorCode = "";
                }
            }
            
        }//end method
        
        /// <summary>
        /// Returns true only when the server call succeeds. On failure it has already shown the
        /// server's message, so the caller only handles the cursor.
        /// </summary>
        private bool SaveRow(int CurrentRow) {
            // A row with no ID has not been stored yet and is inserted. A row with an ID is
            // updated.
            if (this.gridInputAddRow[CurrentRow, OperationColumnID] == null) {
                //添加
                AccessDataSet InsertAccessDS = new AccessDataSet();
                DataSet dsInsertSendData = InsertAccessDS.CreatInDataSet(ServerInsertOperationObjectCode);//Identity
                
                // Insert and update send the same single-row table taken from the grid. Only the
                // server object code differs between the two requests.
                dsInsertSendData.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
                
                
                DataSet dsInsertReturnData = new DataSet();
                
                if (StaticVariable.sZENLEREXWebService.Execute(dsInsertSendData, ref dsInsertReturnData)) {
                    // The new server ID is stored in the row so the next edit of this row becomes
                    // an update instead of a second insert.
                    this.gridInputAddRow[CurrentRow, OperationColumnID] = dsInsertReturnData.Tables["CurrentID"].Rows[0]["Value"].ToString();
                    return true;
                }
                else {
                    MessageWindow.Show(dsInsertReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else {
                //保存修改
                AccessDataSet UpdateAccessDS = new AccessDataSet();
                DataSet dsUpdateSendData = UpdateAccessDS.CreatInDataSet(ServerUpdateOperationObjectCode);//Identity
                
                dsUpdateSendData.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
                
                DataSet dsUpdateReturnData = new DataSet();
                
                if (StaticVariable.sZENLEREXWebService.Execute(dsUpdateSendData, ref dsUpdateReturnData)) {
                    return true;
                }
                else {
                    MessageWindow.Show(dsUpdateReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Only the update path records the error code that is used to choose the focus
                    // column.
                    sErrorCode = dsUpdateReturnData.Tables["Exception"].Rows[0]["Code"].ToString().Trim();
                    return false;
                }
            }

          }//end method

		private void DeleteRowOperation()
		{
			// Does nothing when the grid has no data rows, or when the cursor sits on the last
			// fixed row.
			if((this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed)
				||(this.gridInputAddRow.Row == this.gridInputAddRow.Rows.Fixed - 1))
				return;

			// Rows never saved are only removed from the grid. Saved rows are removed only after
			// the server confirms the delete, so on failure the grid still matches the server.
			if(this.gridInputAddRow[this.gridInputAddRow.Row,OperationColumnID] == null)
				gridInputAddRow.DelRow(this.gridInputAddRow.Row);
			else 
			{
				//删除
				AccessDataSet AccessDS = new AccessDataSet();
				// The request carries only the key value, not the row data that insert and update
				// send.
				DataSet dsSendData =  AccessDS.CreatInDataSet(ServerDelOperationObjectCode);//Identity
				
				DataTable dtCondition = new DataTable("QueryCondition");
				dtCondition.Columns.Add("Name");
				dtCondition.Columns.Add("Value");
				
				DataRow dr = dtCondition.NewRow();
				// The delete condition is a Name/Value pair keyed by OperationColumnID.
				dr["Name"] =  OperationColumnID;
				// The key is read from the current cursor row. Nothing moves the cursor before the
				// delete completes, so the row removed on success is the row whose ID was sent.
				dr["Value"] =  this.gridInputAddRow[this.gridInputAddRow.Row,OperationColumnID];
				dtCondition.Rows.Add(dr);
				
				dsSendData.Tables.Add(dtCondition);

				DataSet dsReturnData = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dsSendData,ref dsReturnData))  
				{
					gridInputAddRow.DelRow(this.gridInputAddRow.Row);
				}
				else
				{
					// On failure the row stays in the grid. The message shown comes from the first
					// row of the returned Exception table.
					MessageWindow.Show(dsReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion
	}

}
