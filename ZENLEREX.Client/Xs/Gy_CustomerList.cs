/*
 * A customer list screen built on FrmList. Toolbar clicks and shortcut keys pass a button Tag
 * through SecurityOperation and then open Gy_CustomerEdit, the Gy_CustomerQC condition dialog, the
 * inherited delete, or a save of the selected row's cash and credit values. The edit dialog gets
 * an operation state (0 add or copy, 1 update, 2 browse) and the current QueryReturnTable. If
 * ShowFormQuery is set, Load runs the query with the existing condition. Otherwise the first
 * Activated opens the condition dialog. A special-approval save is always followed by a re-query.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// Gy_CustomerList 的摘要说明。
	/// </summary>
	public class Gy_CustomerList : ZENLEREX.Win.Frm.FrmList
	{
		public  Gy_CustomerList()
		{
			//
			// Windows 窗体设计支持所必需的
			//
			InitializeComponent();
		}

		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton VariableButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private GridInput gridInputAddRow;
		private System.ComponentModel.IContainer components = null;

		#region  控制类变量定义
		private string _QueryConditionCode = string.Empty;
		private string _QueryConditionName = string.Empty;
		/// <summary>
		/// InitializeComponent sets this to Gy_Customer_VariableSave. VariableSave passes it to
		/// CreatInDataSet to build its server request.
		/// </summary>
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _ServerDelOperationObjectCode = string.Empty;
		private string  _OperationColumnID = string.Empty ;

		/// <summary>
        /// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[CategoryAttribute("新增"),
		DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]		
		public string  OperationColumnID
		{
			get
			{
				return _OperationColumnID ;
			}
			set
			{
				_OperationColumnID = value ;
			}
		}
		/// <summary>
		/// 查询条件代码
		/// </summary>
		[CategoryAttribute("新增"),
		DescriptionAttribute("查询条件代码")]		
		public string QueryConditionCode
		{
			get
			{
				return _QueryConditionCode;
			}
			set
			{
				_QueryConditionCode = value;
			}
		}

		/// <summary>
		/// 查询条件名称
		/// </summary>
		[CategoryAttribute("新增"),
		DescriptionAttribute("查询条件名称")]		
		public string QueryConditionName
		{
			get
			{
				return _QueryConditionName;
			}
			set
			{
				_QueryConditionName = value;
			}
		}

		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),
		DescriptionAttribute("Server端进行修改操作的对象代码")]		
		public string ServerUpdateOperationObjectCode
		{
			get
			{
				return _ServerUpdateOperationObjectCode;
			}
			set
			{
				_ServerUpdateOperationObjectCode = value;
			}
		}
		#endregion		

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_CustomerList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.VariableButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.BrowseButton,
																							this.CopyButton,
																							this.AddButton,
																							this.UpdateButton,
																							this.DelButton,
																							this.toolBarButton5,
																							this.QueryButton,
																							this.RefreshButton,
																							this.toolBarButton4,
																							this.VariableButton,
																							this.toolBarButton1,
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Click += new System.EventHandler(this.TitleBar_Click);
			// 
			// 
			// CopyButton
			// 
			this.CopyButton.ImageIndex = 7;
			this.CopyButton.Tag = "CopyButton";
			this.CopyButton.Text = "复制";
			this.CopyButton.ToolTipText = "通过复制当前记录内容来新增一条记录(Ctrl+C)";
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.AddButton.ToolTipText = "新增一条记录(F5)";
			// 
			// UpdateButton
			// 
			this.UpdateButton.ImageIndex = 4;
			this.UpdateButton.Tag = "UpdateButton";
			this.UpdateButton.Text = "修改";
			this.UpdateButton.ToolTipText = "修改当前记录内容(F3)";
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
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
			this.BrowseButton.ToolTipText = "浏览当前记录详细内容";
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			// 
			// VariableButton
			// 
			this.VariableButton.ImageIndex = 8;
			this.VariableButton.Tag = "VariableButton";
			this.VariableButton.Text = "特批";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// gridInputAddRow
			// 
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
			this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			this.gridInputAddRow.Colmns = null;
			this.gridInputAddRow.ColumnInfo = "1,1,0,0,0,75,Columns:";
			this.gridInputAddRow.CopyOperation = false;
			this.gridInputAddRow.DataRows = 8;
			this.gridInputAddRow.DataTableName = "";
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
			this.gridInputAddRow.Rows.Count = 1;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;WordWrap:True;Border:Flat,1,Cont" +
				"rolDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch" +
				"{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyAr" +
				"ea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackC" +
				"olor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:Whit" +
				"e;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:C" +
				"ontrolDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:W" +
				"hite;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColo" +
				"r:ControlDarkDark;ForeColor:White;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 0;
			// 
			// Gy_CustomerList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "CusCode";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Gy_CustomerList";
			this.Name = "Gy_CustomerList";
			this.ServerDelOperationObjectCode = "Gy_Customer_Delete";
			this.ServerQueryOperationObjectCode = "Gy_Customer_QueryAll";
			this.ServerUpdateOperationObjectCode = "Gy_Customer_VariableSave";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gy_CustomerList_KeyDown);
			this.Activated += new System.EventHandler(this.Gy_CustomerList_Activated);
			this.Load += new System.EventHandler(this.Gy_CustomerList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();

		}
		#endregion

		///<summary>
		/// 新增一行的操作功能
		///</summary>
		private void AddRowOperation()
		{
			// A new record gets state 0, no row condition and no Copy flag. The copy path also
			// uses state 0, but adds the current row's condition and sets Copy to true.
			Gy_CustomerEdit frm = new Gy_CustomerEdit();
			frm.QueryData = QueryReturnTable;
			frm.OperationState = 0 ;
			frm.ShowDialog();
		}

		///<summary>
		///浏览当前行的操作功能
		///</summary>
		///<parme>操作状态值==1,修改状态;==2,浏览状态;==3,删除状态</parme> 
		///<parme>是否复制当前行内容</parme> 
		private void  BrowseRowOperation(int OperationState,bool Copy)
		{
			// Stops when the grid holds only its fixed rows, or when the cursor is on the last
			// fixed row. For example, with one fixed row, Row 0 is the header and nothing opens.
			// VariableSave and SecurityOperation use the same test.
			if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed  || gridQuery1.Row == gridQuery1.Rows.Fixed  - 1 )
				return;
			
			// Runs before BrowseRowQueryCondition is handed to the dialog. InitializeComponent
			// names CusCode as the column for that condition.
			UpdateBrowseRowQueryCondition();

			
			Gy_CustomerEdit frm = new Gy_CustomerEdit();	
			frm.Copy = Copy;	
			frm.QueryCondition = BrowseRowQueryCondition;
			frm.OperationState = OperationState ;
			frm.QueryData = QueryReturnTable;
			frm.ShowDialog();
		}
		///<summary>
		///删除操作按钮
		///</summary>
		private void DeleteButtonOperation()
		{
			DeleteOperation();
		}

		/// <summary>
		/// 查询功能按钮操作
		/// </summary>
		/// <param name="bShowDialog">是否以对话框方式显示条件录入界面</param>
		private void QueryButtonOperation(bool bShowDialog)
		{
			//判断是否以对话框方式显示条件录入界面
			if(bShowDialog)
			{
				//客户查询条件录入窗口
				Gy_CustomerQC frmInputQC = new Gy_CustomerQC();

				// ShowDialog blocks until the dialog closes. A null QueryCondition afterwards is
				// treated as cancel, and the method returns without querying.
				frmInputQC.ShowDialog();
				//判断用户是否点击确认按钮
				if(frmInputQC.QueryCondition != null)
				{
					//获得查询语句
					QueryCondition = frmInputQC.QueryCondition;
					//声明一个公用方法类
					CommonProcess oFB = new CommonProcess();
					oFB.BrowseRowData(this.TitleBar,"QueryCondition",frmInputQC.TitleCondition);
				}
				else
					return;
			}	

			// When called without the dialog (from Load, Refresh or after a special-approval
			// save), the last QueryCondition is reused. If none has been set, nothing is queried.
			if (QueryCondition != null)
				QueryOperation() ;
		}

		#region 窗口方法

		/// <summary>
		/// Activated fires on every activation. IsFirstLoad limits the dialog to the first one.
		/// Refresh repaints the form before the modal dialog opens over it.
		/// </summary>
		private void Gy_CustomerList_Activated(object sender, System.EventArgs e)
		{
			//判断是否以窗体的方式显示查询条件，此标志在窗器属性(ShowFormQuery)设置
			if (ShowFormQuery)
				return;

			if (IsFirstLoad)
			{
				this.Refresh();
				IsFirstLoad = false ;
				QueryButtonOperation(true) ;
			}
		}

		private void Gy_CustomerList_Load(object sender, System.EventArgs e)
		{
			//判断是否以窗体的方式显示查询条件，此标志在窗器属性(ShowFormQuery)设置
			if (ShowFormQuery)
				QueryButtonOperation(false) ;
			
			// Editing is turned on for the whole grid and then switched off for the listed display
			// columns. Columns not in the list stay editable in place, among them the VariableCash
			// and VariableCredit cells that VariableSave reads.
			gridQuery1.AllowEditing = true;
			gridQuery1.Cols["CusCode"].AllowEditing = false;
			gridQuery1.Cols["CusName"].AllowEditing = false;			
			gridQuery1.Cols["AreaName"].AllowEditing = false;			
			gridQuery1.Cols["TradeName"].AllowEditing = false;			
			gridQuery1.Cols["CusTypeName"].AllowEditing = false;			
			gridQuery1.Cols["Email"].AllowEditing = false;			
			gridQuery1.Cols["DeptName"].AllowEditing = false;			
			gridQuery1.Cols["PersonCode"].AllowEditing = false;			
			gridQuery1.Cols["StopFlag"].AllowEditing = false;			
		    gridQuery1.Cols["Cashable"].AllowEditing = false;			
			gridQuery1.Cols["Creditable"].AllowEditing = false;			

			QueryConditionCode = "CusCode";
			QueryConditionName = "CusName";

		}

		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			BrowseRowOperation(2,false) ;
		}


		///<summary>
		///保存当前行特批数据的操作功能
		///</summary>
		///<parme>当前行号</parme>
		private void VariableSave(int CurrentRow)
		{
			//如果没有数据行或未选中数据行，则不进行保存
			if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed  || gridQuery1.Row == gridQuery1.Rows.Fixed  - 1 )
				return;

			//封装数据集合准备传到Web Service里面
			AccessDataSet oADS = new AccessDataSet();
			//封装服务器端UpdateData方法参数对象
			DataSet sGetSPData = oADS.CreatInDataSet(ServerUpdateOperationObjectCode);
			
			//下面创建服务器参数表
			DataTable sParameterTable = new DataTable("QueryCondition") ;
			// The parameter table has Name and Value columns. It gets one row each for CusCode,
			// VariableCash and VariableCredit, all taken from the grid's current row.
			sParameterTable.Columns.Add("Name") ;
			sParameterTable.Columns.Add("Value") ;
			DataRow dRow = sParameterTable.NewRow() ;
			dRow["Name"] = "CusCode";
			dRow["Value"] = gridQuery1[gridQuery1.Row,"CusCode"].ToString() ; 
			sParameterTable.Rows.Add(dRow) ;

			dRow = sParameterTable.NewRow() ;
			dRow["Name"] = "VariableCash";				
			// An empty (null) cell sends 0. Otherwise the cell text is parsed as a decimal, so
			// "1500.50" becomes 1500.50. Text that is not numeric makes decimal.Parse throw.
			if (gridQuery1[gridQuery1.Row,"VariableCash"] != null )
				dRow["Value"] = decimal.Parse(gridQuery1[gridQuery1.Row,"VariableCash"].ToString()) ;
			else
				dRow["Value"] = 0 ;
			sParameterTable.Rows.Add(dRow) ;

			dRow = sParameterTable.NewRow() ;
			dRow["Name"] = "VariableCredit";				
			if (gridQuery1[gridQuery1.Row,"VariableCredit"] != null )
				dRow["Value"] = decimal.Parse(gridQuery1[gridQuery1.Row,"VariableCredit"].ToString()) ;
			else
				dRow["Value"] = 0 ;
			sParameterTable.Rows.Add(dRow) ;
			sGetSPData.Tables.Add(sParameterTable) ;

			//调用Web Service Execute方法,返回True表示成功,False表示失败
			DataSet sGetRetSPData=new DataSet();
			// Execute returns false on failure and fills an Exception table. The first row's
			// Message is shown to the user. Success shows no message.
			bool bVariable=StaticVariable.sZENLEREXWebService.Execute(sGetSPData, ref sGetRetSPData);
			if (!bVariable) 
			{
				//如果服务器端操作失败弹出提示窗口
				MessageWindow.Show(sGetRetSPData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle ,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return ;
			}
		}
		#endregion

		/// <summary>
		/// 基本工具条按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{	
			// Separator buttons have no Tag and are ignored. Every tagged button must pass
			// SecurityOperation before its action runs.
			if(e.Button.Tag==null) return;
			if(SecurityOperation(sender,e.Button.Tag.ToString())==false) return;

			switch(e.Button.Tag.ToString())
			{
				case "CopyButton": BrowseRowOperation(0,true);
					break;
				case "AddButton": AddRowOperation();
					break;
				case "UpdateButton": BrowseRowOperation(1,false);
					break;
				case "BrowseButton": BrowseRowOperation(2,false);
					break;
				case "DelButton": DeleteButtonOperation();
					break;
				case "QueryButton": QueryButtonOperation(true);
					break;
				case "RefreshButton": QueryButtonOperation(false) ; 
					break;
				// The re-query runs whether or not the save succeeded. It also runs when
				// VariableSave returned early because no row was selected.
				case "VariableButton": 
					//存储当前选定资料行
					VariableSave(gridQuery1.Row);
					//自动刷新数据
					QueryButtonOperation(false);
					break;
				case "SysHelpButton": //系统帮助信息							
					// Sends an F1 keystroke instead of opening help directly.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton": 
					this.Close(); 
					break;
				default:  return;
			}
		}

		/// <summary>
		/// 按键操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Gy_CustomerList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The shortcuts mirror the toolbar. Each one checks that its button is Enabled and
			// runs the same security check with that button's Tag. C acts only while Ctrl is held.
			switch(e.KeyCode)
			{
				case Keys.F5 : 
				//新增
				if(AddButton.Enabled) 
				{
					if(SecurityOperation(sender,AddButton.Tag.ToString())==false) return;
					AddRowOperation();
				}
					break;
				case Keys.F3 :
					//修改	
					if(UpdateButton.Enabled) 
					{
						if(SecurityOperation(sender,UpdateButton.Tag.ToString())==false) return;
						BrowseRowOperation(1,false) ; 					
					}
					break;
				case Keys.C :
					if(CopyButton.Enabled)
					if ((Control.ModifierKeys  & Keys.Control) == Keys.Control) 
					{
						if(SecurityOperation(sender,CopyButton.Tag.ToString())==false) return;
						BrowseRowOperation(0,true);
					}
					break;
			}
		}

		/// <summary>
		/// Copy, Add, Update and Delete need the Xs_Customer_Edit right. Special approval needs
		/// Xs_CustomerVariable_Save. Every other tag returns true without a check.
		/// </summary>
		private bool SecurityOperation(object sender,string KeyString)
		{
			// A blank tag means no permission check.
			if (KeyString.Trim()=="") return true;

			string AddCmdKeys="Xs_Customer_Edit";
			string VariableCmdKeys="Xs_CustomerVariable_Save";

			switch(KeyString)
			{
				case "CopyButton":
					return CommonFunction.Security(AddCmdKeys);					
				case "AddButton":
					return CommonFunction.Security(AddCmdKeys);					
				case "UpdateButton":
					// With no data row selected, the check is skipped and true is returned. The
					// button's own guard then stops the action in BrowseRowOperation and
					// VariableSave.
					if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed  || gridQuery1.Row == gridQuery1.Rows.Fixed  - 1 )
						return true;				
					return CommonFunction.Security(AddCmdKeys);					
				case "DelButton":
					if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed  || gridQuery1.Row == gridQuery1.Rows.Fixed  - 1 )
						return true;	
					return CommonFunction.Security(AddCmdKeys);					
				case "VariableButton":
					if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed  || gridQuery1.Row == gridQuery1.Rows.Fixed  - 1 )
						return true;
					return CommonFunction.Security(VariableCmdKeys);					
				default:
					return true;
			}
		}

		private void TitleBar_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
