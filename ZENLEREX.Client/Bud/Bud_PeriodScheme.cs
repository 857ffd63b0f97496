/*
 * A data-entry form that loads rows for a chosen year and budget type into a grid, saves them
 * through a web service and offers print, help and exit from a toolbar. On load it sets the server
 * query and insert codes and the style code, builds the input controls from that style code, and
 * subscribes to the spinner named KjYear. When that spinner or an input combo box changes,
 * AddKjYear packs the year and budget type into a one-row table, and QueryOperation sends it and
 * binds the returned table to the grid. Saving sends a copy of the grid's table with the insert
 * code, then re-queries.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common ;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Bud
{
	/// <summary>
	/// FrmBaseInput 的摘要说明。
	/// </summary>
	public class Bud_PeriodScheme : FrmBaseInput
	{
		#region 设计器生成的代码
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
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		// 控件组外观编码
		private string _InputControlsStylesCode = string.Empty ;
		// 查询条件
		private string _QueryConditionCode = string.Empty ;
		private string _QueryConditionName = string.Empty ;
		private string _QueryConditionCodeText = string.Empty ;
		private string _QueryConditionNameText = string.Empty ;
		// Server端操作对象
		private string _ServerQueryOperationObjectCode = string.Empty ;
		private string _ServerInsertOperationObjectCode = string.Empty ;
		private string _ServerUpdateOperationObjectCode = string.Empty ;
		private string _ServerDelOperationObjectCode = string.Empty ;
		// 特定的操作字段名
		private string _OperationColumnID = string.Empty ;
		private System.Data.DataSet _QueryCondition ;
		#endregion
		/// <summary>
		/// Holds the control named "KjYear". It is assigned only in the Load handler, so it is null
		/// until the form has loaded.
		/// </summary>
		private System.Windows.Forms.NumericUpDown MyNumericUpDown;
		public Bud_PeriodScheme()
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
			// disposing is true only for an explicit Dispose call; the designer components are
			// released only in that case.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Bud_PeriodScheme));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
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
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 42);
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
																						   this.SaveButton,
																						   this.toolBarButton3,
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
			this.toolBarBase.Size = new System.Drawing.Size(465, 43);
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
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 12;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
			this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			this.gridInputAddRow.Colmns = null;
			this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			this.gridInputAddRow.CopyOperation = false;
			this.gridInputAddRow.DataRows = 8;
			this.gridInputAddRow.DataTableName = "";
			this.gridInputAddRow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInputAddRow.FixedRowHeigth = 21;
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
			this.gridInputAddRow.Rows.DefaultSize = 18;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Size = new System.Drawing.Size(464, 216);
			this.gridInputAddRow.StyleInfo = "Normal{Font:宋体, 9pt;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:ControlText;Border" +
				":Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText" +
				";}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen" +
				"{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDa" +
				"rkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:C" +
				"ontrolDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:W" +
				"hite;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackCol" +
				"or:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeCo" +
				"lor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHe" +
				"ader{}\tSelectedRowHeader{}\t";
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Location = new System.Drawing.Point(0, 80);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(464, 216);
			this.panel2.TabIndex = 17;
			// 
			// Bud_PeriodScheme
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(464, 293);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "Bud_PeriodScheme";
			this.StateExplain = false;
			this.InputComboBoxSelectedIndexChanged += new System.EventHandler(this.Bud_PeriodScheme_InputComboBoxSelectedIndexChanged);
			this.Load += new System.EventHandler(this.Bud_PeriodScheme_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region 属性
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("控件组外观编码")]
		public string InputControlsStylesCode
		{
			set{_InputControlsStylesCode = value ;}
			get{return _InputControlsStylesCode ;}
		}
		/// <summary>
		/// 查询代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码")]
		public string QueryConditionCode
		{
			set{_QueryConditionCode = value ;}
			get{return _QueryConditionCode ;}
		}
		/// <summary>
		/// 查询名称
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称")]
		public string QueryConditionName
		{
			set{_QueryConditionName = value ;}
			get{return _QueryConditionName ;}
		}
		/// <summary>
		/// 查询代码内容
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			set{_QueryConditionCodeText = value ;}
			get{return _QueryConditionCodeText ;}
		}
		/// <summary>
		/// 查询名称内容
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称内容")]
		public string QueryConditionNameText
		{
			set{_QueryConditionNameText = value ;}
			get{return _QueryConditionNameText ;}
		}
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			set{_ServerQueryOperationObjectCode = value ;}
			get{return _ServerQueryOperationObjectCode ;}
		}
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			set{_ServerInsertOperationObjectCode = value ;}
			get{return _ServerInsertOperationObjectCode ;}
		}
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			set{_ServerUpdateOperationObjectCode = value ;}
			get{return _ServerUpdateOperationObjectCode ;}
		}
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			set{_ServerDelOperationObjectCode = value ;}
			get{return _ServerDelOperationObjectCode ;}
		}
		/// <summary>
		/// 查询条件
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件")]
		public DataSet ServerQueryCondition
		{
			set{_QueryCondition = value ;}
			get{return _QueryCondition ;}
		}

		#endregion
		#region 操作

		/// <summary>
		/// 窗口初始化
		/// </summary>
		private void Bud_PeriodScheme_Load(object sender, System.EventArgs e)
		{
			// These codes must be set before any query or save, because QueryOperation and
			// SaveButtonOperation read them to build their requests.
			this.ServerQueryOperationObjectCode = "Bud_PeriodScheme_QueryAll";
			this.ServerInsertOperationObjectCode = "Bud_PeriodScheme_Insert";
			this.InputControlsStylesCode = "Bud_PeriodScheme";
			// Runs before the lookup below, which finds and casts the control named "KjYear" in
			// this form.
			this.CommonlyInputInitialize(this.InputControlsStylesCode, 0);

			// A missing control, or one of another type, makes this cast or the next line throw.
			// AddKjYear casts the same control as HNumericUpDown.
			MyNumericUpDown = (NumericUpDown)CommonFunction.FindControl(this,"KjYear");
			MyNumericUpDown.ValueChanged += new EventHandler(MyNumericUpDown_ValueChanged);
 
			CommonProcess commonProcess = new CommonProcess();
			commonProcess.InputControlResume(this);
			// The form code is the security key. When the check fails, grid editing is turned off,
			// but the form stays open.
			if(!this.SecurityOperation())
				this.gridInputAddRow.AllowEditing = false ;
		}
		/// <summary>
		/// 事件处理
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The separator buttons have no Tag, so clicks on them end here.
			if(e.Button.Tag==null)
				return;
			switch(e.Button.Tag.ToString())
			{
				case "SysHelpButton":
					// Sends F1 as a key press, so help opens the same way as from the keyboard.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					// Puts the grid cursor on row 0 before the form closes.
					this.gridInputAddRow.Row = 0;
					this.Close();
					break;
				case "PrintSetButton":
					this.PrintSetButtonOperation();
					break;
				case "PrintButton":
					this.PrintButtonOperation();
					break;
				case "PrintViewButton":
					this.PrintViewButtonOperation();
					break;
				case "SaveButton":
					this.SaveButtonOperation();
					break;
			}
		}
		/// <summary>
		/// 打印设置
		/// </summary>
		private void PrintSetButtonOperation()
		{
			// The print setup, preview and print operations all take the style code, and preview
			// and print also take the grid.
			this.PrintSetupOperation(this.InputControlsStylesCode);
		}
		/// <summary>
		/// 打印预览
		/// </summary>
		private void PrintViewButtonOperation()
		{
			this.PrintViewOperation(this.InputControlsStylesCode,this.gridInputAddRow);
		}
		/// <summary>
		/// 打印
		/// </summary>
		private void PrintButtonOperation()
		{
			this.PrintOperation(this.InputControlsStylesCode,this.gridInputAddRow);
          
		}
		/// <summary>
		/// 安全设置
		/// </summary>
		bool SecurityOperation()
		{			
			string sStandardReportFromCode = "Bud_PeriodScheme";
			return CommonFunction.Security(sStandardReportFromCode);
		}
		
		#endregion
		#region 基本操作
		/// <summary>
		/// 查询操作
		/// </summary>
		/// <param name="dtKjYear"></param>
		public void QueryOperation(DataTable dtKjYear)
		{
			AccessDataSet commandDataSet = new AccessDataSet();
			DataSet myDataSetWhere;

			// The request is built from the query object code. The year and budget-type table is
			// then added as the query condition.
			myDataSetWhere = commandDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
			myDataSetWhere.Tables.Add(dtKjYear);
			DataSet myTable = new DataSet();
			// Execute fills myTable by ref. On success the rows come from "BaseSetDataTable"; on
			// failure the first row of its "Exception" table holds the message.
			if(StaticVariable.sZENLEREXWebService.Execute(myDataSetWhere,ref myTable))	
				gridInputAddRow.GridDataSource = myTable.Tables["BaseSetDataTable"];
			else
				MessageWindow.Show(myTable.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
		#endregion
		/// <summary>
		/// 保存按钮
		/// </summary>
		private void SaveButtonOperation()
		{
			// Row 1 is the first data row, so an empty year cell there means there is nothing to
			// save.
			if(gridInputAddRow[1,"KjYear"]==null)
				return;
			// Sets the selection to row 0 before the grid's data is read.
			this.gridInputAddRow.RowSel = 0 ;
			
			AccessDataSet commandDataSet = new AccessDataSet();
			DataSet myDataSet = commandDataSet.CreatInDataSet(this.ServerInsertOperationObjectCode);
			// 获取数据表
			DataTable myTable = this.gridInputAddRow.GridDataSource.Copy(); 
			myDataSet.Tables.Add(myTable);

			// Execute must fill this by ref. The error branch reads its "Exception" table.
			DataSet resultDataSet = null;
			if(StaticVariable.sZENLEREXWebService.Execute(myDataSet,ref resultDataSet))
			{
				// Re-runs the query for the current year and budget type, so the grid shows what
				// the server now holds.
				this.AddKjYear();
				MessageWindow.Show("保存完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				MessageWindow.Show(resultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		#region 2004-2-10

		/// <summary>
		/// 在主窗体改为执行QueryOperation方法
		/// </summary>
		private void AddKjYear()
		{
			// The controls are found by name. Both must exist with these types, or the casts fail.
			ZENLEREX.Win.UserControl.HNumericUpDown IKjYear = (ZENLEREX.Win.UserControl.HNumericUpDown)ZENLEREX.Win.Common.CommonFunction.FindControl(this,"KjYear");
			ZENLEREX.Win.UserControl.InputComboBox IBudgetTypeCode = (ZENLEREX.Win.UserControl.InputComboBox)ZENLEREX.Win.Common.CommonFunction.FindControl(this,"BudgetTypeCode");
			// A query is sent only when both the year and the budget type code are non-empty.
			// Otherwise the grid keeps its current rows.
			if(IKjYear.Value.ToString() != "" && IBudgetTypeCode.Value.Trim() != "")
			{
				DataTable dtKjYear = new DataTable("KjYearTable");
				// Columns added without a type are string columns. For example, year 2004 is
				// parsed to the int 2004 and stored as "2004".
				dtKjYear.Columns.Add("KjYear");
				dtKjYear.Columns.Add("BudgetTypeCode");
			
				DataRow drKjyear = dtKjYear.NewRow();
				drKjyear["KjYear"] = int.Parse(IKjYear.Value.ToString());
				drKjyear["BudgetTypeCode"] = IBudgetTypeCode.Value.Trim();
				
				dtKjYear.Rows.Add(drKjyear);
				// A new table is built on every call, so it never already belongs to another
				// DataSet when QueryOperation adds it.
				this.QueryOperation(dtKjYear);
			}
		}
		#endregion

		/// <summary>
		/// Any change of year reloads the grid for the new year and the current budget type.
		/// </summary>
		private void MyNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			this.AddKjYear() ;
		}

		/// <summary>
		/// Raised by the base form when an input combo box selection changes. It reloads the grid
		/// in the same way as a year change.
		/// </summary>
		private void Bud_PeriodScheme_InputComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.AddKjYear() ;

		}
	}
}
