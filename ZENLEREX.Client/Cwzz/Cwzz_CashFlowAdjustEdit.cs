/*
 * A fixed-size dialog loads one voucher's cash-flow allocation rows from the server into an
 * editable grid, lets the user add, delete and edit rows, and sends them back. Load sets the
 * server object codes and query names, runs the inherited input initialisation, then
 * QueryOperation fills the grid and two labels found by name: the voucher's cash amount and the
 * allocated total. Edits and deletions recompute the allocated total through ChangeCashFlowMoney.
 * Saving requires both labels to be equal, every row to pair an item code with a non-zero amount,
 * and unique item codes, then inserts the rows and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Cwzz
{
	public class Cwzz_CashFlowAdjustEdit : ZENLEREX.Win.Frm.FrmBaseInput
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
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton CopyRowButton;
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Style code passed to CommonlyInputInitialize and reused as the key for print setup,
		/// preview and printing.
		/// </summary>
		private string _InputControlsStylesCode = string.Empty;
		[System.ComponentModel.DescriptionAttribute("控件组外观编码")]
		[System.ComponentModel.Category("新增")]
		public string InputControlsStylesCode
		{
			get{ return this._InputControlsStylesCode; }
			set{ this._InputControlsStylesCode = value; }
		}

		/// <summary>
		/// Grid column checked by DeleteRowOperation: a row with no value here is removed without
		/// asking for confirmation.
		/// </summary>
		private string _OperationColumnID = string.Empty;
		[System.ComponentModel.DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		[System.ComponentModel.Category("新增")]
		public string OperationColumnID
		{
			get{ return this._OperationColumnID; }
			set{ this._OperationColumnID = value; }
		}

		/// <summary>
		/// Voucher identifier sent as the first query value and as VoucherMainID on save; Load
		/// never assigns it, so it must be set before the form loads.
		/// </summary>
		private string _QueryConditionCode = string.Empty;
		[System.ComponentModel.DescriptionAttribute("查询条件代码")]
		[System.ComponentModel.Category("新增")]
		public string QueryConditionCode
		{
			get{ return this._QueryConditionCode; }
			set{ this._QueryConditionCode = value; }
		}

		/// <summary>
		/// Company identifier sent with both the query and the save request.
		/// </summary>
		private string _QueryConditionCompanyID = string.Empty;
		[System.ComponentModel.DescriptionAttribute("查询条件代码")]
		[System.ComponentModel.Category("新增")]
		public string QueryConditionCompanyID
		{
			get{ return this._QueryConditionCompanyID; }
			set{ this._QueryConditionCompanyID = value; }
		}

		/// <summary>
		/// Parameter name paired with QueryConditionCode in the first row of the query condition
		/// table.
		/// </summary>
		private string _QueryConditionName = string.Empty;
		[System.ComponentModel.DescriptionAttribute("查询条件名称")]
		[System.ComponentModel.Category("新增")]
		public  string QueryConditionName 
		{
			get{return this._QueryConditionName;}
			set{this._QueryConditionName = value;}
		}
		private string _QueryConditionCodeText = string.Empty;
		[System.ComponentModel.DescriptionAttribute("查询条件代码内容")]
		[System.ComponentModel.Category("新增")]
		public  string QueryConditionCodeText 
		{
			get{return this._QueryConditionCodeText;}
			set{this._QueryConditionCodeText = value;}
		}

		private string _QueryConditionNameText = string.Empty;
		[System.ComponentModel.DescriptionAttribute("查询条件名称内容")]
		[System.ComponentModel.Category("新增")]
		public  string QueryConditionNameText 
		{
			get{return this._QueryConditionNameText;}
			set{this._QueryConditionNameText= value;}
		}

		/// <summary>
		/// Server object run by QueryOperation; it must return GridDataTable and ReturnTable
		/// tables.
		/// </summary>
		private string _ServerQueryOperationObjectCode = string.Empty;
		[System.ComponentModel.DescriptionAttribute("Server端进行查询操作的对象代码")]
		[System.ComponentModel.Category("新增")]
		public string ServerQueryOperationObjectCode
		{
			get{ return this._ServerQueryOperationObjectCode; }
			set{ this._ServerQueryOperationObjectCode = value; }
		}

		/// <summary>
		/// Server object run by SaveButtonOperation; every save goes through this insert object.
		/// </summary>
		private string _ServerInsertOperationObjectCode = string.Empty;
		[System.ComponentModel.DescriptionAttribute("Server端进行插入操作的对象代码")]
		[System.ComponentModel.Category("新增")]
		public string ServerInsertOperationObjectCode
		{
			get{ return this._ServerInsertOperationObjectCode; }
			set{ this._ServerInsertOperationObjectCode = value; }
		}

		private string _ServerUpdateOperationObjectCode = string.Empty;
		[System.ComponentModel.DescriptionAttribute("Server端进行修改操作的对象代码")]
		[System.ComponentModel.Category("新增")]
		public string ServerUpdateOperationObjectCode
		{
			get{ return this._ServerUpdateOperationObjectCode; }
			set{ this._ServerUpdateOperationObjectCode = value; }
		}

		private string _ServerDelOperationObjectCode = string.Empty;
		[System.ComponentModel.DescriptionAttribute("Server端进行删除操作的对象代码")]
		[System.ComponentModel.Category("新增")]
		public string ServerDelOperationObjectCode
		{
			get{ return this._ServerDelOperationObjectCode; }
			set{ this._ServerDelOperationObjectCode = value; }
		}

		public Cwzz_CashFlowAdjustEdit()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each toolbar button's Tag string is the key toolBarBase_ButtonClick switches on, so
		/// changing a Tag unhooks that button; the hidden copy and batch buttons have no case
		/// there.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_CashFlowAdjustEdit));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.CopyRowButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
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
																						   this.CopyRowButton,
																						   this.DelButton,
																						   this.toolBarButton2,
																						   this.SaveButton,
																						   this.AddButton,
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
			// CopyRowButton
			// 
			this.CopyRowButton.ImageIndex = 7;
			this.CopyRowButton.Tag = "CopyRowButton";
			this.CopyRowButton.Text = "复制";
			this.CopyRowButton.ToolTipText = "复制当前行";
			this.CopyRowButton.Visible = false;
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 13;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 12;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.SaveButton.ToolTipText = "保存数据(F6)";
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 14;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "批录";
			this.AddButton.Visible = false;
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
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictRows;
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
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
			this.gridInputAddRow.Rows.DefaultSize = 18;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Size = new System.Drawing.Size(657, 336);
			this.gridInputAddRow.StyleInfo = @"Normal{Font:宋体, 9pt;}	Alternate{}	Fixed{BackColor:Control;ForeColor:ControlText;WordWrap:True;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Focus{}	Editor{}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	NewRow{}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	";
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 16;
			this.gridInputAddRow.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_CellEditChange);
			// 
			// Cwzz_CashFlowAdjustEdit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Cwzz_CashFlowAdjustEdit";
			this.StateExplain = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cwzz_CashFlowAdjustEdit_KeyDown);
			this.Load += new System.EventHandler(this.Cwzz_CashFlowAdjustEdit_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);

		}

		#region 各种操作代码
		//窗体加载
		private void Cwzz_CashFlowAdjustEdit_Load(object sender, System.EventArgs e)
		{
			//设定数据操作界面信息资源
			QueryConditionName = "VoucherMainID";
            // The query name and the delete check use the same VoucherMainID column, so rows that
            // came from the server carry an ID and ask for confirmation before deletion.
            OperationColumnID  = "VoucherMainID";
			ServerQueryOperationObjectCode = "Cwzz_CashFlowAdjust_QuerySortCondition";
			ServerInsertOperationObjectCode = "Cwzz_CashFlowAdjust_Insert";
			// Update and delete codes stay empty; nothing in this form sends them.
			ServerUpdateOperationObjectCode = "";
			ServerDelOperationObjectCode = "";
			// Must be assigned before the inherited initialisation, which receives it, and before
			// any print action, which reuses it.
			InputControlsStylesCode = "Cwzz_CashFlowAdjustEdit";

            //调用继承的界面初始化方法
			CommonlyInputInitialize(InputControlsStylesCode,0);

			//执行查询数据操作
			QueryOperation();
		}

		//查询数据操作
		public void QueryOperation()
		{
			// CreatInDataSet builds the request DataSet addressed to the named server object; the
			// condition table is appended to it.
			AccessDataSet accessDataSet = new AccessDataSet();
			DataSet dsSendData = accessDataSet.CreatInDataSet(ServerQueryOperationObjectCode);

			//传送查询条件参数
			DataTable dtQueryCondition = new DataTable("QueryCondition");
			// Conditions are name/value rows: first QueryConditionName with QueryConditionCode,
			// then "CompanyID" with QueryConditionCompanyID.
			dtQueryCondition.Columns.Add("Name");
			dtQueryCondition.Columns.Add("Value");
			DataRow drQueryCondition = dtQueryCondition.NewRow();

			drQueryCondition["Name"] = QueryConditionName; 
			drQueryCondition["Value"] = QueryConditionCode;
			dtQueryCondition.Rows.Add(drQueryCondition);

			drQueryCondition = dtQueryCondition.NewRow();
			drQueryCondition["Name"] = "CompanyID"; 
			drQueryCondition["Value"] = QueryConditionCompanyID;
			dtQueryCondition.Rows.Add(drQueryCondition);
		
			dsSendData.Tables.Add(dtQueryCondition);

			DataSet	dsReceiveData = new DataSet();

			// Execute reports success and fills dsReceiveData by reference; on failure the reply
			// is read from its "Exception" table.
			if(StaticVariable.sZENLEREXWebService.Execute(dsSendData,ref dsReceiveData))
			{
				// Binding replaces the grid's rows with GridDataTable, so totals below come from
				// the server rather than from a grid sum.
				gridInputAddRow.GridDataSource = dsReceiveData.Tables["GridDataTable"];
				Label l = (Label)CommonFunction.FindControl(this,"VoucherCashMoney");

				// Reads the first ReturnTable row, rounds to two places with decimal.Round's
				// default to-even rule (10.125 becomes 10.12) and formats with "F"; save and cell
				// edits later parse this label text back with decimal.Parse.
				l.Text = decimal.Round(decimal.Parse(dsReceiveData.Tables["ReturnTable"].Rows[0]["VoucherCashMoney"].ToString()),2).ToString("F");

				l = null;
				l = (Label)CommonFunction.FindControl(this,"CashFlowMoney");
				l.Text = decimal.Round(decimal.Parse(dsReceiveData.Tables["ReturnTable"].Rows[0]["CashFlowMoney"].ToString()),2).ToString("F");
			}
			else
			{
				// Shows the first exception message; the form stays open with whatever the grid
				// held before.
				MessageWindow.Show(dsReceiveData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		//添加工具条按下操作
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separator buttons have no Tag and are ignored here.
			if(e.Button.Tag==null) return;
			switch(e.Button.Tag.ToString())
			{
				case "PrintSetButton":		//打印设置
					PrintSetButtonOperation();
					break;
				case "PrintButton":			//打印
					PrintButtonOperation();
					break;
				case "PrintViewButton":		//打印预览
					PrintViewButtonOperation();
					break;
				case "DelButton":			//删行
					DeleteRowOperation();
					break;
				case "SaveButton":			//保存
					SaveButtonOperation();
					break;
				case "SysHelpButton":
					// Help is raised by sending an F1 keystroke, so whatever F1 handling applies
					// to the focused control runs.
					System.Windows.Forms.SendKeys.Send("{F1}" );
					break;
				case "ExitButton":
					this.Close();
					break;
			}
		}

		//打印设置操作
		private void PrintSetButtonOperation()
		{
			PrintSetupOperation(InputControlsStylesCode);
		}

		//打印预览查询操作
		private void PrintViewButtonOperation()
		{
            #region 调用C1FlexGrid打印预览操作
            // The grid is looked up by name and handed to the inherited print routine together
            // with the style code.
            Control c1FlexGridControl = CommonFunction.FindControl(this,"gridInputAddRow");
            PrintViewOperation(InputControlsStylesCode,c1FlexGridControl);
            #endregion
		}

		//打印操作
		private void PrintButtonOperation()
		{
			#region 调用C1FlexGrid打印操作
            Control c1FlexGridControl = CommonFunction.FindControl(this,"gridInputAddRow");
            PrintOperation(InputControlsStylesCode, c1FlexGridControl);
			#endregion
		}

		//删行操作
		private void DeleteRowOperation()
		{
			// Nothing is deleted when there are no data rows or the cursor is on the last fixed
			// row, the position save parks it on.
			if(gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed ||
                gridInputAddRow.Row == gridInputAddRow.Rows.Fixed - 1) return;

			// A row without an ID was never loaded from the server, so it is dropped at once and
			// the total recomputed.
			if(gridInputAddRow[gridInputAddRow.Row,OperationColumnID] == null)
			{
				gridInputAddRow.DelRow(gridInputAddRow.Row);
				ChangeCashFlowMoney();
			}
			else
			{
				if(DialogResult.Yes != MessageWindow.Show("请确认是否删除当前行？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question))
					return;
				
				// Row and column are remembered so the cursor can be put back near the removed
				// row.
				int r = gridInputAddRow.Row;
				int c = gridInputAddRow.Col;

				// When the last row is being removed, the column selection is cleared before the
				// row count shrinks; the saved column is restored afterwards.
				if(r == gridInputAddRow.Rows.Count - 1) gridInputAddRow.Col = -1;

				// Clamps the remembered row to the first data row.
				if(r < gridInputAddRow.Rows.Fixed) r = gridInputAddRow.Rows.Fixed;

				// The last row is trimmed by shrinking Rows.Count; any other row goes through
				// DelRow.
				if(r == gridInputAddRow.Rows.Count - 1) gridInputAddRow.Rows.Count = gridInputAddRow.Rows.Count - 1;
				else gridInputAddRow.DelRow(gridInputAddRow.Row);

				// Example: with one fixed row and Count 4, deleting row 3 leaves Count 3, so r
				// drops from 3 to 2.
				if(r > gridInputAddRow.Rows.Count - 1) r = gridInputAddRow.Rows.Count - 1;

				gridInputAddRow.Col = c;
				gridInputAddRow.Row = r;
				// The total is recomputed after the row is removed, as on the no-confirmation branch.
				ChangeCashFlowMoney();
			}
		}

		//热键过滤操作
		private void Cwzz_CashFlowAdjustEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F6:			//保存F6
					// F6 respects the Save button's enabled state, like a click on it.
					if(SaveButton.Enabled) SaveButtonOperation();
					break;
				case Keys.Enter:
					// Enter appends a row only on the last data row and only when it already has
					// both an item code and a money value; with Count 5 and Row 4 filled, Count
					// becomes 6 and Row moves to 5.
					if(gridInputAddRow.Row == gridInputAddRow.Rows.Count - 1 && gridInputAddRow.Row != gridInputAddRow.Rows.Fixed - 1 && 
						gridInputAddRow.Rows[gridInputAddRow.Row]["CashFlowItemCode"] != null && 
						gridInputAddRow.Rows[gridInputAddRow.Row]["CashFlowItemCode"].ToString().Trim() != "" &&
						gridInputAddRow.Rows[gridInputAddRow.Row]["Money"] != null && 
						gridInputAddRow.Rows[gridInputAddRow.Row]["Money"].ToString().Trim() != "")
					{
						gridInputAddRow.Rows.Count += 1;
						gridInputAddRow.Row = gridInputAddRow.Rows.Count - 1;
					}
					break;
			}
		}

		//保存操作
		private void SaveButtonOperation()
		{
			//进行数据校验操作
			if(!gridInputAddRow.DataValidity()) return; 

            // Moves the current row onto the last fixed row, leaving no data row selected while
            // totals are read and rows checked.
            gridInputAddRow.Row = gridInputAddRow.Rows.Fixed - 1;

			decimal decVoucherCashMoney = 0;
			decimal decCashFlowMony = 0;

			Label l = (Label)CommonFunction.FindControl(this,"VoucherCashMoney");
			// Both totals are parsed back from label text, so the labels must hold decimal
			// strings.
			decVoucherCashMoney = decimal.Parse(l.Text.ToString().Trim());

			l = null;
			l = (Label)CommonFunction.FindControl(this,"CashFlowMoney");
			decCashFlowMony = decimal.Parse(l.Text.ToString().Trim());
			// A zero allocated total is refused while data rows exist; rows whose inflows and
			// outflows cancel also sum to zero and are refused.
			if(decCashFlowMony == 0 && gridInputAddRow.Rows.Count > gridInputAddRow.Rows.Fixed )
			{
				MessageWindow.Show("有分配行，分配金额为零不能保存！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			// The allocated total must equal the voucher cash amount exactly, comparing the
			// two-decimal label values.
			if(decCashFlowMony != decVoucherCashMoney)
			{
				MessageWindow.Show("凭证现金流量不等于分配金额合计！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}
            else
            {
                // Row numbers in the messages are grid row indexes, starting at 1.
                for(int i=1;i<gridInputAddRow.Rows.Count;i++)
                {
                    // A zero amount is recognised only as the exact text "0"; a non-zero amount
                    // with no item code stops the save and focuses that cell.
                    if(gridInputAddRow.Rows[i]["Money"]!=null && gridInputAddRow.Rows[i]["Money"].ToString().Trim()!="" && gridInputAddRow.Rows[i]["Money"].ToString().Trim()!="0")
                        if(gridInputAddRow.Rows[i]["CashFlowItemCode"] == null || gridInputAddRow.Rows[i]["CashFlowItemCode"].ToString().Trim() == "")
                        {
                            MessageWindow.Show("第" + i + "行现金流量项目不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
                            gridInputAddRow.Row =i;
                            gridInputAddRow.Col = gridInputAddRow.Cols["CashFlowItemCode"].Index;
                            return;
                        }
                    // The reverse rule: an item code with an empty or "0" amount stops the save
                    // and focuses the Money cell.
                    if(gridInputAddRow.Rows[i]["CashFlowItemCode"]!=null && gridInputAddRow.Rows[i]["CashFlowItemCode"].ToString().Trim() !="")
                        if(gridInputAddRow.Rows[i]["Money"] == null || gridInputAddRow.Rows[i]["Money"].ToString().Trim() == "" || gridInputAddRow.Rows[i]["Money"].ToString().Trim()=="0")  //金额不能为空或等於零
                        {
                            MessageWindow.Show("第" + i + "行分配金额不能为空或零！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
                            gridInputAddRow.Row =i;
                            gridInputAddRow.Col = gridInputAddRow.Cols["Money"].Index;
                            return;
                        }
                    
                }
                
                AccessDataSet accessDataSet = new AccessDataSet();

                DataSet dsSendData = accessDataSet.CreatInDataSet(ServerInsertOperationObjectCode);
                DataTable dtDataTable = new DataTable();
            
                // Clears the column before the grid is read; GetGridData returns false only after
                // it has already shown a duplicate-code message.
                gridInputAddRow.Col = -1;
                if(GetGridData(gridInputAddRow.Row,out dtDataTable))
                    dsSendData.Tables.Add(dtDataTable);
                else return;
			
                // Second table, named VoucherMainID, tells the insert object which voucher and
                // company the rows belong to.
                DataTable dtQueryCondition = new DataTable("VoucherMainID");
                dtQueryCondition.Columns.Add("VoucherMainID");
                dtQueryCondition.Columns.Add("CompanyID");
                DataRow drQueryCondition = dtQueryCondition.NewRow();
                drQueryCondition["VoucherMainID"] = QueryConditionCode;
                drQueryCondition["CompanyID"] = QueryConditionCompanyID;
                dtQueryCondition.Rows.Add(drQueryCondition);
			
                dsSendData.Tables.Add(dtQueryCondition);
			
                DataSet dsReceiveData = new DataSet();

                // On success the grid is re-queried before the confirmation message and close; on
                // failure the form stays open for correction.
                if(StaticVariable.sZENLEREXWebService.Execute(dsSendData,ref dsReceiveData))
                {
                    QueryOperation();
                    MessageWindow.Show("保存完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
                    this.Close();
                }
                else
                {
                    MessageWindow.Show(dsReceiveData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
                }
            }
		}

		//将网格数据转换为DataSet操作
		private bool GetGridData(int CurrentRow,out DataTable dtDataTable)
		{
			// Output columns KjYear and Period are filled from the grid's VoucherKjYear and
			// VoucherPeriod columns.
			DataTable dtMaster = new DataTable("GridDataTable");

			dtMaster.Columns.Add("VoucherMainID");
            dtMaster.Columns.Add("CashFlowItemCode");
            dtMaster.Columns.Add("KjYear");			//会计年度
            dtMaster.Columns.Add("Period");			//会计月份
            dtMaster.Columns.Add("CashFlowDate");
			dtMaster.Columns.Add("Money");				//金额		
			
			//格式化表体数据
			int k;
			// Copying stops at the first row that lacks an ID or item code and has an empty or "0"
			// amount; rows after it are not sent.
			for(k=gridInputAddRow.Rows.Fixed;k<gridInputAddRow.Rows.Count;k++)
			{
				//当最后表体数据列为空时跳出
					if( (gridInputAddRow[k,"VoucherMainID"] == null ||
					(gridInputAddRow.Rows[k]["CashFlowItemCode"] == null || gridInputAddRow.Rows[k]["CashFlowItemCode"].ToString().Trim() == "")) &&
					(gridInputAddRow.Rows[k]["Money"] == null || 
					gridInputAddRow.Rows[k]["Money"].ToString().Trim() == ""|| 
					gridInputAddRow.Rows[k]["Money"].ToString().Trim() == "0"))
				{
					break;
				}
			
				DataRow drResultRow = dtMaster.NewRow();

				drResultRow["VoucherMainID"] = gridInputAddRow[k,"VoucherMainID"];
				drResultRow["CashFlowItemCode"] = gridInputAddRow[k,"CashFlowItemCode"];
				drResultRow["KjYear"] = gridInputAddRow[k,"VoucherKjYear"];
				drResultRow["Period"] = gridInputAddRow[k,"VoucherPeriod"];
				drResultRow["CashFlowDate"] = gridInputAddRow[k,"CashFlowDate"];
				// A null Money cell is sent as 0.
				drResultRow["Money"] = 0;
				if(gridInputAddRow[k,"Money"] != null)
					drResultRow["Money"] = gridInputAddRow[k,"Money"];
			
				dtMaster.Rows.Add(drResultRow);
			}

			//判断是否选择了表体数据
			if(dtMaster.Rows.Count == 0)
			{
				// With no rows copied, an empty table is still returned as success, so the save
				// request carries no allocation rows.
				dtDataTable = dtMaster;
				return true;
			}
			
			#region 检查输入的数据是否有重复性
			string strMasterRow1 = string.Empty;
			// Because rows are copied in grid order from Rows.Fixed without gaps, table index i
			// maps to grid row Fixed + i; with one fixed row, a duplicate at index 2 is reported
			// and selected as row 3.
			int p = gridInputAddRow.Rows.Fixed;
			for(int i = 0; i < dtMaster.Rows.Count; i++)
			{
				strMasterRow1 = dtMaster.Rows[i]["CashFlowItemCode"].ToString();

				// Each code is compared with every earlier row, so the later of two duplicates is
				// the one reported.
				for(int j = 0; j < i; j++)
				{
					if(strMasterRow1 == dtMaster.Rows[j]["CashFlowItemCode"].ToString())
					{
						p+=i;
						MessageWindow.Show("第" + p.ToString() + "行\"现金流量项目编码\"不能重复！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error); 
						gridInputAddRow.Row = p;
						gridInputAddRow.Col =gridInputAddRow.Cols["CashFlowItemCode"].Index;
						dtDataTable = null;
						return false;	//如果数据有问题直接退出
					}
				}
			}
			#endregion
			
			#region 转出数据集
			dtDataTable = dtMaster;
			return true;
			#endregion
		}

		//改变现金流量项金额
		private void ChangeCashFlowMoney()
		{
			// Signed sum over data rows: a FlowInFlag of "01" adds Money, any other flag or a null
			// flag subtracts it, and null Money is skipped; rows of 100 ("01") and 30 ("02") give
			// 70.
			decimal decTotalAddMoney = 0;
			int i;
			for(i=gridInputAddRow.Rows.Fixed;i<gridInputAddRow.Rows.Count;i++)
			{
				if(gridInputAddRow.Rows[i]["Money"] != null && gridInputAddRow.Rows[i]["FlowInFlag"] != null && gridInputAddRow.Rows[i]["FlowInFlag"].ToString() == "01")
				{
					// Non-null Money cells must hold text decimal.Parse accepts.
					decTotalAddMoney += decimal.Parse(gridInputAddRow.Rows[i]["Money"].ToString());
				}
				else if( gridInputAddRow.Rows[i]["Money"] != null)
					decTotalAddMoney -= decimal.Parse(gridInputAddRow.Rows[i]["Money"].ToString());
			}
			
			Label l = (Label)CommonFunction.FindControl(this,"CashFlowMoney");

			// Same two-decimal rounding and "F" format as the loaded labels, so save can parse it
			// back.
			l.Text = decimal.Round(decTotalAddMoney,2).ToString("F");
		}

		//创建编辑控件之后操作
		private void gridInputAddRow_CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			// Only an edit in the item-code column fills defaults; every edit still ends with a
			// recompute.
			if(gridInputAddRow.Cols[e.Col].Name == "CashFlowItemCode")
			{
				// An empty amount is filled with the remainder that balances the totals: with
				// voucher 100 and allocated 70, an inflow row gets 30 and any other row gets −30,
				// which the subtraction in ChangeCashFlowMoney turns back into +30.
				if(gridInputAddRow.Rows[e.Row]["Money"] == null || gridInputAddRow.Rows[e.Row]["Money"].ToString().Trim() == "")
				{
					decimal decVoucherCashMoney = 0;
					decimal decCashFlowMony = 0;

					Label l = (Label)CommonFunction.FindControl(this,"VoucherCashMoney");

					decVoucherCashMoney = decimal.Parse(l.Text.ToString().Trim());

					l = null;
					l = (Label)CommonFunction.FindControl(this,"CashFlowMoney");
					decCashFlowMony = decimal.Parse(l.Text.ToString().Trim());

					if(gridInputAddRow.Rows[e.Row]["FlowInFlag"] != null && gridInputAddRow.Rows[e.Row]["FlowInFlag"].ToString().Trim() == "01")
						gridInputAddRow.Rows[e.Row]["Money"] = (decVoucherCashMoney - decCashFlowMony);
					else
						gridInputAddRow.Rows[e.Row]["Money"] = (decCashFlowMony - decVoucherCashMoney);

					ChangeCashFlowMoney();					
				}

				// A row without an ID takes the voucher ID, year and period from the row above, so
				// rows added with Enter join the same voucher.
				if(gridInputAddRow.Rows[e.Row]["VoucherMainID"] == null || gridInputAddRow.Rows[e.Row]["VoucherMainID"].ToString().Trim() == "")
				{
					gridInputAddRow.Rows[e.Row]["VoucherMainID"] = gridInputAddRow.Rows[e.Row - 1]["VoucherMainID"].ToString();
					gridInputAddRow.Rows[e.Row]["VoucherKjYear"] = gridInputAddRow.Rows[e.Row - 1]["VoucherKjYear"].ToString();
					gridInputAddRow.Rows[e.Row]["VoucherPeriod"] = gridInputAddRow.Rows[e.Row - 1]["VoucherPeriod"].ToString();
				}
			}

			// Recomputes after every cell edit so the allocated label follows direct Money changes
			// as well.
			ChangeCashFlowMoney();					
		}

		#endregion
	}
}
