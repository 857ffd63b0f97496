/*
 * Shows the money detail of one order: header fields plus a grid, filled from two server queries
 * keyed by the order's main ID. The caller sets OrderMainID, sOrderCode and sSupplierName before
 * the form loads. Gy_CusChange_Load then fixes the query settings and builds the input controls.
 * It copies the code and supplier name into named text fields, fetches the order total into the
 * MoneyYb field and binds the detail rows to the grid. The toolbar dispatches on each button's Tag
 * string to help, exit and the inherited print routines, all keyed by the same style code.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;



namespace ZENLEREX.Client.Cg
{
	public class Cg_OrderMoneyDetail : ZENLEREX.Win.Frm.FrmBaseInput
	{
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.Panel panel2;
		private System.ComponentModel.IContainer components = null;
		
		private string _InputControlsStylesCode = string.Empty; ///控件组外观编码
		private string _QueryConditionCode = string.Empty; ///查询条件
		private string _QueryConditionName = string.Empty; ///查询条件
		private string _ServerQueryOperationObjectCode = string.Empty; ///服务端进行查询操作的对象代码
		private string _OperationColumnID = string.Empty; ///操作列ID
		
		/// <summary>
		/// Stays -1 until the caller assigns it; both queries send whatever value is here, so it
		/// must be set before the form loads.
		/// </summary>
		private int _OrderMainID = -1;
		private string _sOrderCode = string.Empty;
		private string _sSupplierName = string.Empty;
		
		public Cg_OrderMoneyDetail()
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
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZENLEREX.Client.Cg.Cg_OrderMoneyDetail));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(386, 39);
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
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
			this.toolBarBase.Divider = false;
			this.toolBarBase.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarBase.DropDownArrows = true;
			this.toolBarBase.ImageList = this.imageListBase;
			this.toolBarBase.Location = new System.Drawing.Point(8, 1);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.ShowToolTips = true;
			this.toolBarBase.Size = new System.Drawing.Size(387, 43);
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
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 3;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 4;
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
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Cells;
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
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
			this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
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
			this.gridInputAddRow.Size = new System.Drawing.Size(387, 201);
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Location = new System.Drawing.Point(0, 74);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(387, 201);
			this.panel2.TabIndex = 17;
			// 
			// Cg_OrderMoneyDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(386, 272);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "Cg_OrderMoneyDetail";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Gy_CusChange_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region 属性
		public int OrderMainID
		{
			get{return _OrderMainID;}
			set{_OrderMainID = value;}
		}
		public string sOrderCode
		{
			get{return _sOrderCode;}
			set{_sOrderCode = value;}
		}
		public string sSupplierName
		{
			get{return _sSupplierName;}
			set{_sSupplierName = value;}
		}
		/// <summary>
		/// 界面控制外观编码
		/// </summary>
		[CategoryAttribute("新增"), DescriptionAttribute("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get {return _InputControlsStylesCode;}
			set{_InputControlsStylesCode = value;}
		}
		
		/// <summary>
		/// 操作列ID
		/// </summary>
		[CategoryAttribute("新增"), DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get {return _OperationColumnID;}
			set{_OperationColumnID = value;}
		}
		/// <summary>
		/// 查询条件
		/// </summary>
		[CategoryAttribute("新增"), DescriptionAttribute("查询条件代码")]
		public string QueryConditionCode
		{
			get {return _QueryConditionCode;}
			set{_QueryConditionCode = value;}
		}
		/// <summary>
		/// 查询条件
		/// </summary>
		[CategoryAttribute("新增"), DescriptionAttribute("查询条件名称")]
		public string QueryConditionName
		{
			get {return _QueryConditionName;}
			set{_QueryConditionName = value;}
		}
		/// <summary>
		/// 服务端操作对象
		/// </summary>
		[CategoryAttribute("新增"), DescriptionAttribute("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get {return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode = value;}
		}
		#endregion
		
		#region 事件
		/// <summary>
		/// The four settings are assigned first. CommonlyInputInitialize reads the style code, and
		/// both queries use QueryConditionCode as the condition name. The text fields are filled
		/// only after that initialize call, and the total is fetched before the grid rows.
		/// </summary>
		private void Gy_CusChange_Load(object sender, System.EventArgs e)
		{
			QueryConditionCode = "OrderMainID";
			OperationColumnID = "CloseBillID";
			ServerQueryOperationObjectCode = "Cg_OrderQueryMoneyDetail";
			InputControlsStylesCode="Cg_OrderMoneyDetail";  
			CommonlyInputInitialize(InputControlsStylesCode,0);
			CommonFunction.FindControl(this,"OrderCode").Text = sOrderCode;
			CommonFunction.FindControl(this,"SupplierName").Text = sSupplierName;
			GetSumOrderMoney();
			QueryOperation();
			
		}
		
		/// <summary>
		/// Builds a request with CreatInDataSet for the detail query object, adds a one-row
		/// QueryCondition table and sends it through the shared web service. For OrderMainID 42 the
		/// row is Name "OrderMainID", Value "42": columns added without a type are string columns,
		/// so the int is stored as text.
		/// </summary>
		public void QueryOperation()
		{
			AccessDataSet access = new AccessDataSet();
			DataSet SendDataSet = access.CreatInDataSet(ServerQueryOperationObjectCode);


			DataTable QueryConditionData = new DataTable("QueryCondition");			
			QueryConditionData.Columns.Add("Name");			
			QueryConditionData.Columns.Add("Value");	
			
			DataRow condrow= QueryConditionData.NewRow();
			condrow["Name"] =QueryConditionCode;
			condrow["Value"]=OrderMainID;
			
			QueryConditionData.Rows.Add(condrow);
			SendDataSet.Tables.Add(QueryConditionData);	
			
			
			DataSet ReturnDataSet = new DataSet();
			// Execute fills ReturnDataSet by reference. On success the BaseSetDataTable table
			// becomes the grid source; otherwise the first row of the Exception table supplies the
			// error text.
			if(StaticVariable.sZENLEREXWebService.Execute(SendDataSet,ref ReturnDataSet))
			{
				gridInputAddRow.GridDataSource = ReturnDataSet.Tables["BaseSetDataTable"];
			}
			else
			{
				MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
				
		}
		
		/// <summary>
		/// Same request shape as QueryOperation, but sent to the fixed object Cg_OrderSumMoneyQuery
		/// and used for one value instead of a grid.
		/// </summary>
		private void GetSumOrderMoney()
		{
			string accessObject = "Cg_OrderSumMoneyQuery";
			AccessDataSet access = new AccessDataSet();
			DataSet SendDataSet = access.CreatInDataSet(accessObject);


			DataTable QueryConditionData = new DataTable("QueryCondition");			
			QueryConditionData.Columns.Add("Name");			
			QueryConditionData.Columns.Add("Value");	
			
			DataRow condrow= QueryConditionData.NewRow();
			condrow["Name"] =QueryConditionCode;
			condrow["Value"]=OrderMainID;
			
			QueryConditionData.Rows.Add(condrow);
			SendDataSet.Tables.Add(QueryConditionData);	
			
			
			DataSet ReturnDataSet = new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(SendDataSet,ref ReturnDataSet))
			{
				if (ReturnDataSet != null)
				{
					// Only the first returned row is read; its MONYB column is shown as text in
					// the MoneyYb field.
					CommonFunction.FindControl(this,"MoneyYb").Text=ReturnDataSet.Tables["BaseSetDataTable"].Rows[0]["MONYB"].ToString();
				}
			}
			else
			{
				MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}
		
		/// <summary>
		/// Buttons without a Tag, such as the separator, are ignored, and tags not listed fall
		/// through the switch with no action.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag==null){return;}
			switch(e.Button.Tag.ToString())
			{
				case "SysHelpButton":  SendKeys.Send("{F1}"); break;          //  系统帮助按钮操作	
				// Moves the grid's current row to 0 before closing the form.
				case "ExitButton" :  gridInputAddRow.Row=0; Close();break;   //  系统退出
				case "PrintSetButton" :  PrintSetButtonOperation();break;   //  打印设置
				case "PrintButton" : PrintButtonOperation();break;     //  打印操作
				case "PrintViewButton": PrintViewButtonOperation(); break;//  打印预览
			}
			
		}
				
		/// <summary>
		/// The inherited print helpers receive InputControlsStylesCode, which the Load handler
		/// sets; setup takes no grid, while preview and print take gridInputAddRow.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			PrintSetupOperation(this.InputControlsStylesCode);
		}
		private void PrintViewButtonOperation()
		{
			PrintViewOperation(this.InputControlsStylesCode,this.gridInputAddRow);
		}		
			
		private void PrintButtonOperation()
		{
			PrintOperation(this.InputControlsStylesCode,this.gridInputAddRow);
		}

		#endregion

	}
}
