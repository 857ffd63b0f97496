/*
 * Lets the user enter and edit opening balances of auxiliary items (customer, supplier,
 * department, person, project, item) for one account, in a single editable grid. On Load the form
 * sets its server operation codes, builds the grid through the base form, hides the dimension
 * columns the account does not use, and loads existing rows from the server. Each committed row
 * edit is validated, has its closing balances recomputed, and is then inserted or updated on the
 * server. The toolbar handles printing, help, exit and row deletion. Load reads row 0 of
 * SetAccCodeParameter, so it must be set before the form is shown; IsFinished, if set, makes the
 * grid read-only.
 */
#region 命名空间
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
#endregion

namespace ZENLEREX.Client.Cwzz
{
	public class Cwzz_StartAssBalance : ZENLEREX.Win.Frm.FrmBaseInput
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

        /// <summary>
        /// The only data grid on the form. Its companion Sum_FlexGrid has its columns hidden in
        /// step with it by SetDisplayStyle.
        /// </summary>
        private ZENLEREX.Win.UserControl.GridInput   gridInputAddRow;
		private System.ComponentModel.IContainer components = null;

		
		/// <summary>
		/// These fields back the designer properties below. Load assigns every one of the string
		/// fields, so values set from outside before Load are overwritten.
		/// </summary>
		private string _InputControlsStylesCode = string.Empty;
		private string _QueryConditionCode=string.Empty;
		private string _QueryConditionName=string.Empty;
		private string _QueryConditionCodeText=string.Empty;
		private string _QueryConditionNameText=string.Empty;
		private string _ServerQueryOperationObjectCode = string.Empty;
		private string _ServerInsertOperationObjectCode = string.Empty;
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _ServerDelOperationObjectCode = string.Empty;
		/// <summary>
		/// Name of the grid column that holds the server key of a row. A null cell in this column
		/// marks a row that has not been saved yet; SaveRow and DeleteRowOperation rely on this.
		/// </summary>
		private string _OperationColumnID = string.Empty;
		/// <summary>
		/// Only the first row of this table is read. It supplies AccName, AccCode and the
		/// per-dimension flags.
		/// </summary>
		private DataTable _SetAccCodeParameter=null;
		private DataTable _GetAssistSumData=null;
		/// <summary>
		/// When true, Load turns off grid editing and the delete button after the data is queried.
		/// </summary>
		private bool _IsFinished=false;
		#region 构造函数
		public Cwzz_StartAssBalance()
		{
			InitializeComponent();
		}
		#endregion
		#region 释放资源声明
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Window 窗体设计器生成的代码
		#region InitializeComponent
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_StartAssBalance));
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
            this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
            this.panel1.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(528, 42);
            this.panel1.TabIndex = 13;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            this.toolBarBase.Size = new System.Drawing.Size(529, 43);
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
            this.PrintButton.ToolTipText = "打印当前表格内容(Ctrl+P)";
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
            this.DelButton.ImageIndex = 12;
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
            // gridInputAddRow
            // 
            this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
            this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridInputAddRow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
            this.gridInputAddRow.Colmns = null;
            this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
            this.gridInputAddRow.CopyOperation = false;
            this.gridInputAddRow.DataRows = 8;
            this.gridInputAddRow.DataTableName = "";
            this.gridInputAddRow.FixedRowHeigth = 21;
            this.gridInputAddRow.GridDataSource = null;
            this.gridInputAddRow.GridStylesCode = "";
            this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridInputAddRow.Location = new System.Drawing.Point(0, 88);
            this.gridInputAddRow.Name = "gridInputAddRow";
            this.gridInputAddRow.OperationState = 0;
            this.gridInputAddRow.Print = false;
            this.gridInputAddRow.ReferenceDataOperation = false;
            this.gridInputAddRow.Resume = true;
            this.gridInputAddRow.ReturnData = true;
            this.gridInputAddRow.RowHeigth = 21;
            this.gridInputAddRow.Rows.Count = 9;
            this.gridInputAddRow.Rows.DefaultSize = 18;
            this.gridInputAddRow.SelectColumnName = "";
            this.gridInputAddRow.ShowDelete = false;
            this.gridInputAddRow.ShowErrMessage = false;
            this.gridInputAddRow.ShowFixedRowInput = false;
            this.gridInputAddRow.ShowInsert = false;
            this.gridInputAddRow.ShowSelectColumn = false;
            this.gridInputAddRow.ShowSumGrid = false;
            this.gridInputAddRow.Size = new System.Drawing.Size(528, 264);
            this.gridInputAddRow.StyleInfo = "Normal{Font:宋体, 9pt;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:ControlText;Word" +
                "Wrap:True;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColo" +
                "r:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:Highligh" +
                "tText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:AppWorkspace;Border:" +
                "Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtota" +
                "l0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDar" +
                "k;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal" +
                "3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;" +
                "ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t";
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 17;
            this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
            // 
            // Cwzz_StartAssBalance
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(528, 357);
            this.Controls.Add(this.gridInputAddRow);
            this.Controls.Add(this.panel1);
            this.Name = "Cwzz_StartAssBalance";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Cwzz_StartAssBalance_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region 属性代码编写
		[System.ComponentModel.Description("控件组外观编码"),
		System.ComponentModel.Category("新增")]
		public string InputControlsStylesCode
		{
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode=value;}
		}
		/// <summary>
		/// This value is used as a grid column name and as the Name sent to the delete operation.
		/// The grid column and the server key therefore have to share this name.
		/// </summary>
		[System.ComponentModel.Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同"),
		System.ComponentModel.Category("新增")]
		public string OperationColumnID
		{
			get{return _OperationColumnID;}
			set{_OperationColumnID=value;}
		}
		[System.ComponentModel.Description("查询条件代码"),
			System.ComponentModel.Category("新增")]
			public string QueryConditionCode
		{
			get{return _QueryConditionCode;}
			set{_QueryConditionCode=value;}
		}
		[System.ComponentModel.Description("查询条件名称"),
		System.ComponentModel.Category("新增")]
		public string QueryConditionName
		{
			get{return _QueryConditionName;}
			set{_QueryConditionName=value;}
		}
		[System.ComponentModel.Description("查询条件代码内容"),
		System.ComponentModel.Category("新增")]
		public string QueryConditionCodeText
		{
			get{return _QueryConditionCodeText;}
			set{_QueryConditionCodeText=value;}
		}
		[System.ComponentModel.Description("查询条件名称内容"),
		System.ComponentModel.Category("新增")]
		public string QueryConditionNameText
		{
			get{return _QueryConditionNameText;}
			set{_QueryConditionNameText=value;}
		}
		[System.ComponentModel.Description("Server端进行查询操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerQueryOperationObjectCode
		{
			get{return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode=value;}
		}
		[System.ComponentModel.Description("Server端进行插入操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerInsertOperationObjectCode
		{
			get{return _ServerInsertOperationObjectCode;}
			set{_ServerInsertOperationObjectCode=value;}
		}
		[System.ComponentModel.Description("Server端进行修改操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerUpdateOperationObjectCode
		{
			get{return _ServerUpdateOperationObjectCode;}
			set{_ServerUpdateOperationObjectCode=value;}
		}
		[System.ComponentModel.Description("Server端进行删除操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerDelOperationObjectCode
		{
			get{return _ServerDelOperationObjectCode;}
			set{_ServerDelOperationObjectCode=value;}
		}
		/// <summary>
		/// 设置科目参数表
		/// </summary>
		[System.ComponentModel.Description("设置科目参数表"),
		System.ComponentModel.Category("新增")]
		public DataTable SetAccCodeParameter
		{
			// Write-only. SetDisplayStyle, QueryOperation and SaveRow all index Rows[0], so the
			// table must hold at least one row.
			set{_SetAccCodeParameter=value;}
		}
		/// <summary>
		/// 获得辅助核算的合计数据
		/// </summary>
		[System.ComponentModel.Description("获得辅助核算的合计数据"),
		System.ComponentModel.Category("新增")]
		public DataTable GetAssistSumData
		{
			get{return _GetAssistSumData;}
		}
		/// <summary>
		/// 设置初始化完成标志
		/// </summary>
		[System.ComponentModel.Description("设置初始化完成标志"),
		System.ComponentModel.Category("新增")]
		public bool IsFinished
		{
			// Write-only flag, read once at the end of Load.
			set{_IsFinished=value;}
		}
		#endregion
		#region 公共函数代码编写区
		#region 设置显示样式
		/// <summary>
		/// Shows the account name and code in controls found by name, then hides each dimension's
		/// columns in both the main and the sum grid. A dimension is hidden only when its flag's
		/// text, upper-cased, equals "FALSE". So "False" hides the columns, but "0", an empty value
		/// or DBNull leaves them visible.
		/// </summary>
		private void SetDisplayStyle()
		{
			Label labAccCode = (Label)CommonFunction.FindControl(this,"labAccCode");
			labAccCode.Text = _SetAccCodeParameter.Rows[0]["AccName"].ToString();
			MyInputText txtAccCode = (MyInputText)CommonFunction.FindControl(this,"AccCode");
			txtAccCode.Text = _SetAccCodeParameter.Rows[0]["AccCode"].ToString();
			if(_SetAccCodeParameter.Rows[0]["CusFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["CusCode"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["CusCode"].Visible=false;
				gridInputAddRow.Cols["CusName"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["CusName"].Visible=false;
			}
			if(_SetAccCodeParameter.Rows[0]["SupplierFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["SupplierCode"].Visible=false;
				gridInputAddRow.Cols["SupplierName"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["SupplierCode"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["SupplierName"].Visible=false;
			}
			if(_SetAccCodeParameter.Rows[0]["DeptFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["DeptCode"].Visible=false;
				gridInputAddRow.Cols["DeptName"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["DeptCode"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["DeptName"].Visible=false;
			}
			if(_SetAccCodeParameter.Rows[0]["PersonFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["PersonCode"].Visible=false;
				gridInputAddRow.Cols["PersonName"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["PersonCode"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["PersonName"].Visible=false;
			}
			if(_SetAccCodeParameter.Rows[0]["ProjectFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["ProjectCode"].Visible=false;
				gridInputAddRow.Cols["ProjectName"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["ProjectCode"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["ProjectName"].Visible=false;
			}
			// Only ItemName is toggled for items. CheckData decides whether an item is required by
			// looking at this column's visibility.
			if(_SetAccCodeParameter.Rows[0]["ItemFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["ItemName"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["ItemName"].Visible=false;
			}
			if(_SetAccCodeParameter.Rows[0]["QuantityFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["QuanStart"].Visible=false;
				gridInputAddRow.Cols["QuanSumDR"].Visible=false;
				gridInputAddRow.Cols["QuanSumCR"].Visible=false;
				gridInputAddRow.Cols["QuanEnd"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["QuanStart"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["QuanSumDR"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["QuanSumCR"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["QuanEnd"].Visible=false;
			}
			if(_SetAccCodeParameter.Rows[0]["ForeignFlag"].ToString().ToUpper()=="FALSE")
			{
				gridInputAddRow.Cols["FMoneyStart"].Visible=false;
				gridInputAddRow.Cols["FMoneySumDR"].Visible=false;
				gridInputAddRow.Cols["FMoneySumCR"].Visible=false;
				gridInputAddRow.Cols["FMoneyEnd"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["FMoneyStart"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["FMoneySumDR"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["FMoneySumCR"].Visible=false;
				gridInputAddRow.Sum_FlexGrid.Cols["FMoneyEnd"].Visible=false;
			}

		}
		#endregion

		#region 检查保存数据
		/// <summary>
		/// Checks one row and stops at the first failure, showing the row number and column
		/// caption. A code column is required only while it is visible, so dimensions hidden by
		/// SetDisplayStyle are never checked.
		/// </summary>
		private bool CheckData(int CurrentRow)
		{
			if(gridInputAddRow.Cols["CusCode"].Visible==true)
				if(gridInputAddRow[CurrentRow,"CusCode"]==null || gridInputAddRow[CurrentRow,"CusCode"].ToString().Trim()=="")
				{
					MessageWindow.Show("第("+CurrentRow.ToString()+")行,\""+gridInputAddRow.Cols["CusCode"].Caption.Trim()+"\"不能为空！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
					return false;
				}
			if(gridInputAddRow.Cols["SupplierCode"].Visible==true)
				if(gridInputAddRow[CurrentRow,"SupplierCode"]==null || gridInputAddRow[CurrentRow,"SupplierCode"].ToString().Trim()=="")
				{
					MessageWindow.Show("第("+CurrentRow.ToString()+")行,\""+gridInputAddRow.Cols["SupplierCode"].Caption.Trim()+"\"不能为空！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
					return false;
				}
			if(gridInputAddRow.Cols["DeptCode"].Visible==true)
				if(gridInputAddRow[CurrentRow,"DeptCode"]==null || gridInputAddRow[CurrentRow,"DeptCode"].ToString().Trim()=="")
				{
					MessageWindow.Show("第("+CurrentRow.ToString()+")行,\""+gridInputAddRow.Cols["DeptCode"].Caption.Trim()+"\"不能为空！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
					return false;
				}
			if(gridInputAddRow.Cols["PersonCode"].Visible==true)
				if(gridInputAddRow[CurrentRow,"PersonCode"]==null || gridInputAddRow[CurrentRow,"PersonCode"].ToString().Trim()=="")
				{
					MessageWindow.Show("第("+CurrentRow.ToString()+")行,\""+gridInputAddRow.Cols["PersonCode"].Caption.Trim()+"\"不能为空！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
					return false;
				}
			if(gridInputAddRow.Cols["ProjectCode"].Visible==true)
				if(gridInputAddRow[CurrentRow,"ProjectCode"]==null || gridInputAddRow[CurrentRow,"ProjectCode"].ToString().Trim()=="")
				{
					MessageWindow.Show("第("+CurrentRow.ToString()+")行,\""+gridInputAddRow.Cols["ProjectCode"].Caption.Trim()+"\"不能为空！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
					return false;
				}
			// The item check needs two things: ItemName must be visible and the account setting
			// "Cwzz_ProjectNotNull" must be "1". It tests the ItemCode cell but reports the
			// ItemName caption.
			if(gridInputAddRow.Cols["ItemName"].Visible==true && StaticVariable.GetAccInformation("Cwzz_ProjectNotNull").Trim()=="1")
				if(gridInputAddRow[CurrentRow,"ItemCode"]==null || gridInputAddRow[CurrentRow,"ItemCode"].ToString().Trim()=="")
				{
					MessageWindow.Show("第("+CurrentRow.ToString()+")行,\""+gridInputAddRow.Cols["ItemName"].Caption.Trim()+"\"不能为空！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
					return false;
				}

			return true;
		}
		#endregion
		#region 根据新增加的行，修改合计列的值
		/// <summary>
		/// Computes the money, quantity and foreign-money closing values of a row from its start,
		/// debit and credit columns. Only the exact text "DR" in StartBalanceOri uses the debit
		/// formula; any other value, including blank, uses the credit one. Example: start 100,
		/// debit 30, credit 20 gives 110 for "DR" and 100 - 30 + 20 = 90 otherwise. All three
		/// values are written even when their columns are hidden.
		/// </summary>
		private void UpdateGridRows(int CurrentRow)
		{
			decimal cValue=0;
			string DR="";
			if(gridInputAddRow[CurrentRow,"StartBalanceOri"]!=null&&gridInputAddRow[CurrentRow,"StartBalanceOri"].ToString().Trim()!="")
				DR=gridInputAddRow[CurrentRow,"StartBalanceOri"].ToString().Trim();
			if(DR=="DR")
				cValue = GetCellValue(CurrentRow,"MoneyStart")+GetCellValue(CurrentRow,"MoneySumDR")-GetCellValue(CurrentRow,"MoneySumCR");
			else
				cValue = GetCellValue(CurrentRow,"MoneyStart")-GetCellValue(CurrentRow,"MoneySumDR")+GetCellValue(CurrentRow,"MoneySumCR");
			// A zero result is stored as null, so the cell shows blank instead of 0.
			gridInputAddRow[CurrentRow,"MoneyEnd"]=(cValue==0?null:cValue.ToString());

			if(DR=="DR")
				cValue = GetCellValue(CurrentRow,"QuanStart")+GetCellValue(CurrentRow,"QuanSumDR")-GetCellValue(CurrentRow,"QuanSumCR");
			else
				cValue = GetCellValue(CurrentRow,"QuanStart")-GetCellValue(CurrentRow,"QuanSumDR")+GetCellValue(CurrentRow,"QuanSumCR");
			gridInputAddRow[CurrentRow,"QuanEnd"]=(cValue==0?null:cValue.ToString());

			if(DR=="DR")
				cValue = GetCellValue(CurrentRow,"FMoneyStart")+GetCellValue(CurrentRow,"FMoneySumDR")-GetCellValue(CurrentRow,"FMoneySumCR");
			else
				cValue = GetCellValue(CurrentRow,"FMoneyStart")-GetCellValue(CurrentRow,"FMoneySumDR")+GetCellValue(CurrentRow,"FMoneySumCR");
			gridInputAddRow[CurrentRow,"FMoneyEnd"]=(cValue==0?null:cValue.ToString());
		}
		#endregion
		#region 获得网格列的单元格的值，没有值的返回0
		/// <summary>
		/// Returns 0 for a null or blank cell. Otherwise the text goes through decimal.Parse, which
		/// throws FormatException on non-numeric text and follows the current culture's number
		/// format.
		/// </summary>
		private decimal GetCellValue(int iRow,string sCol)
		{
			decimal cValue=0;
			if(gridInputAddRow[iRow,sCol]!=null && gridInputAddRow[iRow,sCol].ToString().Trim()!="")
				cValue=decimal.Parse(gridInputAddRow[iRow,sCol].ToString().Trim());
			return cValue;
		}
		#endregion
		#region 通过科目编码取得辅助项内容
		private DataTable GetItemDataByAccCode()
		{
			AccessDataSet access =new AccessDataSet();
			DataSet InDataSet = access.CreatInDataSet("Cwzz_Voucher_GetItemDataByAccCode");
			DataTable InTable = new DataTable("QueryCondition");
			InTable.Columns.Add("Name"); 
			InTable.Columns.Add("Value");
			DataRow InRow = InTable.NewRow();
			InRow["Name"]="AccCode";
			InRow["Value"]=_SetAccCodeParameter.Rows[0]["AccCode"].ToString().Trim();
			InTable.Rows.Add(InRow);
			InDataSet.Tables.Add(InTable);
			DataSet OutDataSet = new DataSet();
			if(! StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			DataTable outDataSet = OutDataSet.Tables["AssistItem"];
			return outDataSet;
		}
		#endregion

		#endregion
		#region 其他事件代码编写区
		/// <summary>
		/// The operation codes are assigned first because later steps read them. SetDisplayStyle
		/// runs after grid initialization because it looks up grid columns and input controls by
		/// name. QueryOperation then fills the grid.
		/// </summary>
		private void Cwzz_StartAssBalance_Load(object sender, System.EventArgs e)
		{
			//查询条件代码文本
			QueryConditionCode="";
			//查询条件名称文本
			QueryConditionName="";
			//基础设置表中唯一索引ID
			OperationColumnID="AccSumAssiID";
			//基础设置表查询显示操作的操作对象代码
			ServerQueryOperationObjectCode="Cwzz_StartAssBalance_QueryAll";
			//基础设置表插入操作的操作对象代码
			ServerInsertOperationObjectCode="Cwzz_StartAssBalance_Insert";
			//基础设置表更新操作的操作对象代码
			ServerUpdateOperationObjectCode="Cwzz_StartAssBalance_Update";
			//基础设置表删除操作的操作对象代码
			ServerDelOperationObjectCode="Cwzz_StartAssBalance_Delete";
			//网格控件的外观代码
			InputControlsStylesCode="Cwzz_StartAssBalance";
			//网格初始化
			CommonlyInputInitialize(InputControlsStylesCode,0);
			//设置辅助项显示
			SetDisplayStyle();
			//查询基础设置表全部数据
			QueryOperation();
			// Applied after the query, so existing data is still loaded and shown, just not
			// editable.
			if(_IsFinished)
			{
				gridInputAddRow.AllowEditing=false;
				DelButton.Enabled=false;
			}			
		}
		#region 基础设置查询操作
		/// <summary>
		/// Sends a Name/Value condition table (KjYear, AccCode, CompanyID) under the query
		/// operation code. On success, if ItemTable has rows, the first row's ItemClassName becomes
		/// the ItemName text in grid rows 0 and 1. The grid is then bound to BaseSetDataTable. On
		/// failure the first Exception message is shown and the grid keeps its current contents.
		/// </summary>
		public void QueryOperation()
		{
			AccessDataSet access =new AccessDataSet();
			DataSet InDataSet = access.CreatInDataSet(_ServerQueryOperationObjectCode);
			DataTable InTable = new DataTable("QueryCondition");
			InTable.Columns.Add("Name"); 
			InTable.Columns.Add("Value");
			DataRow InRow = InTable.NewRow();
			InRow["Name"]="KjYear";
			InRow["Value"]=StaticVariable.KjYear.ToString();
			InTable.Rows.Add(InRow);
			InRow = InTable.NewRow();
			InRow["Name"]="AccCode";
			InRow["Value"]=_SetAccCodeParameter.Rows[0]["AccCode"].ToString().Trim();
			InTable.Rows.Add(InRow);
			//本次操作公司代码
			InRow = InTable.NewRow();
			InRow["Name"]="CompanyID";
			InRow["Value"]=StaticVariable.OperationCompanyID.ToString();
			InTable.Rows.Add(InRow);
			InDataSet.Tables.Add(InTable);
			DataSet OutDataSet = new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{

				if(OutDataSet.Tables["ItemTable"].Rows.Count!=0)//若有一级科目名称
				{
					gridInputAddRow.Rows[0]["ItemName"]=OutDataSet.Tables["ItemTable"].Rows[0]["ItemClassName"].ToString().Trim();
					gridInputAddRow.Rows[1]["ItemName"]=OutDataSet.Tables["ItemTable"].Rows[0]["ItemClassName"].ToString().Trim();
				}
				gridInputAddRow.GridDataSource = OutDataSet.Tables["BaseSetDataTable"];
			}
			else
			{
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Dispatches on the button's Tag string. The separator buttons have no Tag and are
		/// ignored.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag==null)return; 
			switch(e.Button.Tag.ToString())
			{
				case "PrintSetButton":
					PrintSetButtonOperation();
					break;
				case "PrintButton":
					PrintButtonOperation();
					break;
				case "PrintViewButton":
					PrintViewButtonOperation();
					break;
				case "DelButton":
					DeleteRowOperation();
					break;
				case "SysHelpButton":
					// Help is reached by sending an F1 keystroke rather than opening it directly.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					// Moving the cursor to row 0 commits any pending row edit. The form closes
					// only if the grid is still on row 0 afterwards. If the RowEditChange handler
					// rejects the row, it puts the cursor back on that row and the form stays
					// open.
					gridInputAddRow.Row = 0;
					if (gridInputAddRow.Row == 0)
						this.Close();
					break;
				default: break;
			}
		}
		/// <summary>
		/// The print handlers pass the grid's style code to the base form's print routines. Preview
		/// and print also pass the grid, looked up by its control name.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(InputControlsStylesCode);
		}
		private void PrintViewButtonOperation()
		{	
			Control gridTemp  = CommonFunction.FindControl(this,"gridInputAddRow");
			base.PrintViewOperation(InputControlsStylesCode,gridTemp);
		}
		private void PrintButtonOperation()
		{
			Control gridTemp  = CommonFunction.FindControl(this,"gridInputAddRow");
			base.PrintOperation(InputControlsStylesCode,gridTemp);
		}
		#endregion

		#region 网格列改变
		/// <summary>
		/// Runs when a row's edit is committed. The order is validate, then compute ends, then
		/// save. Closing balances are recalculated before the row is sent to the server. On any
		/// failure the change is cancelled and the cursor is put back on the same row, so the user
		/// must correct it before leaving.
		/// </summary>
		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			if(!CheckData(e.Row))
			{
				e.Cancel=true;
				gridInputAddRow.Row=e.Row;
				return;
			}
			UpdateGridRows(e.Row);
			if(!SaveRow(e.Row))
			{
				e.Cancel=true;
				gridInputAddRow.Row=e.Row;
				return;
			}
		}
		#endregion
		#region 新增或修改行的函数
		/// <summary>
		/// Only a null key cell counts as a new row. An insert sends KjYear, AccCode and CompanyID
		/// plus the row's data, then writes the returned key into the key column, so later edits of
		/// that row take the update path. An update sends only the row data. Either failure shows
		/// the server message and returns false, which makes the caller cancel the edit.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
		
			if(gridInputAddRow[CurrentRow,OperationColumnID]==null) //插入新数据
			{
				AccessDataSet access =new AccessDataSet();
				DataSet InDataSet = access.CreatInDataSet(this.ServerInsertOperationObjectCode);
				DataTable InTable = new DataTable("QueryCondition");
				InTable.Columns.Add("Name"); 
				InTable.Columns.Add("Value");

				DataRow InRow = InTable.NewRow();
				InRow["Name"]="KjYear";//会计年
				InRow["Value"]= StaticVariable.KjYear.ToString();
				InTable.Rows.Add(InRow);

				//科目编码
				InRow = InTable.NewRow();
				InRow["Name"]="AccCode";
				InRow["Value"]=_SetAccCodeParameter.Rows[0]["AccCode"].ToString().Trim();
				InTable.Rows.Add(InRow);

				//本次操作公司代码
				InRow = InTable.NewRow();
				InRow["Name"]="CompanyID";
				InRow["Value"]=StaticVariable.OperationCompanyID.ToString();
				InTable.Rows.Add(InRow);

				InDataSet.Tables.Add(InTable);
				InDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet OutDataSet = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
				{
					// Expects the server to return table "CurrentID" with at least one row whose Value is
					// the new key.
					gridInputAddRow[CurrentRow,OperationColumnID]=OutDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
					MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			else //修改数据
			{
				AccessDataSet access =new AccessDataSet();
				DataSet InDataSet = access.CreatInDataSet(this.ServerUpdateOperationObjectCode);
				InDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet OutDataSet = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
					return true;
				else
				{
					MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
		}
		#endregion
		#region 删除行操作
		/// <summary>
		/// Asks for confirmation first, then does nothing if the grid has only fixed rows or the
		/// cursor is on the last fixed row. A row without a key is removed from the grid only. A
		/// keyed row is deleted on the server by its key first, and it stays in the grid if that
		/// call fails.
		/// </summary>
		private void DeleteRowOperation()
		{
			if(MessageWindow.Show("确实要删除该数据行吗？",StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes)
				return;
			if(gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed || gridInputAddRow.Row == gridInputAddRow.Rows.Fixed - 1) 
				return;
			// The current column is set to -1 and then restored, keeping the user's column
			// position after the reset.
			int liCol = gridInputAddRow.Col;
			gridInputAddRow.Col = - 1; 
			gridInputAddRow.Col = liCol;
			if(gridInputAddRow[gridInputAddRow.Row,OperationColumnID]==null) //无ID的数据行
				gridInputAddRow.DelRow(gridInputAddRow.Row);
			else
			{
				AccessDataSet access =new AccessDataSet();
				DataSet InDataSet = access.CreatInDataSet(this.ServerDelOperationObjectCode);
				DataTable InTable = new DataTable("QueryCondition");
				InTable.Columns.Add("Name"); 
				InTable.Columns.Add("Value");
				DataRow InRow = InTable.NewRow();
				InRow["Name"]=OperationColumnID;
				// The key column's name and the cell's value form the single condition row sent to
				// the delete operation.
				InRow["Value"]=gridInputAddRow[gridInputAddRow.Row,OperationColumnID];
				InTable.Rows.Add(InRow);
				InDataSet.Tables.Add(InTable);
				DataSet OutDataSet = new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
					gridInputAddRow.DelRow(gridInputAddRow.Row);	
				else 
					MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}				
		}
		#endregion
		#endregion
	}
}
