/*
 * Provides an editing form for a grid of bank records, loaded by bank code and saved back through
 * a web service. Load fills the query fields and server operation codes, builds the input controls
 * from a style code, empties the grid to its header rows and locks editing when the permission
 * check fails. Leaving the BankCode input with changed text either clears the grid or runs
 * QueryOperation, which sends name/value conditions and binds the returned table to the grid.
 * Toolbar clicks are routed by each button's Tag string to print, save, refresh, help or exit.
 * Saving gathers every data row into one table and sends it in a single request under the insert
 * operation code.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using System.Data;
using System.Resources;
using C1.Win.C1FlexGrid; 
//银行资料
namespace ZENLEREX.Client.PM
{
	public class PM_SortBank : ZENLEREX.Win.Frm.FrmBaseInput
	{
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase; 
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton; 
		public System.Windows.Forms.ImageList imageListBase; 
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		/// <summary>
		/// Backing fields for the designer-visible properties below; they start empty and get their
		/// values in PM_SortBank_Load.
		/// </summary>
		private string _InputControlsStylesCode = string.Empty; 		
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private string _QueryConditionCode = string.Empty; 
		private string _QueryConditionName = string.Empty; 
		private string _QueryConditionCodeText = string.Empty; 
		private string _QueryConditionNameText = string.Empty; 
		private string _ServerQueryOperationObjectCode = string.Empty;
		private string _ServerInsertOperationObjectCode = string.Empty;
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _ServerDelOperationObjectCode = string.Empty;
		private string _OperationColumnID = string.Empty;
		/// <summary>
		/// The constructor only builds the controls, so the query and server codes stay empty until
		/// the Load event runs.
		/// </summary>
		public PM_SortBank()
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
			// Owned components are released only on an explicit Dispose call, not when running
			// from the finalizer.
			if(disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// Designer-generated layout that also wires the toolbar, grid BeforeEdit,
		/// InputTextTextChangedLeave and Load handlers. Each toolbar button's Tag must match a case
		/// in toolBarBase_ButtonClick, or its clicks do nothing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PM_SortBank));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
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
			this.panel1.Size = new System.Drawing.Size(656, 42);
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
																						   this.SaveButton,
																						   this.toolBarButton4,
																						   this.RefreshButton,
																						   this.toolBarButton5,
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
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 14;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputAddRow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
			this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			this.gridInputAddRow.Colmns = null;
			this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			this.gridInputAddRow.CopyOperation = false;
			this.gridInputAddRow.DataRows = 8;
			this.gridInputAddRow.DataTableName = "";
			this.gridInputAddRow.FixedRowHeigth = 21;
			this.gridInputAddRow.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridInputAddRow.GridDataSource = null;
			this.gridInputAddRow.GridStylesCode = "";
			this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInputAddRow.Location = new System.Drawing.Point(8, 72);
			this.gridInputAddRow.Name = "gridInputAddRow";
			this.gridInputAddRow.OperationState = 0;
			this.gridInputAddRow.Print = false;
			this.gridInputAddRow.ReferenceDataOperation = false;
			this.gridInputAddRow.Resume = true;
			this.gridInputAddRow.ReturnData = true;
			this.gridInputAddRow.RowHeigth = 21;
			this.gridInputAddRow.Rows.Count = 9;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Size = new System.Drawing.Size(657, 336);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(@"Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridInputAddRow_BeforeEdit);
			// 
			// PM_SortBank
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.panel1);
			this.Name = "PM_SortBank";
			this.StateExplain = false;
			this.InputTextTextChangedLeave += new System.EventHandler(this.PM_SortBank_InputTextTextChangedLeave);
			this.Load += new System.EventHandler(this.PM_SortBank_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode = value;}
		}		 
		/// <summary>
		/// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get{return _OperationColumnID;}
			set{_OperationColumnID = value;}
		}		 
		/// <summary>
		/// 查询条件代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码")]
		public string QueryConditionCode
		{
			get{return _QueryConditionCode;}
			set{_QueryConditionCode = value;}
		} 
		/// <summary>
		/// 查询条件名称
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称")]
		public string QueryConditionName
		{
			get{return _QueryConditionName;}
			set{_QueryConditionName = value;}
		} 
		/// <summary>
		/// 查询条件代码内容
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			// The text put into the first query condition pair and copied into the
			// QueryConditionCode control on Load; it is empty unless a caller sets it before the
			// form loads.
			get{return _QueryConditionCodeText;}
			set{_QueryConditionCodeText = value;}
		}
		/// <summary>
		/// 查询条件名称内容
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称内容")]
		public string QueryConditionNameText
		{
			get{return _QueryConditionNameText;}
			set{_QueryConditionNameText = value;}
		} 
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get{return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode = value;}
		}
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get{return _ServerInsertOperationObjectCode;}
			set{_ServerInsertOperationObjectCode = value;}
		}
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get{return _ServerUpdateOperationObjectCode;}
			set{_ServerUpdateOperationObjectCode = value;}
		}
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get{return _ServerDelOperationObjectCode;}
			set{_ServerDelOperationObjectCode = value;}
		}

		private void PM_SortBank_Load(object sender, System.EventArgs e)
		{
			// These names are used twice: as names of controls looked up on the form, and as the
			// Name of the first query condition sent to the server.
			QueryConditionCode = "SortCode";
			QueryConditionName = "SortName";
            
			OperationColumnID = ""; //操作表唯一ID标识,要求网格列ID与表中ID名称相同
			// Each server code is passed to CreatInDataSet to select the server-side operation;
			// the query, toolbar save and SaveRow paths depend on these being set.
			ServerQueryOperationObjectCode = "PM_SortBank_QueryAll";
			ServerInsertOperationObjectCode = "PM_SortBank_Insert";
			ServerUpdateOperationObjectCode = "PM_SortBank_Update";
			ServerDelOperationObjectCode = "";
			InputControlsStylesCode = "PM_SortBank"; //控件组外观编码
            
			// Must run after the codes above are set, since the input controls are built from
			// InputControlsStylesCode.
			CommonlyInputInitialize(InputControlsStylesCode,0);

			//保留"列标题行"
			gridInputAddRow.Rows.Count = gridInputAddRow.Rows.Fixed;
			// Writes the preset condition texts into the inputs named by the condition codes, so
			// both fields start empty unless the texts were set beforehand.
			CommonFunction.FindControl(this,QueryConditionCode).Text = QueryConditionCodeText;
			CommonFunction.FindControl(this,QueryConditionName).Text = QueryConditionNameText;
  
			// Without edit permission the grid becomes read-only and saving is disabled; printing
			// stays available.
			if (!SecurityOperation())
			{ 
				gridInputAddRow.AllowEditing = false;				
				SaveButton.Enabled = false; 
			}			
			//设置选择的模式，focus的进入方式
			this.gridInputAddRow.SelectionMode = SelectionModeEnum.RowRange;			         
		}
		/// <summary>
		/// 执行查询操作的处理过程 
		/// </summary>
		public void QueryOperation()
		{
			//在此对象内创建入参XML流
			AccessDataSet creatXmlFlow = new AccessDataSet();
			//调用此对象的方法,并将入参代码和XML数据传入
			DataSet dsExecute = creatXmlFlow.CreatInDataSet(ServerQueryOperationObjectCode);
			
			//Add based param--QueryCondition begin
			DataTable pTable = new DataTable("QueryCondition");
			// Both columns are untyped, so they hold strings; the server reads conditions as rows
			// of Name and Value.
			pTable.Columns.Add("Name"); 
			pTable.Columns.Add("Value"); 	
			
			DataRow pRow = pTable.NewRow();
			// The query condition table holds name/value pairs; the first pair comes from the
			// properties set in Load, the second from the BankCode input.
			pRow["Name"] = QueryConditionCode;
			pRow["Value"] = QueryConditionCodeText;
			pTable.Rows.Add(pRow);

			// Assumes a MyInputText named "BankCode" exists on the form; otherwise the cast or the
			// following access fails.
			MyInputText textBankCode = (MyInputText)CommonFunction.FindControl(this,"BankCode");
			pRow = pTable.NewRow();
			pRow["Name"] = "BankCode";
			// The bank code is trimmed so stray spaces typed by the user do not change the query.
			pRow["Value"] = textBankCode.TextBoxText.ToString().Trim();
			pTable.Rows.Add(pRow);
			dsExecute.Tables.Add(pTable);
			//Add based param--QueryCondition end

			DataSet ds = new DataSet();
			// Execute reports success as its return value and fills ds through the ref argument.
			// If ds has no table with the looked-up name, the DataSet indexer yields null and the
			// grid is given null.
			if (StaticVariable.sZENLEREXWebService.Execute(dsExecute, ref ds))
			{
			    //Server端,服务器返回表名必须为StaticVariable.BaseSetDataTableName
				gridInputAddRow.GridDataSource = ds.Tables["BaseSetDataTable"];
			}
			else
			{
				// On failure the server is expected to return an "Exception" table with at least
				// one row; if it does not, this line throws.
				MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Handles every toolbar button through one switch on the Tag text; a Tag with no matching
		/// case is ignored.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separators have no Tag, and clicks on them are ignored.
			if(e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
				case "PrintSetButton":
					PrintSetButtonOperation();
					break;
				case "PrintViewButton":
					PrintViewButtonOperation();				
					break; 
				case "PrintButton":
					PrintButtonOperation();
					break; 
				case "SaveButton":
					SaveButtonOperation();
					break;
				case "RefreshButton":
					// Refresh reruns the same query with the current BankCode text.
					QueryOperation();
					break;
				case "SysHelpButton":
					// Help is raised through the F1 key so it follows the same path as pressing
					// F1.
					SendKeys.Send("{F1}"); 
					break; 
				case "ExitButton":
					// Moving off data rows before closing ends any open cell edit.
					gridInputAddRow.Row = 0; 
					this.Close();
					break;
			}		
		}
		/// <summary>
		/// Sends a single grid row through the insert operation and reports whether the server
		/// accepted it.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{ 
			// Builds a request holding just the one row's table under the insert code, the same
			// code the toolbar save uses for all rows.
			AccessDataSet creatXmlFlow = new AccessDataSet();	 
			DataSet dsExecute = creatXmlFlow.CreatInDataSet(ServerInsertOperationObjectCode);
			dsExecute.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
			DataSet ds = new DataSet(); 
			if (StaticVariable.sZENLEREXWebService.Execute(dsExecute, ref ds))
			{
				return true;
			}
			else
			{
				MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}
		/// <summary>
		/// Unlike SaveRow, sends all data rows in one request, so the server accepts or rejects
		/// them together.
		/// </summary>
		private void SaveButtonOperation()
		{
			// Only the fixed header rows are left, so there is nothing to save.
			if (gridInputAddRow.Rows.Count==gridInputAddRow.Rows.Fixed)
			{
				MessageWindow.Show("数据行不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// Moving selection to row 0 before validating takes the cursor off any data row, so a
			// value still being edited is ended before DataValidity checks the rows.
			gridInputAddRow.Select(0,-1);
			// When the grid reports invalid data, the save stops before any request is built.
			if (!gridInputAddRow.DataValidity())
			{
				return;
			}

			//在此对象内创建入参XML流
			AccessDataSet creatXmlFlow = new AccessDataSet();
			//调用此对象的方法,并将入参代码和XML数据传入
			DataSet dsExecute = creatXmlFlow.CreatInDataSet(ServerInsertOperationObjectCode);

			//调用保存过程
			DataTable t = gridInputAddRow.GetGridRowData(gridInputAddRow.Rows.Fixed).Copy();
			// The server looks for a table with this name first and falls back to the first table,
			// so the name must match what the server expects.
			t.TableName = "BaseSetDataTable"; //定义表名,Server端首先进行查找,如果没有找到,则查找第一个;如存在,则一定要定义相同名的表名.
			// Starts one past Rows.Fixed because that row is already in t; with a single data row
			// the loop does not run.
			for (int i=gridInputAddRow.Rows.Fixed+1;i<gridInputAddRow.Rows.Count;i++)
			{
				// t is a copy, so importing rows does not change the table returned for the first
				// data row. With Rows.Fixed 1 and Rows.Count 4, t starts with row 1 and the loop
				// imports rows 2 and 3, giving three rows.
				t.ImportRow(gridInputAddRow.GetGridRowData(i).Rows[0]);
			}
			dsExecute.Tables.Add(t);

			DataSet ds = new DataSet(); 
			// After a successful save the grid is not reloaded and keeps the rows it already
			// shows.
			if (StaticVariable.sZENLEREXWebService.Execute(dsExecute, ref ds))
			{
				MessageWindow.Show("保存成功！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			} 
		}

		/// <summary>
		/// Runs when a form input loses focus after its text changed; only BankCode triggers a
		/// reload.
		/// </summary>
		private void PM_SortBank_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			// The cast assumes every control raising this event is a MyInputText.
			MyInputText theControl = (MyInputText)sender;
			if(theControl.Name == "BankCode")
			{
				// An empty bank code clears the grid instead of querying with an empty key.
				if (theControl.TextBoxText.ToString().Trim() =="")
				{
					gridInputAddRow.Clear();
				}
				else
				{
					QueryOperation();
				}
			    
			}
		}
		private void PrintSetButtonOperation()  
		{
			// The style code doubles as the key for print settings, so setup, preview and print
			// share one configuration.
			PrintSetupOperation(InputControlsStylesCode);
		}
		private void PrintViewButtonOperation() 
		{
			//当前控件
			Control controlInput = CommonFunction.FindControl(this,"gridInputAddRow");			
			// Looks the grid up by the Name assigned in InitializeComponent; renaming the grid
			// would break both preview and print.
			PrintViewOperation(InputControlsStylesCode,controlInput);
		}
		private void PrintButtonOperation() 
		{ 
			//当前控件
			Control controlInput = CommonFunction.FindControl(this,"gridInputAddRow");
			PrintOperation(InputControlsStylesCode,controlInput);
		}
        
		/// <summary>
		///检查用户权限
		/// </summary>
		/// <returns></returns>
		private bool SecurityOperation()
		{
			//授权码
			string processCode = "PM_Sort_Edit";
 
 			// The result decides in Load whether the grid is editable and Save is enabled.
 			return CommonFunction.Security(processCode,false); 
		}

		/// <summary>
		/// Compares the flag as text, so a boolean true, whose ToString gives "True", also blocks
		/// the edit.
		/// </summary>
		private void gridInputAddRow_BeforeEdit(object sender, RowColEventArgs e)
		{
			// ItemName cannot be edited on rows whose IdColumnFlag reads "True".
			if(e.Col == gridInputAddRow.Cols["ItemName"].Index && gridInputAddRow[e.Row,"IdColumnFlag"].ToString().Trim() == "True")
				e.Cancel = true;
		}
	}
}
