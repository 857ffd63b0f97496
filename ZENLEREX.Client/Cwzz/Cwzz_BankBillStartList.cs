/*
 * Lets a user enter and maintain the opening bank statement lines for one bank account, accounting
 * year and period in an editable grid, with every change stored through the shared web service.
 * The opener sets the three query condition texts, plus the account name and status, before the
 * form loads. Load then fills the header controls, queries the server and binds the result to the
 * grid. Leaving an edited row saves it through SaveRow, which either inserts or updates, and then
 * reloads the grid. Editing one amount cell clears the other side, and the toolbar handler
 * dispatches print, delete, help and exit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 银行对账单期初录入窗体。
	/// </summary>
	public class Cwzz_BankBillStartList : FrmBaseInput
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
		/// The only data grid. It is cast to C1FlexGrid wherever cells are read or written by row
		/// index and column name, or where the cursor row is moved.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		/// <summary>
		/// Read once at the end of Load: status 1 allows editing and status 3 disables the delete
		/// button.
		/// </summary>
		private int _QueryConditionStatus;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Working copies taken from the query text properties in Load and used only there to fill
        /// the header controls.
        /// </summary>
        string sAccCode = "";
        string sAccName = "";
        /// <summary>
        /// Parsed from the year and period texts in Load; when both are 0, the year-period display
        /// is hidden.
        /// </summary>
        int iKjYear = 0;
        int iPeriod = 0;

		private string _InputControlsStylesCode = string.Empty;
		private string _QueryConditionCode1 = string.Empty;
		private string _QueryConditionCode2 = string.Empty;
		private string _QueryConditionCode1Text = string.Empty;
		private string _QueryConditionCode2Text = string.Empty;
		/// <summary>
		/// These four server object codes are overwritten in Load, so values set by the opener
		/// before showing the form are replaced.
		/// </summary>
		private string _ServerQueryOperationObjectCode = string.Empty;
		private string _ServerInsertOperationObjectCode = string.Empty;
		private string _ServerUpdateOperationObjectCode = string.Empty;
		private string _ServerDelOperationObjectCode = string.Empty;
		/// <summary>
		/// Set to "BankBillID" in Load and used only by DeleteRowOperation to name the key sent to
		/// the server.
		/// </summary>
		private string _OperationColumnID = string.Empty;
        private string _QueryConditionCode3 = string.Empty;
        private string _QueryConditionCode3Text = string.Empty;
        private string _QueryConditionCode1Name = string.Empty;

		/// <summary>
		/// Only the controls are built here; data loading waits for the Load event, so properties
		/// set between construction and showing still take effect.
		/// </summary>
		public Cwzz_BankBillStartList()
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
			// Only managed components are released on an explicit dispose; components owns
			// imageListBase.
			if (disposing)
			{
				if (components != null) 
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
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_BankBillStartList));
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
            base.SuspendLayout();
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
            this.toolBarBase.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.gridInputAddRow.ShowDelete = false;
            this.gridInputAddRow.ShowErrMessage = false;
            this.gridInputAddRow.ShowFixedRowInput = false;
            this.gridInputAddRow.ShowInsert = false;
            this.gridInputAddRow.ShowSelectColumn = false;
            this.gridInputAddRow.ShowSumGrid = false;
            this.gridInputAddRow.Size = new System.Drawing.Size(657, 336);
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightT" +
                    "ext;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:Cont" +
                    "rolDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDar" +
                    "kDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
            this.gridInputAddRow.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_CellEditChange);
            // 
            // Cwzz_BankBillStartList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(656, 429);
            base.Controls.Add(this.gridInputAddRow);
            base.Controls.Add(this.panel1);
            base.Name = "Cwzz_BankBillStartList";
            base.StateExplain = false;
            base.Load += new System.EventHandler(this.Cwzz_BankBillStartList_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            base.ResumeLayout(false);

        }
		#endregion

		#region "参数"
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[Category("新增")]
		[Description("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get{  return _InputControlsStylesCode;}
			set{ _InputControlsStylesCode=value;}
		}
		/// <summary>
		/// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[Category("新增")]
		[Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get{  return _OperationColumnID;}
			set{ _OperationColumnID=value;}
		}
		/// <summary>
		/// 查询条件代码1
		/// </summary>
		[Category("新增")]
		[Description("查询条件代码1")]
		public string QueryConditionCode1
		{
			// Load replaces the three condition codes with the column names "AccCode", "KjYear"
			// and "Period", so an opener only needs to set the matching Text properties.
			get{  return _QueryConditionCode1;}
			set{ _QueryConditionCode1=value;}
		}
		/// <summary>
		/// 查询条件代码2
		/// </summary>
		[Category("新增")]
		[Description("查询条件代码2")]
		public string QueryConditionCode2
		{
			get{  return _QueryConditionCode2;}
			set{ _QueryConditionCode2=value;}
		}
		/// <summary>
		/// 查询条件代码1内容
		/// </summary>
		[Category("新增")]
		[Description("查询条件代码1内容")]
		public string QueryConditionCode1Text
		{
			// Holds the account code itself, which is sent as the first query value and written
			// into the AccCode header control.
			get{  return _QueryConditionCode1Text;}
			set{ _QueryConditionCode1Text=value;}
		}
		/// <summary>
		/// 查询条件代码2内容
		/// </summary>
		[Category("新增")]
		[Description("查询条件代码2内容")]
		public string QueryConditionCode2Text
		{
			get{  return _QueryConditionCode2Text;}
			set{ _QueryConditionCode2Text=value;}
		}
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[Category("新增")]
		[Description("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get{  return _ServerQueryOperationObjectCode;}
			set{ _ServerQueryOperationObjectCode=value;}
		}
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[Category("新增")]
		[Description("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get{  return _ServerInsertOperationObjectCode;}
			set{ _ServerInsertOperationObjectCode=value;}
		}
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[Category("新增")]
		[Description("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get{  return _ServerUpdateOperationObjectCode;}
			set{ _ServerUpdateOperationObjectCode=value;}
		}
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[Category("新增")]
		[Description("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get{  return _ServerDelOperationObjectCode;}
			set{ _ServerDelOperationObjectCode=value;}
		}
		/// <summary>
		/// 该单据可编辑状态
		/// </summary>
		[Category("编辑")]
		[Description("该单据可编辑状态")]
		public int QueryConditionStatus
		{
			// Plain backing value with no validation; any integer is accepted and only 1 and 3
			// change behaviour in Load.
			get{  return _QueryConditionStatus;}
			set{ _QueryConditionStatus=value;}
		}
        /// <summary>
        /// 该银行帐户对应的科目名称
        /// </summary>
        [Category("编辑")]
        [Description("该银行帐户对应的科目名称")]
        public string QueryConditionCode1Name
        {
            // Shown after the account code with one space between them in the AccName control, for
            // example code "1002" and name "Bank" give "1002 Bank".
            get { return _QueryConditionCode1Name; }
            set { _QueryConditionCode1Name = value; }
        }
        /// <summary>
        /// 查询条件3代码
        /// </summary>
        [Category("新增")]
        [Description("查询条件3代码")]
        public string QueryConditionCode3
        {
            get { return _QueryConditionCode3; }
            set { _QueryConditionCode3 = value; }
        }
        /// <summary>
        /// 查询条件3值
        /// </summary>
        [Category("新增")]
        [Description("查询条件3值")]
        public string QueryConditionCode3Text
        {
            get { return _QueryConditionCode3Text; }
            set { _QueryConditionCode3Text = value; }
        }
		#endregion

		private void Cwzz_BankBillStartList_Load(object sender, System.EventArgs e)
		{
            // Each name serves twice: as the Name of a query condition row sent to the server and
            // as the name of the header control found by FindControl.
            QueryConditionCode1 = "AccCode";
            QueryConditionCode2 = "KjYear";
            QueryConditionCode3 = "Period";

			OperationColumnID = "BankBillID";

            // The query condition texts must be set by the opener before Load; the account code
            // doubles as the value written into the header control below.
            sAccCode = QueryConditionCode1Text;
            sAccName = QueryConditionCode1Text + " " + QueryConditionCode1Name;
            // int.Parse throws if the caller left the year or period text empty or non-numeric, so
            // the opener must set QueryConditionCode2Text and QueryConditionCode3Text before the
            // form loads.
            iKjYear = int.Parse(QueryConditionCode2Text);
            iPeriod = int.Parse(QueryConditionCode3Text);

			// Each code is passed to CreatInDataSet to pick the server operation for query,
			// update, delete or insert.
			ServerQueryOperationObjectCode = "Cwzz_BankBillStart_QueryAll";	
			ServerUpdateOperationObjectCode = "Cwzz_BankBillStart_Update";	
			ServerDelOperationObjectCode = "Cwzz_BankBillStart_Delete";	
			ServerInsertOperationObjectCode = "Cwzz_BankBillStart_Insert";	

			// The same styles code drives the input layout and the print setup, preview and print
			// calls below.
			InputControlsStylesCode="Cwzz_BankBillStartList";
			// CommonlyInputInitialize has to run before any FindControl call, because the header
			// controls looked up below are found by name after this call.
			base.CommonlyInputInitialize(this.InputControlsStylesCode,0);
            CommonFunction.FindControl(this, "AccName").Text = sAccName;

            // New rows take their source, maker, account, year and period from these header
            // controls, so they are filled before the first query and save.
            CommonFunction.FindControl(this, "BillSource").Text = "01"; //01 手工录入
			// The maker is always the logged-in operator, not a value chosen on the form.
			CommonFunction.FindControl(this, "MakerCode").Text = StaticVariable.OperationUserCode;
            CommonFunction.FindControl(this, QueryConditionCode1).Text = sAccCode;
			CommonFunction.FindControl(this, QueryConditionCode2).Text = iKjYear.ToString();
            CommonFunction.FindControl(this, QueryConditionCode3).Text = iPeriod.ToString();
          
            // Year and period both zero means no accounting period was passed in, so the period
            // label and box are hidden and cleared instead of showing "0.00".
            if ((iKjYear == 0) & (iPeriod == 0))
            {
                CommonFunction.FindControl(this, "lblKjYearPeriod").Visible = false;
                CommonFunction.FindControl(this, "KjYearPeriod").Visible = false;
                CommonFunction.FindControl(this, "KjYearPeriod").Text = "";
            }
            else
            {
                CommonFunction.FindControl(this, "lblKjYearPeriod").Visible = true;
                CommonFunction.FindControl(this, "KjYearPeriod").Visible = true;
                // Adding 100 before taking two characters zero-pads the period, e.g. year 2023 and
                // period 7 give 107, then "07", so the label reads "2023.07". Periods of 100 or
                // more would lose digits here.
                CommonFunction.FindControl(this, "KjYearPeriod").Text = iKjYear.ToString() + "." + (iPeriod + 100).ToString().Substring(1, 2);
            }

			// Editing is only allowed when the status is 1, and deleting is disabled only for
			// status 3; any other status leaves delete enabled on a read-only grid.
			QueryOperation();
			if (this._QueryConditionStatus!=1) 
				gridInputAddRow.AllowEditing=false;
			else
				gridInputAddRow.AllowEditing=true;
			if (this.QueryConditionStatus==3)
				this.DelButton.Enabled=false;
			else
				this.DelButton.Enabled=true;

		}
        /// <summary>
        /// 查询数据
        /// </summary>
        public void QueryOperation()
        {
            // Sends the account, year and period as name/value pairs; the server returns the rows
            // in the table named "BaseSetDataTable".
            AccessDataSet o_XtOperationCommand = new AccessDataSet();
            // The request dataset is created for the query object code first, and the condition
            // table is appended to it afterwards.
            DataSet m_InDataSet = o_XtOperationCommand.CreatInDataSet(this.ServerQueryOperationObjectCode);

            // Conditions go as Name/Value text rows in a fixed order: account, year, period.
            DataTable QueryConditionTable = new DataTable("QueryCondition");
            QueryConditionTable.Columns.Add("Name");
            QueryConditionTable.Columns.Add("Value");

            DataRow nRow = QueryConditionTable.NewRow();
            nRow["Name"] = this.QueryConditionCode1;
            nRow["Value"] = this.QueryConditionCode1Text;
            QueryConditionTable.Rows.Add(nRow);

            nRow = QueryConditionTable.NewRow();
            nRow["Name"] = this.QueryConditionCode2;
            nRow["Value"] = this.QueryConditionCode2Text;
            QueryConditionTable.Rows.Add(nRow);

            nRow = QueryConditionTable.NewRow();
            nRow["Name"] = this.QueryConditionCode3;
            nRow["Value"] = this.QueryConditionCode3Text;
            QueryConditionTable.Rows.Add(nRow);

            m_InDataSet.Tables.Add(QueryConditionTable);
            
            DataSet m_OutDataSet = new DataSet();

            // Execute reports success as a bool and fills m_OutDataSet through ref; on failure,
            // the first row of its "Exception" table carries the message. A successful query
            // replaces the grid's whole data source.
            if (StaticVariable.sZENLEREXWebService.Execute(m_InDataSet, ref m_OutDataSet))
                gridInputAddRow.GridDataSource = m_OutDataSet.Tables["BaseSetDataTable"];
            else
                MessageWindow.Show(m_OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            // Separator buttons have no Tag, so clicks on them end here.
            if (e.Button.Tag == null)
                return;

			// Dispatch uses the Tag strings assigned in InitializeComponent, so renaming a Tag
			// there requires the matching case here.
			switch (e.Button.Tag.ToString())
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
                case "SysHelpButton":				//系统帮助信息(F1)
					// Help is reached by simulating the F1 key rather than by a direct call.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":					// 退出
					((C1FlexGrid)gridInputAddRow).Row = 0;
					if (((C1FlexGrid)gridInputAddRow).Row == 0)
						this.Close();
					break;
			}
		}
		
		private void PrintSetButtonOperation()
		{
			// Print settings are stored and looked up under the styles code, which Load sets to
			// "Cwzz_BankBillStartList".
			base.PrintSetupOperation(InputControlsStylesCode);
		}

		private void PrintViewButtonOperation()
		{ 
            // The grid is looked up by its control name; this resolves to the same gridInputAddRow
            // field.
            Control ctrl = CommonFunction.FindControl(this, "gridInputAddRow");
			base.PrintViewOperation(InputControlsStylesCode,ctrl);
		}

		private void PrintButtonOperation()
		{
			Control ctrl = CommonFunction.FindControl(this, "gridInputAddRow");
			base.PrintOperation(InputControlsStylesCode,ctrl);
		}

		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			// If the row fails to save, the edit is cancelled and the cursor is held on the same
			// row so the user must correct it before leaving.
			if (SaveRow(e.Row)==false)
			{
				// Cancelling keeps the grid from accepting the row change while the entered values
				// remain on screen.
				e.Cancel=true;
				((C1FlexGrid)gridInputAddRow).Row=e.Row;
			}
			else
			{
				// After a successful save the grid is reloaded from the server so server-side
				// values show, then the cursor moves to the next row.
				QueryOperation();
				((C1FlexGrid)gridInputAddRow).Row=e.Row + 1;
			}
		}
        /// <summary>
        /// 保存一行数据
        /// </summary>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
		private bool SaveRow(int CurrentRow)
		{
            // A row needs a non-zero debit or credit amount; empty or a bare "0" on both sides is
            // rejected with the row number in the message.
            if (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyDR"] == null)
            {
                if (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyCR"] == null)
                {
                    MessageWindow.Show("第(" + CurrentRow + ")行借贷方不能同时没有数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // A credit amount typed with decimals such as "0.00" is not equal to "0" as text,
                // so this check only rejects a bare zero; the same text comparison applies to the
                // debit check below.
                if (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyCR"].ToString().Trim() == "0")
                {
                    MessageWindow.Show("第(" + CurrentRow + ")行借贷方不能同时没有数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // Any non-null debit other than the text "0" skips every check here, whatever the
                // credit cell holds; CellEditChange normally keeps the credit empty in that case.
                if (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyDR"].ToString().Trim() == "0")
                {
                    if (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyCR"] == null)
                    {
                        MessageWindow.Show("第(" + CurrentRow + ")行借贷方不能同时没有数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyCR"].ToString().Trim() == "0")
                    {
                        MessageWindow.Show("第(" + CurrentRow + ")行借贷方不能同时没有数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
         
			// A row with no BankBillID has not been stored yet, so it is inserted; otherwise the
			// existing record is updated.
			if (((C1FlexGrid)gridInputAddRow)[CurrentRow,"BankBillID"]==null)
			{
                AccessDataSet m_XtOperationCommand = new AccessDataSet();
                DataSet m_InDataSet = m_XtOperationCommand.CreatInDataSet(this.ServerInsertOperationObjectCode);

                // GetGridRowData turns the chosen grid row into a table, and insert and update
                // send that same row table as their only data.
                m_InDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
                DataSet m_OutDataSet = new DataSet();

                if (StaticVariable.sZENLEREXWebService.Execute(m_InDataSet, ref m_OutDataSet))
                {

                    ((C1FlexGrid)gridInputAddRow)[CurrentRow, "BankBillID"] = m_OutDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
                    return true;
                }
                else
                {
                    MessageWindow.Show(m_OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

			}
			else
			{
                AccessDataSet m_XtOperationCommand = new AccessDataSet();
                DataSet m_InDataSet = m_XtOperationCommand.CreatInDataSet(this.ServerUpdateOperationObjectCode);

                // An update sends the full row, including BankBillID, so the server can identify
                // the record from the row data.
                m_InDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));

                DataSet m_OutDataSet = new DataSet();

                if (StaticVariable.sZENLEREXWebService.Execute(m_InDataSet, ref m_OutDataSet))
                    return true;
                else
                {
                    // A failed update leaves the grid values unchanged; RowEditChange then holds
                    // the cursor on this row.
                    MessageWindow.Show(m_OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
			}
		}

		/// <summary>
		/// Only the current cursor row is considered; there is no multi-row delete.
		/// </summary>
		private void DeleteRowOperation()
		{ 
			// Nothing is deleted when the grid has only fixed rows or the cursor sits on the
			// header row.
			if(((C1FlexGrid)gridInputAddRow).Rows.Count == ((C1FlexGrid)gridInputAddRow).Rows.Fixed ||((C1FlexGrid)gridInputAddRow).Row == ((C1FlexGrid)gridInputAddRow).Rows.Fixed-1)
				return;
			// Rows not yet saved have no BankBillID and are left alone here, so the later null
			// branch that removes a row only from the grid is never reached.
			if (((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row,"BankBillID"]==null)
				return;

            // Reconciled rows, rows carried to the next period, and rows brought in from the
            // previous period all must stay; each flag is compared as the text "True".
            if (((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row, "CheckFlag"] != null
                && ((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row, "CheckFlag"].ToString() == "True")
            {
                MessageWindow.Show("当前记录已经核对完毕,不能删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row, "TranFlag"] != null
             && ((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row, "TranFlag"].ToString() == "True")
            {
                MessageWindow.Show("当前记录已经转至下期,不能删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row, "JzFlag"] != null
             && ((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row, "JzFlag"].ToString() == "True")
            {
                MessageWindow.Show("当前记录由上期转来,不能删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


			// The confirmation is asked only after every flag check has passed, so a blocked row
			// never prompts.
			DialogResult dlgRes = MessageWindow.Show("请确认是否删除当前记录！", StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dlgRes==DialogResult.No)
				return;

			if (((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row,"BankBillID"]==null)
				gridInputAddRow.DelRow(((C1FlexGrid)gridInputAddRow).Row);
			else
			{
                AccessDataSet m_XtOperationCommand = new AccessDataSet();
                DataSet m_InDataSet = m_XtOperationCommand.CreatInDataSet(this.ServerDelOperationObjectCode);
                // The delete request reuses the QueryCondition table shape with a single
                // Name/Value pair holding the row key.
                DataTable QueryConditionTable = new DataTable("QueryCondition");
                QueryConditionTable.Columns.Add("Name");
                QueryConditionTable.Columns.Add("Value");

                DataRow nRow = QueryConditionTable.NewRow();
                // The server deletes by OperationColumnID, so the grid column and the table key
                // must share the name "BankBillID".
                nRow["Name"] = this.OperationColumnID;
                // The key is sent as the raw cell object taken from the grid, not converted to
                // text first.
                nRow["Value"] = ((C1FlexGrid)gridInputAddRow)[((C1FlexGrid)gridInputAddRow).Row, this.OperationColumnID];
                QueryConditionTable.Rows.Add(nRow);

                m_InDataSet.Tables.Add(QueryConditionTable);
                DataSet m_OutDataSet = new DataSet();

                // The grid row is removed only after the server confirms, and the grid is not
                // re-queried afterwards, so other rows keep their current positions.
                if (StaticVariable.sZENLEREXWebService.Execute(m_InDataSet, ref m_OutDataSet))
                    gridInputAddRow.DelRow(((C1FlexGrid)gridInputAddRow).Row);
                else
                    MessageWindow.Show(m_OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// 录入借方或贷方金额后清空另一方金额。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridInputAddRow_CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // Runs after each cell edit; only the two amount columns are handled and every other
            // column falls through unchanged.
            int CurrentRow = e.Row;

            // A row holds an amount on one side only: entering a non-empty debit clears the
            // credit, and entering a credit clears the debit.
            if (e.ColumnName == "FMoneyDR")
            {
                // An edit that leaves the debit empty clears nothing, so deleting a debit value
                // does not affect an existing credit. Typing 200 as debit when the credit holds 50
                // sets the credit to null.
                if ((((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyDR"] != null)
                    && (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyDR"].ToString() != ""))
                    ((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyCR"] = null;
            }
            if (e.ColumnName == "FMoneyCR")
            {
                // The credit side mirrors the debit rule, so after either edit at most one amount
                // cell stays filled and SaveRow sees a single-sided row.
                if ((((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyCR"] != null)
                    && (((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyCR"].ToString() != ""))
                    ((C1FlexGrid)gridInputAddRow)[CurrentRow, "FMoneyDR"] = null;
            }
        }
	}
}
