/*
 * A Windows form that lists, edits and deletes records belonging to one query-condition value, and
 * saves each row to a web service through server object codes. Load sets the column names and
 * object codes, runs the base class's common initialization, then queries the server and binds the
 * grid. It then fills and locks the header controls. When a row edit ends, SaveRow either inserts
 * the row, storing the server-assigned ID in the grid, or updates it; a failed save cancels the
 * row change. Toolbar buttons are routed by their Tag string to delete, help, exit and the base
 * class's print routines.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data ; 
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm ; 
namespace ZENLEREX.Client.Sf
{
	public class Sf_SpecialReexamine : ZENLEREX.Win.Frm.FrmBaseInput
	{
		/// <summary>
		/// Bound to the table the query returns; its RowEditChange event is what saves each row.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.Panel panel2;
		public System.Windows.Forms.ImageList imageListBase;
		/// <summary>
		/// Set by the caller before the form loads; Load copies it into the control named
		/// "PersonName".
		/// </summary>
		public string sPersonName ; 
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		/// <summary>
		/// Set by the caller before the form loads; Load copies it into the control named
		/// "SpecialTypeName".
		/// </summary>
		public string sSpecialTypeName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Sf_SpecialReexamine()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Sf_SpecialReexamine));
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.panel2 = new System.Windows.Forms.Panel();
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
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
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
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Restrict;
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
			this.gridInputAddRow.Size = new System.Drawing.Size(464, 216);
			this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighl" +
				"ight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;Fo" +
				"reColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspa" +
				"ce;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:Wh" +
				"ite;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor" +
				":ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor" +
				":White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackCol" +
				"or:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeCol" +
				"or:White;}\t");
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.gridInputAddRow);
			this.panel2.Location = new System.Drawing.Point(0, 80);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(464, 216);
			this.panel2.TabIndex = 17;
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 42);
			this.panel1.TabIndex = 18;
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
			// DelButton
			// 
			this.DelButton.ImageIndex = 3;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 4;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 5;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// Sf_SpecialReexamine
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(464, 293);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "Sf_SpecialReexamine";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Sf_SpecialReexamine_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 自定义初始化参数
		private string _InputControlsStylesCode = string.Empty;
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[Category("新增"),Description("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get{ return _InputControlsStylesCode; }
			set{ _InputControlsStylesCode = value;}
		}
		/// <summary>
		/// Grid column holding the server-assigned row ID; a null cell in this column marks a row
		/// that has never been saved.
		/// </summary>
		private string _OperationColumnID = string.Empty;
		/// <summary>
		/// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[Category("新增"),Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get{ return _OperationColumnID; }
			set{ _OperationColumnID = value;}
		}
		/// <summary>
		/// Used three ways: as the name of a form control, as a grid column name, and as the
		/// condition name sent to the server.
		/// </summary>
		private string _QueryConditionCode = string.Empty;
		/// <summary>
		/// 查询条件代码
		/// </summary>
		[Category("新增"),Description("查询条件代码")]
		public string QueryConditionCode
		{
			get{ return _QueryConditionCode; }
			set{ _QueryConditionCode = value;}
		}
		/// <summary>
		/// The condition value, supplied by the caller; Load does not overwrite it, so it must be
		/// set before the form is shown.
		/// </summary>
		private string _QueryConditionCodeText = string.Empty;
		/// <summary>
		/// 查询条件代码内容
		/// </summary>
		[Category("新增"),Description("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			get{ return _QueryConditionCodeText; }
			set{ _QueryConditionCodeText = value;}
		}
		/// <summary>
		/// Each of these object codes is passed to CreatInDataSet to choose which server operation
		/// a request runs.
		/// </summary>
		private string _ServerQueryOperationObjectCode = string.Empty;
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get{ return _ServerQueryOperationObjectCode; }
			set{ _ServerQueryOperationObjectCode = value;}
		}
		private string _ServerInsertOperationObjectCode = string.Empty;
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get{ return _ServerInsertOperationObjectCode; }
			set{ _ServerInsertOperationObjectCode = value;}
		}
		private string _ServerUpdateOperationObjectCode = string.Empty;
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get{ return _ServerUpdateOperationObjectCode; }
			set{ _ServerUpdateOperationObjectCode = value;}
		}
		private string _ServerDelOperationObjectCode = string.Empty;
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[Category("新增"),Description("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get{ return _ServerDelOperationObjectCode; }
			set{ _ServerDelOperationObjectCode = value;}
		}

		#endregion

		#region 自定义方法
		private void Sf_SpecialReexamine_Load(object sender, System.EventArgs e)
		{		
			// These assignments run on every Load and replace any values the caller set earlier.
			QueryConditionCode = "ProveID";
			OperationColumnID = "ReexamineID";
			ServerQueryOperationObjectCode = "Sf_SpecialReexamine_QueryAll";
			ServerInsertOperationObjectCode = "Sf_SpecialReexamine_Insert";
			ServerUpdateOperationObjectCode = "Sf_SpecialReexamine_Update";
			ServerDelOperationObjectCode = "Sf_SpecialReexamine_Delete";
			InputControlsStylesCode = "Sf_SpecialReexamine";
			//通用初始化
			CommonlyInputInitialize(InputControlsStylesCode,Resume.OperationType.Add);
			//显示Grid
			QueryOperation();
			//添加传入的查询条件代码值
			CommonFunction.FindControl(this,QueryConditionCode).Text = QueryConditionCodeText;
			CommonFunction.FindControl(this,"PersonName").Text = sPersonName;
			CommonFunction.FindControl(this,"SpecialTypeName").Text = sSpecialTypeName;
			// Locked so the user cannot change the value that the displayed rows were queried by.
			CommonFunction.FindControl(this,QueryConditionCode).Enabled = false;
			// Without the menu permission, grid editing and the delete button are both disabled,
			// while printing stays available.
			if (!SecurityOperation())
			{
				gridInputAddRow.AllowEditing = false;
				DelButton.Enabled = false;
			}
		}
		/// <summary>
		/// 显示数据库中内容
		/// </summary>
		public void QueryOperation()
		{
			// The request is the object-code dataset plus a "QueryCondition" table holding one
			// Name/Value row, for example Name "ProveID" with Value QueryConditionCodeText.
			DataSet SendSet = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);
			DataTable QueryTable=new DataTable("QueryCondition");
			QueryTable.Columns.Add("Name");
			QueryTable.Columns.Add("Value");
			DataRow QueryRow=QueryTable.NewRow();
			QueryRow["Name"]=QueryConditionCode;
			QueryRow["Value"]=QueryConditionCodeText;
			QueryTable.Rows.Add(QueryRow);
			SendSet.Tables.Add(QueryTable);
			DataSet ReturnSet=new DataSet();
            // On success the grid binds to the returned "BaseSetDataTable"; on failure the first
            // message in the "Exception" table is shown.
            if (StaticVariable.sZENLEREXWebService.Execute(SendSet,ref ReturnSet))
				gridInputAddRow.GridDataSource = ReturnSet.Tables["BaseSetDataTable"];
			else 
                MessageWindow.Show(ReturnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		//获取工具栏上按钮的Tag名
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The two separator buttons have no Tag, so clicks on them end here.
			if(e.Button.Tag == null)
				return ;
			switch(e.Button.Tag.ToString())
			{
				case "DelButton":
					DeleteRowOperation();
					break;
				case "SysHelpButton":
					// Help is raised by simulating the F1 key rather than by calling it directly.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					// When the row being left fails to save, RowEditChange moves Row back to that
					// row, so Row is no longer 0 and the form stays open with the edits intact.
					gridInputAddRow.Row =0;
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

		//打印设置
		private void PrintSetButtonOperation()
		{			
			// All three print actions pass the style code to the base form; view and print also
			// pass the grid.
			base.PrintSetupOperation(InputControlsStylesCode);
		}
		//打印视图
		private void PrintViewButtonOperation()
		{
			base.PrintViewOperation(InputControlsStylesCode,gridInputAddRow);
		}

		//打印
		private void PrintButtonOperation()
		{
			base.PrintOperation(InputControlsStylesCode,gridInputAddRow);
		}

		/// <summary>
		/// Chooses between insert and update by checking the ID cell. For example, a new row whose
		/// ReexamineID is null is sent to the Insert object, and the "CurrentID" value from the
		/// reply is written into that cell, so the next edit of the same row becomes an update.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			if (gridInputAddRow[CurrentRow,OperationColumnID] == null)
			{
				DataSet SendSet = new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);
				// The current grid row becomes a table that is appended to the request.
				SendSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet ReturnSet=new DataSet();           
                if (StaticVariable.sZENLEREXWebService.Execute(SendSet,ref ReturnSet))
				{
					// Storing the returned ID here is what keeps a second save of the same row
					// from inserting it again.
					gridInputAddRow[CurrentRow,OperationColumnID] = ReturnSet.Tables["CurrentID"].Rows[0]["Value"].ToString();           
					return true;
				}
				else
				{ 
                    MessageWindow.Show(ReturnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}   
			}
			else
			{
				DataSet SendSet = new AccessDataSet().CreatInDataSet(ServerUpdateOperationObjectCode);
				SendSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet ReturnSet=new DataSet();           
                if (StaticVariable.sZENLEREXWebService.Execute(SendSet,ref ReturnSet))
					return true;
				else
				{ 
                    MessageWindow.Show(ReturnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}   
			}
		}

		/// <summary>
		/// Removes the current row from the grid, and from the server first if the row was ever
		/// saved.
		/// </summary>
		private void DeleteRowOperation()
		{
			//当网格为空或者为固定行时，不操作。
			if (gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed || gridInputAddRow.Row == gridInputAddRow.Rows.Fixed-1)
				return ;

			// A row with no ID exists only in the grid, so it is removed locally without a server
			// call.
			if (gridInputAddRow[gridInputAddRow.Row,OperationColumnID] == null)
				gridInputAddRow.DelRow(gridInputAddRow.Row);
			else
			{
				DataSet SendSet = new AccessDataSet().CreatInDataSet(ServerDelOperationObjectCode);
				DataTable QueryTable=new DataTable("QueryCondition");
				QueryTable.Columns.Add("Name");
				QueryTable.Columns.Add("Value");
				DataRow QueryRow=QueryTable.NewRow();
				// The delete condition holds two Name/Value rows: the row ID, and the row's own
				// value in the query-condition column.
				QueryRow["Name"]=OperationColumnID;
				QueryRow["Value"]=gridInputAddRow[gridInputAddRow.Row,OperationColumnID];
				QueryTable.Rows.Add(QueryRow);
				QueryRow=QueryTable.NewRow();
				QueryRow["Name"]=QueryConditionCode;
				QueryRow["Value"]=gridInputAddRow[gridInputAddRow.Row,QueryConditionCode];
				QueryTable.Rows.Add(QueryRow);
				SendSet.Tables.Add(QueryTable);
				DataSet ReturnSet=new DataSet();           
                // The grid row is removed only after the server reports success; otherwise the row
                // stays and the error message is shown.
                if (StaticVariable.sZENLEREXWebService.Execute(SendSet,ref ReturnSet))
					gridInputAddRow.DelRow(gridInputAddRow.Row);
				else
                    MessageWindow.Show(ReturnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// 安全性检查
		/// </summary>
		/// <returns></returns>
		private bool SecurityOperation()
		{
			// Permission is checked against this fixed menu code.
			string MenuCode  = "Sf_SpecialRelease_Reexamine";
			return  CommonFunction.Security(MenuCode);
		}		
		/// <summary>
		/// Raised when an edited row is left. A failed save sets Cancel and returns the cursor to
		/// the edited row, so the user can correct the row and try again.
		/// </summary>
		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			if (!SaveRow(e.Row))
			{
				e.Cancel = true;
				gridInputAddRow.Row = e.Row ;
			}		
		}					

		#endregion

	}
}
