/*
 * Maintains a grid of employee records, each with a stop flag, a payroll bank and an account
 * number, and keeps every edit in step with a web service. On load the form sets the server object
 * codes, fills the grid through QueryOperation and locks the editing buttons if the user lacks the
 * edit right. Toolbar clicks are sent by the button Tag to handlers that query, add, delete,
 * select all, set the stop flag, or set or clear the bank on the selected range of rows. Every
 * write goes through SaveRow, which inserts rows without an ID and updates the rest. SaveRow runs
 * when the user leaves an edited row and once for each row changed in bulk.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.PM
{
	/// <summary>
	/// PM_SortEmp 的摘要说明。
	/// </summary>
	public class PM_SortEmp : FrmBaseInput
	{
		/// <summary>
		/// Toolbar host docked to the top of the form; the grid below it holds the data.
		/// </summary>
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
		/// The single data grid. Row and RowSel mark the two ends of the selected range, and
		/// OperationColumnID names the column that holds each saved row's server ID.
		/// </summary>
		private GridInput gridInputAddRow;
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton AllButton;
		private System.Windows.Forms.ToolBarButton StopButton;
		private System.Windows.Forms.ToolBarButton ResumeButton;
		private System.Windows.Forms.ToolBarButton BankButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region 新增属性

		/// <summary>
		/// Backing fields for the properties below. PM_SortEmp_Load assigns all of them except the
		/// two condition texts, before any server call reads them.
		/// </summary>
		private string _InputControlsStylesCode			= string.Empty;
		private string _QueryConditionCode				= string.Empty;
		private string _QueryConditionName				= string.Empty;
		private string _QueryConditionCodeText			= string.Empty;
		private string _QueryConditionNameText			= string.Empty;
		private string _ServerQueryOperationObjectCode	= string.Empty;
		private string _ServerInsertOperationObjectCode	= string.Empty;
		private string _ServerUpdateOperationObjectCode	= string.Empty;
		private string _ServerDelOperationObjectCode	= string.Empty;
		private string _OperationColumnID				= string.Empty;

		#endregion


		public PM_SortEmp()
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
			// Only an explicit Dispose call frees the container, which owns the toolbar image
			// list.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the toolbar and the grid. Each button's Tag string must match a case label in
		/// toolBarBase_ButtonClick. Separators get no Tag, so clicks on them do nothing. The
		/// refresh button and the separator before it are created hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PM_SortEmp));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.AllButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.StopButton = new System.Windows.Forms.ToolBarButton();
			this.ResumeButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.BankButton = new System.Windows.Forms.ToolBarButton();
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
			this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.PrintSetButton,
																						   this.PrintButton,
																						   this.PrintViewButton,
																						   this.toolBarButton,
																						   this.AddButton,
																						   this.QueryButton,
																						   this.AllButton,
																						   this.DelButton,
																						   this.toolBarButton1,
																						   this.StopButton,
																						   this.ResumeButton,
																						   this.toolBarButton3,
																						   this.BankButton,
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
			// AddButton
			// 
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "增加";
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			// 
			// AllButton
			// 
			this.AllButton.ImageIndex = 12;
			this.AllButton.Tag = "AllButton";
			this.AllButton.Text = "全选";
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// StopButton
			// 
			this.StopButton.ImageIndex = 13;
			this.StopButton.Tag = "StopButton";
			this.StopButton.Text = "停发";
			// 
			// ResumeButton
			// 
			this.ResumeButton.ImageIndex = 15;
			this.ResumeButton.Tag = "ResumeButton";
			this.ResumeButton.Text = "恢复";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// BankButton
			// 
			this.BankButton.ImageIndex = 14;
			this.BankButton.Tag = "BankButton";
			this.BankButton.Text = "银行";
			this.BankButton.ToolTipText = "设置职员工资代发银行";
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
			this.RefreshButton.Visible = false;
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton5.Visible = false;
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
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{" +
				"BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeCo" +
				"lor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Bo" +
				"rder:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\t" +
				"Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:Contro" +
				"lDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;" +
				"}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:Cont" +
				"rolDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:Whit" +
				"e;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.gridInputAddRow.DoubleClick += new System.EventHandler(this.gridInputAddRow_DoubleClick);
			// 
			// PM_SortEmp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.panel1);
			this.Name = "PM_SortEmp";
			this.StateExplain = false;
			this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.PM_SortEmp_InputGridCellEditChange);
			this.Load += new System.EventHandler(this.PM_SortEmp_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);

		}


		#region 属性设置

		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get
			{
				return _InputControlsStylesCode;
			}
			set
			{
				_InputControlsStylesCode = value;
			}
		}


		/// <summary>
		/// 操作表唯一ID标识
		/// <para>要求网格列ID与表中ID名称相同</para>
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get
			{
				return _OperationColumnID;
			}
			set
			{
				_OperationColumnID = value;
			}
		}


		/// <summary>
		/// 查询条件代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码")]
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
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称")]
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
		/// 查询条件代码内容
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			get
			{
				return _QueryConditionCodeText;
			}
			set
			{
				_QueryConditionCodeText = value;
			}
		}


		/// <summary>
		/// 查询条件名称内容
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("查询条件名称内容")]
		public string QueryConditionNameText
		{
			get
			{
				return _QueryConditionNameText;
			}
			set
			{
				_QueryConditionNameText = value;
			}
		}


		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get
			{
				return _ServerQueryOperationObjectCode;
			}
			set
			{
				_ServerQueryOperationObjectCode = value;
			}
		}

		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get
			{
				return _ServerInsertOperationObjectCode;
			}
			set
			{
				_ServerInsertOperationObjectCode = value;
			}
		}

		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行修改操作的对象代码")]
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

		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[CategoryAttribute("新增"),DescriptionAttribute("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get
			{
				return _ServerDelOperationObjectCode;
			}
			set
			{
				_ServerDelOperationObjectCode = value;
			}
		}

		#endregion

		/// <summary>
		/// Configures and first fills the form. The codes are set first, because
		/// CommonlyInputInitialize receives InputControlsStylesCode and the server calls read the
		/// object codes.
		/// </summary>
		private void PM_SortEmp_Load(object sender, System.EventArgs e)
		{
			this.QueryConditionCode = "SortCode";
			this.QueryConditionName = "SortName";
			this.OperationColumnID = "SortEmpID";

			this.ServerQueryOperationObjectCode = "PM_SortEmp_QueryAll";
			this.ServerInsertOperationObjectCode = "PM_SortEmp_Insert";
			this.ServerUpdateOperationObjectCode = "PM_SortEmp_Update";
			this.ServerDelOperationObjectCode = "PM_SortEmp_Delete";
            this.InputControlsStylesCode = "PM_SortEmp";

			// Grid rows are cut back to the fixed header rows, so the list starts empty until the
			// query below binds the server result.
			this.CommonlyInputInitialize(this.InputControlsStylesCode,0);
			this.gridInputAddRow.Rows.Count = this.gridInputAddRow.Rows.Fixed;

			this.QueryOperation();
			// Copies the condition texts into the controls whose names are the condition codes. A
			// missing control would make FindControl's result unusable here.
			CommonFunction.FindControl(this,this.QueryConditionCode).Text = this.QueryConditionCodeText;
			CommonFunction.FindControl(this,this.QueryConditionName).Text = this.QueryConditionNameText;

			// Without the edit right the grid becomes read-only and every button that writes data
			// is disabled. Print, query, help and exit stay usable.
			if(this.SecurityOperation()==false)
			{	
				this.gridInputAddRow.AllowEditing= false;
				this.DelButton.Enabled = false;
				this.AddButton.Enabled = false;
				this.AllButton.Enabled = false;
				this.ResumeButton.Enabled = false;
				this.StopButton.Enabled = false;
				this.BankButton.Enabled = false;
			}
			// Set again after the base initialisation so that Row and RowSel can span a range,
			// which the delete, stop, resume and bank handlers depend on.
			this.gridInputAddRow.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
		}



		/// <summary>
		/// Sends a request built from the query object code to the service. It carries one
		/// Name/Value pair in QueryCondition, here the SortCode condition and its text, plus an
		/// empty AddQueryCondition table.
		/// </summary>
		public void QueryOperation()
		{
			AccessDataSet myDataSet		= new AccessDataSet();
			DataSet aclearDataSet		= myDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
			DataTable QueryCondition	= new DataTable("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			DataRow newRow				= QueryCondition.NewRow();
			newRow["Name"]				= this.QueryConditionCode;
			newRow["Value"]				= this.QueryConditionCodeText;
			QueryCondition.Rows.Add(newRow);
			aclearDataSet.Tables.Add(QueryCondition);
			DataTable AddQueryCondition	= new DataTable("AddQueryCondition");
			aclearDataSet.Tables.Add(AddQueryCondition);
			DataSet dataset				= new DataSet();
			// Execute returns true on success and fills the reply DataSet. On failure the reply
			// carries an Exception table whose first row holds the message shown below.
			if(StaticVariable.sZENLEREXWebService.Execute(aclearDataSet,ref dataset)== true)
			{
				// Rebinding replaces all grid rows. The LblCount label then shows the number of
				// rows returned, for example 12 rows gives "人数:12".
				this.gridInputAddRow.GridDataSource =  dataset.Tables["BaseSetDataTable"];
				HLabel label = ((HLabel)(CommonFunction.FindControl(this,"LblCount")));
				label.Text = "人数:"+dataset.Tables["BaseSetDataTable"].Rows.Count.ToString().Trim();
			}
			else
			{
				MessageWindow.Show(dataset.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
			}
		}
		/// <summary>
		/// Dispatches on the clicked button's Tag string, not on the button object. Separators have
		/// no Tag and fall out at the null check.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag != null)
			{
				string Tag = e.Button.Tag.ToString();
				switch(Tag)
				{
					case "PrintSetButton":
					{
						PrintSetButtonOperation();
						break;
					}
					case "PrintViewButton":
					{
						PrintViewButtonOperation();
						break;
					}
					case "PrintButton":
					{
						PrintButtonOperation();
						break;
					}
					case "AddButton":
					{
						AddButtonOperation();
						break;
					}
					case "QueryButton":
					{
						QueryButtonOperation();
						break;
					}
					case "AllButton":
					{
						AllButtonOperation();
						break;
					}
					case "StopButton":
					{
						StopButtonOperation();
						break;
					}
					case "ResumeButton":
					{
						ResumeButtonOperation();
						break;
					}
					case "DelButton":
					{
						this.DeleteOperation();
						break;
					}
					case "BankButton":
					{
						BankButtonOperation();
						break;
					}
					case "RefreshButton":
					{
						this.QueryOperation();
						break;
					}
					case "SysHelpButton":
					{
						// Help is reached by sending an F1 keystroke to the form rather than by
						// opening help directly.
						SendKeys.Send("{F1}");
						break;
					}
					case "ExitButton":
					{
						// Moves the cursor to row 0 before closing. If leaving the edited row
						// raises RowEditChange and the save fails, that handler sets the cursor
						// back to the row. The row is then no longer 0 and the form stays open.
						this.gridInputAddRow.Row = 0;
						if (this.gridInputAddRow.Row == 0)
							this.Close();
						break;
					}
				}
			}
		}



		/// <summary>
		/// Runs when the user leaves an edited row. It first rejects an account number another
		/// employee already uses with the same bank, then saves the row.
		/// </summary>
		private void gridInputAddRow_RowEditChange(object sender, GridInput.RowChangeEventArgs e)
		{
			// The duplicate check runs only when a bank is set. Rows with an empty BankCode go
			// straight to SaveRow.
			if(this.gridInputAddRow[e.Row,"BankCode"].ToString().Trim()!= "")			//检测为职员设置代发银行后账户是否重复
			{
				AccessDataSet myDataSet		= new AccessDataSet();
				// The check request passes three Name/Value pairs: PersonCode, BankCode and
				// Accounts, all taken from the edited row.
				DataSet dataset				= myDataSet.CreatInDataSet("PM_SortEmp_Accounts");
				DataTable QueryCondition	= new DataTable("QueryCondition");
				QueryCondition.Columns.Add("Name");
				QueryCondition.Columns.Add("Value");
				DataRow newRow				= QueryCondition.NewRow();
				newRow["Name"]				= "PersonCode";
				newRow["Value"]				= this.gridInputAddRow[e.Row,"PersonCode"].ToString().Trim();
				QueryCondition.Rows.Add(newRow);
				newRow						= QueryCondition.NewRow();
				newRow["Name"]				= "BankCode";
				newRow["Value"]				= this.gridInputAddRow[e.Row,"BankCode"].ToString().Trim();
				QueryCondition.Rows.Add(newRow);
				newRow						= QueryCondition.NewRow();
				newRow["Name"]				= "Accounts";
				newRow["Value"]				= this.gridInputAddRow[e.Row,"Accounts"].ToString().Trim();
				QueryCondition.Rows.Add(newRow);
				dataset.Tables.Add(QueryCondition);
				DataSet myDataSet1			= new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dataset,ref myDataSet1))
				{
					// Any returned row counts as a clash. The first one supplies the person code
					// and name for the message. The account cell is cleared and the save is
					// skipped, but the row move is not cancelled.
					if(myDataSet1.Tables["BaseSetDataTable"].Rows.Count != 0)
					{
						MessageWindow.Show("与"+myDataSet1.Tables["BaseSetDataTable"].Rows[0]["PersonCode"].ToString().Trim()+"号"+myDataSet1.Tables["BaseSetDataTable"].Rows[0]["PersonName"].ToString().Trim()+"的帐号重复！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						this.gridInputAddRow[e.Row,"Accounts"]="";
						return;
					}
				}
				else
				{
					// A service failure also skips the save and leaves the row move allowed.
					MessageWindow.Show(myDataSet1.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
					return;
				}
			}
		
			// A failed save cancels the row change and puts the cursor back, so the user stays on
			// the row until it saves or the value is fixed.
			if(!SaveRow(e.Row))
			{
				e.Cancel = true;
				this.gridInputAddRow.Row = e.Row;
			}
		}


		#region SaveRow(int CurrentRow) 保存当前行数据
		/// <summary>
		/// 保存当前行数据
		/// <para>当前被操作行</para>
		/// </summary>
		/// <param name="CurrentRow">当前行</param>
		private bool SaveRow(int CurrentRow)
		{
			// An empty ID cell marks a row the server has not seen, so it is inserted. Any other
			// row is updated.
			if(this.gridInputAddRow[CurrentRow,this.OperationColumnID]==null)
			{
				AccessDataSet myDataSet	= new AccessDataSet();
				DataSet dataset			= myDataSet.CreatInDataSet(this.ServerInsertOperationObjectCode);
				// GetGridRowData supplies the row as a DataTable. It is sent alongside the table
				// that CreatInDataSet prepared for the insert object.
				dataset.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet myDataSet1		= new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dataset,ref myDataSet1))
				{
					// The server returns the new ID in the first row of CurrentID. Writing it back
					// makes later edits of this row take the update path instead of inserting
					// again.
					this.gridInputAddRow[CurrentRow,this.OperationColumnID] = myDataSet1.Tables["CurrentID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
					MessageWindow.Show(myDataSet1.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
					// Returning false after the message lets gridInputAddRow_RowEditChange cancel
					// the row change. Bulk callers ignore the result and go on to the next row.
					return false;
				}
			}
			else
			{
				AccessDataSet myDataSet	= new AccessDataSet();
				DataSet dataset			= myDataSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);
				dataset.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet myDataSet1		= new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dataset,ref myDataSet1)==false)
				{
					MessageWindow.Show(myDataSet1.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
					return false;
				}
				return true;
			}
		}
		#endregion


		#region DeleteOperation() 删除操作
		/// <summary>
		/// 删除操作
		/// </summary>
		private void DeleteOperation()
		{
			// Does nothing on an empty grid or when the cursor sits on the last fixed row.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed||this.gridInputAddRow.Row==this.gridInputAddRow.Rows.Fixed-1)
			{
				return;
			}
			// Row and RowSel may be in either order, depending on the direction of selection. The
			// smaller one is passed first so the range loop counts upward. For example, Row 5 and
			// RowSel 2 delete rows 2 to 5.
			if(this.gridInputAddRow.Row<=this.gridInputAddRow.RowSel)
			{
				this.DeleteRowOperation(this.gridInputAddRow.Row,this.gridInputAddRow.RowSel);
			}
			else
			{
				this.DeleteRowOperation(this.gridInputAddRow.RowSel,this.gridInputAddRow.Row);
			}

			HLabel label = ((HLabel)(CommonFunction.FindControl(this,"LblCount")));
			// The count is the grid row count minus one header row. For example, 9 rows after the
			// delete show "人数:8".
			label.Text = "人数:"+(this.gridInputAddRow.Rows.Count-1).ToString().Trim();
		}
		#endregion


		#region DeleteRowOperation(int CurrentRow, int EndRow) 循环删除操作
		/// <summary>
		/// 循环删除操作
		/// </summary>
		/// <param name="CurrentRow">开始行</param>
		/// <param name="EndRow">结束行</param>
		private void DeleteRowOperation(int CurrentRow, int EndRow)
		{
			// Same guard as DeleteOperation, applied to the start row of the range.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed||CurrentRow==this.gridInputAddRow.Rows.Fixed-1)
			{
				return;
			}
			// If the start row has no ID yet, only that row is removed from the grid and nothing
			// is sent to the server.
			if(this.gridInputAddRow[CurrentRow,this.OperationColumnID]==null)
			{
				gridInputAddRow.DelRow(CurrentRow);
			}
			else
			{
				AccessDataSet myDataSet		= new AccessDataSet();
				DataSet dataset				= myDataSet.CreatInDataSet(this.ServerDelOperationObjectCode);
				// Otherwise one request row is built for each grid row in the range. Each pairs
				// the ID column name with that row's ID value in a column named SortEmpID.
				DataTable QueryCondition	= new DataTable("QueryCondition");
				QueryCondition.Columns.Add("Name");
                QueryCondition.Columns.Add("SortEmpID");
				for(int i = CurrentRow;i<=EndRow;i++)
				{
					DataRow newRow				= QueryCondition.NewRow();
					newRow["Name"]				= this.OperationColumnID;
                    newRow["SortEmpID"] = this.gridInputAddRow[i, this.OperationColumnID];
					QueryCondition.Rows.Add(newRow);
				}
				dataset.Tables.Add(QueryCondition);
				DataSet myDataSet1			= new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(dataset,ref myDataSet1))
				{
					// The current column is saved and restored around setting it to -1, before any
					// rows are removed.
					int PointCol = this.gridInputAddRow.Col;		//记录当前光标位置
					this.gridInputAddRow.Col = -1;
					this.gridInputAddRow.Col = PointCol;
					// Rows are removed from the bottom up, so deleting one row does not shift the
					// indexes of the rows still to be removed. If the server call fails, no grid
					// row is removed.
					for(int i = EndRow;i>=CurrentRow;i--)
					{
						gridInputAddRow.DelRow(i);
					}
				}
				else
				{
					MessageWindow.Show(myDataSet1.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
				}
			}
		}
		#endregion


		#region PrintSetButtonOperation() 打印设置
		/// <summary>
		/// 打印设置操作
		/// </summary>
		private void PrintSetButtonOperation()
		{
			// Print setup, preview and print all pass InputControlsStylesCode to the base form's
			// print methods as the layout key.
			this.PrintSetupOperation(this.InputControlsStylesCode);
		}
		#endregion


		#region PrintViewButtonOperation() 打印预览
		/// <summary>
		/// 打印预览
		/// </summary>
		private void PrintViewButtonOperation()
		{
			// The grid is looked up by the Name set in InitializeComponent. Renaming the control
			// breaks printing.
			Control BillBox = CommonFunction.FindControl(this,"gridInputAddRow");
			this.PrintViewOperation(this.InputControlsStylesCode,BillBox);		
		}
		#endregion


		#region PrintButtonOperation() 打印操作
		/// <summary>
		/// 打印操作
		/// </summary>
		private void PrintButtonOperation()
		{
			Control BillBox = CommonFunction.FindControl(this,"gridInputAddRow");
			this.PrintOperation(this.InputControlsStylesCode,BillBox);
		}
		#endregion


		#region SecurityOperation() 权限设置
		/// <summary>
		/// 权限设置
		/// </summary>
		private bool SecurityOperation()
		{
			// The edit right is checked against this function code. The result decides only which
			// buttons are enabled in PM_SortEmp_Load.
			string FunctionsCode = "PM_Sort_Edit";
			return CommonFunction.Security(FunctionsCode,false);
		}
		#endregion


		private void gridInputAddRow_DoubleClick(object sender, System.EventArgs e)
		{
			// Same empty-grid and fixed-row guard as the delete and stop handlers.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed||this.gridInputAddRow.Row==this.gridInputAddRow.Rows.Fixed-1)
			{
				return;
			}
			// Warns, without changing anything, when the user double-clicks the Accounts column of
			// a row that has no bank name.
			if(this.gridInputAddRow[this.gridInputAddRow.Row,"BankName"].ToString().Trim()== ""&&this.gridInputAddRow.Cols[this.gridInputAddRow.Col].Name == "Accounts")
			{
				MessageWindow.Show("没有代发银行，不必录入帐号！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Handles cell edits raised through the base form. It clears an account entered on a row
		/// without a bank, which also stops the duplicate check from running on it.
		/// </summary>
		private void PM_SortEmp_InputGridCellEditChange(object sender, GridInput.RowChangeEventArgs e)
		{
			// The guard checks the grid's cursor row, while the test below uses the event's row
			// and column.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed||this.gridInputAddRow.Row==this.gridInputAddRow.Rows.Fixed-1)
			{
				return;
			}
			if(this.gridInputAddRow[e.Row,"BankName"].ToString().Trim()== ""&&this.gridInputAddRow.Cols[e.Col].Name == "Accounts")
			{
				MessageWindow.Show("没有代发银行，不必录入帐号！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.gridInputAddRow[e.Row,e.Col]="";
			}
		}


		#region AddButtonOperation() 新增操作
		/// <summary>
		/// 新增操作
		/// </summary>
		private void AddButtonOperation()
		{
			// The condition dialog opens modally with state "1" for adding; QueryButtonOperation
			// opens the same dialog with state "2".
			PM_SortEmpAddQc PM_SortEmpAddQc = new PM_SortEmpAddQc();
			PM_SortEmpAddQc.state="1";
			PM_SortEmpAddQc.ShowDialog();
			AccessDataSet myDataSet		= new AccessDataSet();
			DataSet dataset				= myDataSet.CreatInDataSet("PM_SortEmp_Add");
			// A null QueryCondition from the dialog ends the operation with no server call.
			if(PM_SortEmpAddQc.QueryCondition != null)
			{
				// The dialog's table is copied and renamed because a DataTable can belong to only
				// one DataSet, and this request also carries its own table named QueryCondition.
				// Table names in a DataSet must be unique.
				DataTable table				= PM_SortEmpAddQc.QueryCondition.Tables["QueryCondition"].Copy();
				table.TableName				= "AddQueryCondition";
				dataset.Tables.Add(table);
			}
			else
			{
				return;
			}
			DataTable QueryCondition	= new DataTable("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			DataRow newRow				= QueryCondition.NewRow();
			newRow["Name"]				= this.QueryConditionCode.ToString().Trim();
			newRow["Value"]				= this.QueryConditionCodeText.ToString().Trim();
			QueryCondition.Rows.Add(newRow);
			dataset.Tables.Add(QueryCondition);

			DataSet dataset1				= new DataSet();
			// On success the grid is rebound to the full list. The number of people added comes
			// from the first cell of RenShuDataTable.
			if(StaticVariable.sZENLEREXWebService.Execute(dataset,ref dataset1)== true)
			{
				this.gridInputAddRow.GridDataSource =  dataset1.Tables["BaseSetDataTable"];
				HLabel label = ((HLabel)(CommonFunction.FindControl(this,"LblCount")));
				label.Text = "人数:"+dataset1.Tables["BaseSetDataTable"].Rows.Count.ToString().Trim();
                MessageWindow.Show("新增" + dataset1.Tables["RenShuDataTable"].Rows[0][0].ToString().Trim()+ "人", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageWindow.Show(dataset1.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
			}
		}
		#endregion


		#region QueryButtonOperation() 查询操作
		/// <summary>
		/// 查询操作
		/// </summary>
		private void QueryButtonOperation()
		{
			// Works the same way as AddButtonOperation, but sends the chosen conditions to the
			// query object and shows no count of added people.
			PM_SortEmpAddQc PM_SortEmpAddQc = new PM_SortEmpAddQc();
			PM_SortEmpAddQc.state="2";
			PM_SortEmpAddQc.ShowDialog();
			AccessDataSet myDataSet		= new AccessDataSet();
			DataSet dataset				= myDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
			if(PM_SortEmpAddQc.QueryCondition != null)
			{
				DataTable table				= PM_SortEmpAddQc.QueryCondition.Tables["QueryCondition"].Copy();
				table.TableName				= "AddQueryCondition";
				dataset.Tables.Add(table);
			}
			else
			{
				return;
			}
			DataTable QueryCondition	= new DataTable("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			DataRow newRow				= QueryCondition.NewRow();
			newRow["Name"]				= this.QueryConditionCode.ToString().Trim();
			newRow["Value"]				= this.QueryConditionCodeText.ToString().Trim();
			QueryCondition.Rows.Add(newRow);
			dataset.Tables.Add(QueryCondition);

			DataSet dataset1				= new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(dataset,ref dataset1)== true)
			{
				this.gridInputAddRow.GridDataSource =  dataset1.Tables["BaseSetDataTable"];
				HLabel label = ((HLabel)(CommonFunction.FindControl(this,"LblCount")));
				label.Text = "人数:"+dataset1.Tables["BaseSetDataTable"].Rows.Count.ToString().Trim();
			}
			else
			{
				MessageWindow.Show(dataset1.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				
			}
		}
		#endregion


		#region AllButtonOperation() 全选操作
		/// <summary>
		/// 全选操作
		/// </summary>
		private void AllButtonOperation()
		{
			// Selects every data row. For example, with 1 fixed row and 9 rows in all, Row becomes
			// 1 and RowSel becomes 8.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed)
			{
				return;
			}
			this.gridInputAddRow.Row = this.gridInputAddRow.Rows.Fixed;
			this.gridInputAddRow.RowSel = this.gridInputAddRow.Rows.Count-1;
		}
		#endregion


		#region StopButtonOperation() 停发操作
		/// <summary>
		/// 停发操作
		/// </summary>
		private void StopButtonOperation()
		{
			// Sets StopFlag to 1 on every row between Row and RowSel and saves each row at once,
			// one service call per row.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed||this.gridInputAddRow.Row==this.gridInputAddRow.Rows.Fixed-1)
			{
				return;
			}
			int i = 0;
			// Redraw is off during the loop, so the grid repaints once at the end rather than
			// after every row.
			this.gridInputAddRow.Redraw = false;

			// The loop walks from Row toward RowSel in whichever direction the selection runs.
			// Both ends are included.
			if(this.gridInputAddRow.Row<=this.gridInputAddRow.RowSel)
			{
				for(i=this.gridInputAddRow.Row;i<=this.gridInputAddRow.RowSel;i++)
				{
					this.gridInputAddRow[i,"StopFlag"] = 1;
					this.SaveRow(i);
				}
			}
			else
			{
				for(i=this.gridInputAddRow.Row;i>=this.gridInputAddRow.RowSel;i--)
				{
					this.gridInputAddRow[i,"StopFlag"] = 1;
					this.SaveRow(i);
				}
			}
			this.gridInputAddRow.Redraw = true;
		}
		#endregion


		#region ResumeButtonOperation() 恢复操作
		/// <summary>
		/// 恢复操作
		/// </summary>
		private void ResumeButtonOperation()
		{
			// Mirror of StopButtonOperation that sets StopFlag to 0. Its guard checks only for an
			// empty grid, not for the fixed-row cursor position.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed)
			{
				return;
			}
			int i = 0;
			this.gridInputAddRow.Redraw = false;

			if(this.gridInputAddRow.Row<=this.gridInputAddRow.RowSel)
			{
				for(i=this.gridInputAddRow.Row;i<=this.gridInputAddRow.RowSel;i++)
				{
					this.gridInputAddRow[i,"StopFlag"] = 0;
					this.SaveRow(i);
				}
			}
			else
			{
				for(i=this.gridInputAddRow.Row;i>=this.gridInputAddRow.RowSel;i--)
				{
					this.gridInputAddRow[i,"StopFlag"] = 0;
					this.SaveRow(i);
				}
			}
			this.gridInputAddRow.Redraw = true;
		}
		#endregion


		#region BankButtonOperation() 银行操作
		/// <summary>
		/// 银行操作
		/// </summary>
		private void BankButtonOperation()
		{
			// Applies a bank chosen in the PM_EmpBank dialog to every selected row and saves each
			// row.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed||this.gridInputAddRow.Row==this.gridInputAddRow.Rows.Fixed-1)
			{
				return;
			}
			PM_EmpBank BankForm = new PM_EmpBank();
			BankForm.ShowDialog();
			// An empty BankCode from the dialog leaves the rows untouched.
			if(BankForm.BankCode != "")
			{
				// This fixed BankCode string means clear. BankCode, BankName and Accounts are all
				// emptied on every selected row.
				if(BankForm.BankCode == "清空")
				{
					int i = 0;
					this.gridInputAddRow.Redraw = false;

					if(this.gridInputAddRow.Row<=this.gridInputAddRow.RowSel)
					{
						for(i=this.gridInputAddRow.Row;i<=this.gridInputAddRow.RowSel;i++)
						{
							this.gridInputAddRow[i,"BankCode"] = "";
							this.gridInputAddRow[i,"BankName"] = "";
							this.gridInputAddRow[i,"Accounts"] = "";
							this.SaveRow(i);
						}
					}
					else
					{
						for(i=this.gridInputAddRow.Row;i>=this.gridInputAddRow.RowSel;i--)
						{
							this.gridInputAddRow[i,"BankCode"] = "";
							this.gridInputAddRow[i,"BankName"] = "";
							this.gridInputAddRow[i,"Accounts"] = "";
							this.SaveRow(i);
						}
					}
					this.gridInputAddRow.Redraw = true;
				}
				else
				{
					// Any other code sets BankCode and BankName on each row in the range but keeps
					// the existing Accounts value. Redraw is not switched off here.
					int i = 0;
					if(this.gridInputAddRow.Row<=this.gridInputAddRow.RowSel)
					{
						for(i=this.gridInputAddRow.Row;i<=this.gridInputAddRow.RowSel;i++)
						{
							this.gridInputAddRow[i,"BankCode"] = BankForm.BankCode;
							this.gridInputAddRow[i,"BankName"] = BankForm.BankName;
							this.SaveRow(i);
						}
					}
					else
					{
						for(i=this.gridInputAddRow.Row;i>=this.gridInputAddRow.RowSel;i--)
						{
							this.gridInputAddRow[i,"BankCode"] = BankForm.BankCode;
							this.gridInputAddRow[i,"BankName"] = BankForm.BankName;
							this.SaveRow(i);
						}
					}
				}
			}
		}
		#endregion
	}
}
