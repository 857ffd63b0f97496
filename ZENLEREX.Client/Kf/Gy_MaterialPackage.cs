/*
 * Provides an input form for the packaging rows of one material. On load it sets the key column
 * and the server operation codes, runs one query filtered by the material code the opener
 * supplied, and fills and locks the header fields. Leaving an edited row calls SaveRow, which
 * inserts a row that has no AutoID and keeps the returned ID, or updates a row that has one. A
 * failed save keeps the cursor on that row. BeforeEdit guards the IsDefault column, and toolbar
 * buttons are dispatched by their Tag string. Every server call builds a request with
 * CreatInDataSet, sends it through StaticVariable.sZENLEREXWebService.Execute and shows the first
 * Exception message if the call fails.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Kf
{
    /// <summary>
    /// Lists the packaging variants of the one material passed in by the opener. Each grid row is
    /// saved to the server on its own when the cursor leaves it, and at most one row may be flagged
    /// IsDefault.
    /// </summary>
    public class Gy_MaterialPackage : ZENLEREX.Win.Frm.FrmBaseInput
    {
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The toolbar and image list are public, while the buttons are private and are reached
        /// only through the Tag switch in toolBarBase_ButtonClick.
        /// </summary>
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
		/// The grid holds the package rows. The column named by OperationColumnID in each row
		/// decides between insert, update and local-only delete.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
        private System.ComponentModel.IContainer components = null;

        public Gy_MaterialPackage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Gives each real toolbar button a Tag string that matches a case in
        /// toolBarBase_ButtonClick, and leaves the two separators without one. It also wires the
        /// grid's RowEditChange and BeforeEdit events and the form's Load event. The grid is placed
        /// last in the Controls order after the docked panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_MaterialPackage));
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
            this.panel1.Size = new System.Drawing.Size(464, 42);
            this.panel1.TabIndex = 13;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {this.PrintSetButton,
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
            // gridInputAddRow
            // 
            this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Fixed;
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
            this.gridInputAddRow.Location = new System.Drawing.Point(0, 72);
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
            this.gridInputAddRow.Size = new System.Drawing.Size(464, 224);
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
            this.gridInputAddRow.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridInputAddRow_BeforeEdit);
            // 
            // Gy_MaterialPackage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(464, 293);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gridInputAddRow);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Gy_MaterialPackage";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Gy_MaterialPackage_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		///控件组外观编码
		/// </summary>
		[Description("控件组外观编码"),Category("新增")]
		public string InputControlsStylesCode 
		{
			get {return this._InputControlsStylesCode;}
			set {this._InputControlsStylesCode = value;}
		}
		/// <summary>
		///操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同"),Category("新增")]
		public string OperationColumnID 
		{
			// Stays empty until Load assigns "AutoID". SaveRow, DeleteRowOperation and
			// QueryOperation's results all depend on the grid having a column with this exact
			// name.
			get {return this._OperationColumnID;}
			set {this._OperationColumnID = value;}
		}
		/// <summary>
		///查询条件代码
		/// </summary>
		[Description("查询条件代码"),Category("新增")]
		public string QueryConditionCode 
		{
			get {return this._QueryConditionCode;}
			set {this._QueryConditionCode = value;}
		}
		/// <summary>
		///查询条件名称
		/// </summary>
		[Description("查询条件名称"),Category("新增")]
		public string QueryConditionName 
		{
			get {return this._QueryConditionName;}
			set {this._QueryConditionName = value;}
		}
		/// <summary>
		///查询条件代码内容
		/// </summary>
		[Description("查询条件代码内容"),Category("新增")]
		public string QueryConditionCodeText 
		{
			// Of the five values the opener supplies, only this one reaches the server, as the
			// single query condition. The others only fill the display controls in Load.
			get {return this._QueryConditionCodeText;}
			set {this._QueryConditionCodeText = value;}
		}
		/// <summary>
		///查询条件名称内容
		/// </summary>
		[Description("查询条件名称内容"),Category("新增")]
		public string QueryConditionNameText 
		{
			get {return this._QueryConditionNameText;}
			set {this._QueryConditionNameText = value;}
		}
		/// <summary>
		///查询辅助内容1
		/// </summary>
		[Description("查询辅助内容1"),Category("新增")]
		public string QueryConditionContent1 
		{
			get {return this._QueryConditionContent1;}
			set {this._QueryConditionContent1 = value;}
		}
		/// <summary>
		///查询辅助内容2
		/// </summary>
		[Description("查询辅助内容2"),Category("新增")]
		public string QueryConditionContent2 
		{
			get {return this._QueryConditionContent2;}
			set {this._QueryConditionContent2 = value;}
		}
		/// <summary>
		///查询辅助内容3
		/// </summary>
		[Description("查询辅助内容3"),Category("新增")]
		public string QueryConditionContent3 
		{
			get {return this._QueryConditionContent3;}
			set {this._QueryConditionContent3 = value;}
		}
		/// <summary>
		///操作状态
		/// </summary>
		[Description("操作状态"),Category("新增")]
		public int OperationState 
		{
			// The shown code sets no value here. Load only compares it with 2, so the default 0
			// and any other value leave the decision to SecurityOperation.
			get {return this._OperationState;}
			set {this._OperationState = value;}
		}
		/// <summary>
		///Server端进行查询操作的对象代码
		/// </summary>
		[Description("Server端进行查询操作的对象代码"),Category("新增")]
		public string ServerQueryOperationObjectCode 
		{
			get {return this._ServerQueryOperationObjectCode;}
			set {this._ServerQueryOperationObjectCode = value;}
		}
		/// <summary>
		///Server端进行插入操作的对象代码
		/// </summary>
		[Description("Server端进行插入操作的对象代码"),Category("新增")]
		public string ServerInsertOperationObjectCode 
		{
			get {return this._ServerInsertOperationObjectCode;}
			set {this._ServerInsertOperationObjectCode = value;}
		}
		/// <summary>
		///Server端进行修改操作的对象代码
		/// </summary>
		[Description("Server端进行修改操作的对象代码"),Category("新增")]
		public string ServerUpdateOperationObjectCode 
		{
			get {return this._ServerUpdateOperationObjectCode;}
			set {this._ServerUpdateOperationObjectCode = value;}
		}
		/// <summary>
		///Server端进行删除操作的对象代码
		/// </summary>
		[Description("Server端进行删除操作的对象代码"),Category("新增")]
		public string ServerDelOperationObjectCode 
		{
			get {return this._ServerDelOperationObjectCode;}
			set {this._ServerDelOperationObjectCode = value;}
		}
		private string _InputControlsStylesCode = string.Empty;//界面布局代码
		private string _QueryConditionCode = string.Empty;//查询条件代码
		private string _QueryConditionName = string.Empty;//查询条件名称
		private string _QueryConditionCodeText = string.Empty;//查询条件代码值
		private string _QueryConditionNameText = string.Empty;//查询条件名称值
		private string _QueryConditionContent1 = string.Empty;//查询辅助条件1
		private string _QueryConditionContent2 = string.Empty;//查询辅助条件2
		private string _QueryConditionContent3 = string.Empty;//查询辅助条件3
		/// <summary>
		/// Defaults to 0, which Load treats like any value other than 2.
		/// </summary>
		private int _OperationState=0;
		private string _ServerQueryOperationObjectCode=string.Empty;//Server端进行查询操作的对象代码
		private string _ServerInsertOperationObjectCode=string.Empty;//Server端进行插入操作的对象代码
		private string _ServerUpdateOperationObjectCode=string.Empty;//Server端进行修改操作的对象代码
		private string _ServerDelOperationObjectCode=string.Empty;//Server端进行删除操作的对象代码
		/// <summary>
		/// Holds the grid column name used as the row key. Load sets it before any query or save,
		/// so a row event that fired earlier would look up a column named by the empty string.
		/// </summary>
		private string _OperationColumnID = string.Empty;

        /// <summary>
        /// QueryConditionCodeText, QueryConditionNameText and the three content values are set by
        /// the opener before the form loads. If they are left empty, the query runs with an empty
        /// material code.
        /// </summary>
        private void Gy_MaterialPackage_Load(object sender, System.EventArgs e)
        {
			//---------------------------初始化控件组 必需-----------------------------
			this.QueryConditionCode = "MaterialCode";
			// These two names are the control names that Load and QueryOperation look up.
			// QueryConditionCode is also sent to the server as the condition name.
			this.QueryConditionName = "MaterialName";
			this.OperationColumnID = "AutoID";
			// QueryOperation, SaveRow and DeleteRowOperation each pick one of these four codes and
			// pass it to CreatInDataSet. Each code selects a different server-side operation for
			// the same request pattern.
			this.ServerQueryOperationObjectCode = "Gy_MaterialPackage_QueryAll";
			this.ServerInsertOperationObjectCode = "Gy_MaterialPackage_Insert";
			this.ServerUpdateOperationObjectCode = "Gy_MaterialPackage_Update";
			this.ServerDelOperationObjectCode = "Gy_MaterialPackage_Delete";
			this.InputControlsStylesCode = "Gy_MaterialPackage"; 			
			// The names and server object codes above must be set before this call and before
			// QueryOperation, which reads them.
			base.CommonlyInputInitialize(this.InputControlsStylesCode, 0);
			//-------------------------------------------------------------------
			//首先,进行一次查询操作
			this.QueryOperation();
			//-----------------------------------------------------------------------
			CommonFunction.FindControl(this, this.QueryConditionCode).Text = this.QueryConditionCodeText;
			CommonFunction.FindControl(this, this.QueryConditionName).Text = this.QueryConditionNameText;
			// The three content values go into controls found by the fixed names "Model",
			// "PrimaryUnitCode" and "PrimaryUnitName". These lookups run after
			// CommonlyInputInitialize and after the query. The query itself uses
			// QueryConditionCodeText directly, not the control text.
			CommonFunction.FindControl(this, "Model").Text = this.QueryConditionContent1;
			CommonFunction.FindControl(this, "PrimaryUnitCode").Text = this.QueryConditionContent2;
			CommonFunction.FindControl(this, "PrimaryUnitName").Text = this.QueryConditionContent3;
			// The material header fields only show which item is being edited. They are locked so
			// the rows cannot be moved to another material from this screen.
			CommonFunction.FindControl(this, this.QueryConditionCode).Enabled=false;
			CommonFunction.FindControl(this, this.QueryConditionName).Enabled=false;
			CommonFunction.FindControl(this, "Model").Enabled=false;
			CommonFunction.FindControl(this, "PrimaryUnitCode").Enabled=false;
			CommonFunction.FindControl(this, "PrimaryUnitName").Enabled=false;
			//检查操作状态
			if (!this.SecurityOperation())
			{
				// This block and the two below combine as follows. Editing ends up enabled only
				// when SecurityOperation passes and OperationState is not 2. When state is 2,
				// editing is disabled even if the role check passes. When the check fails, nothing
				// below turns editing back on.
				this.gridInputAddRow.AllowEditing=false;
				this.DelButton.Enabled=false;
			}
			// An OperationState of 2 makes the grid read-only and disables row deletion.
			if (this.OperationState==2)
			{
				this.gridInputAddRow.AllowEditing=false;
				this.DelButton.Enabled=false;
			}
			else if (this.SecurityOperation())
			{
				this.gridInputAddRow.AllowEditing=true;
				this.DelButton.Enabled=true;
			}
         }

		/// <summary>
		///查询表内容
		/// </summary>
        public void QueryOperation()
        {
			// Sends one QueryCondition row. For example, if the opener set QueryConditionCodeText
			// to "A-100", the table holds one row with Name "MaterialCode" and Value "A-100". The
			// web service returns matching rows in BaseSetDataTable.
			AccessDataSet sAccessDataSet = new AccessDataSet();
            DataSet sSendDataSet = sAccessDataSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
			//添加查询条件的值
			DataTable dt=new DataTable("QueryCondition");
			dt.Columns.Add("Name");dt.Columns.Add("Value");
			DataRow dr=dt.NewRow();
			dr["Name"]=this.QueryConditionCode;
			dr["Value"]=this.QueryConditionCodeText;
			dt.Rows.Add(dr);
			sSendDataSet.Tables.Add(dt);
			//----------------------------
			DataSet sResultDataSet = new DataSet();
			// On failure the server reply holds the error text in the first row of its Exception
			// table. The grid keeps whatever it showed before.
			bool result = StaticVariable.sZENLEREXWebService.Execute(sSendDataSet, ref sResultDataSet);
			// On success the whole grid source is replaced by the returned table. Unsaved rows
			// from before the call are therefore not kept.
			if( result==true)
				gridInputAddRow.GridDataSource = sResultDataSet.Tables["BaseSetDataTable"];
			else
				MessageWindow.Show(sResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #region 工具栏按钮信息

        /// <summary>
        /// Dispatches by the Tag string set in InitializeComponent. A tag that matches no case does
        /// nothing.
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separator buttons have no Tag and are ignored.
            if (e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString())
            {
                case "DelButton"://删行
                    this.DeleteRowOperation();
                    break;
                case "SysHelpButton":
                    // Sends an F1 keystroke instead of calling help directly, so help follows the
                    // same path as a real F1 press.
                    SendKeys.Send("{F1}");//系统帮助
                    break;
                case "ExitButton":
                    this.gridInputAddRow.Row = 0;
                    // The cursor is first moved to row 0, so the row being left gets its save
                    // attempt. If the cursor is not on row 0 afterwards, the form stays open. This
                    // happens, for example, when gridInputAddRow_RowEditChange puts it back after
                    // a failed save.
                    if (this.gridInputAddRow.Row == 0)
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
            }
        }

        #endregion
        /// <summary>
        /// 此方法用于打印设置操作
        /// </summary>
        private void PrintSetButtonOperation()
        {
            // Print setup receives only the layout code. Preview and print below also receive the
            // grid. All three depend on Load having set InputControlsStylesCode to
            // "Gy_MaterialPackage".
            base.PrintSetupOperation(this.InputControlsStylesCode);
        }
        /// <summary>
        /// 此方法用于打印预览操作
        /// </summary>
        private void PrintViewButtonOperation()
        {
			// Uses the same layout code as printing, so preview and printed output come from the
			// same settings.
			base.PrintViewOperation(this.InputControlsStylesCode,this.gridInputAddRow);
        }
        /// <summary>
        /// 此方法用于打印操作
        /// </summary>
        private void PrintButtonOperation()
        {
            base.PrintOperation(this.InputControlsStylesCode, this.gridInputAddRow);
        }
        /// <summary>
        /// 此方法用于保存当前行数据(主要是合并数据表示采用,定制此方法)
        /// </summary>
        /// <param name="CurrentRow">当前行</param>
        /// <returns></returns>
        private bool SaveRow(int CurrentRow)
		{
			// A null AutoID means the row has never been saved, so it is inserted rather than
			// updated.
			if(this.gridInputAddRow[CurrentRow, this.OperationColumnID]==null)
			{
				//进行插入操作
				AccessDataSet sAccessDataSet = new AccessDataSet();
				// The request carries the row as a table built by GetGridRowData. The server
				// answers with a CurrentID table whose first row's Value is the new key.
				DataSet sSendDataSet = sAccessDataSet.CreatInDataSet(this.ServerInsertOperationObjectCode);
				sSendDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow)); 
				DataSet sResultDataSet = new DataSet();
				bool result = StaticVariable.sZENLEREXWebService.Execute(sSendDataSet, ref sResultDataSet);
				if( result==true)
				{
					// The new ID is written back into the row, so the next save of the same row
					// goes to update instead of inserting it twice. For example, a new row with a
					// null AutoID that the server answers with CurrentID 57 holds "57" afterwards.
					this.gridInputAddRow[CurrentRow, this.OperationColumnID]=sResultDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
					// Returning true lets RowEditChange allow the cursor to move on.
					return true;
				}
				else
				{
					MessageWindow.Show(sResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				//进行更新操作
				AccessDataSet sAccessDataSet = new AccessDataSet();
				// The update sends the same row table as the insert, under the update operation
				// code. A successful update writes nothing back to the grid.
				DataSet sSendDataSet = sAccessDataSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);
				sSendDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet sResultDataSet = new DataSet();
				bool result = StaticVariable.sZENLEREXWebService.Execute(sSendDataSet, ref sResultDataSet);
				if( result==true)
					return true;
				else
				{
					// Returning false makes gridInputAddRow_RowEditChange cancel the row change.
					MessageWindow.Show(sResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
		}
        /// <summary>
        /// 此方法用于删除当前行操作
        /// </summary>
        private void DeleteRowOperation()
		{
			// Nothing is deleted when the grid has no data rows or the cursor is on the last fixed
			// row.
			if(this.gridInputAddRow.Rows.Count==this.gridInputAddRow.Rows.Fixed ||this.gridInputAddRow.Row== this.gridInputAddRow.Rows.Fixed-1)
				return;
			// A row without an ID exists only in the grid, so it is removed locally and no server
			// call is made.
			if(this.gridInputAddRow[this.gridInputAddRow.Row,this.OperationColumnID]==null)
				this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
			else
			{
				//进行删除操作
				AccessDataSet sAccessDataSet = new AccessDataSet();
				// The request has the same shape as QueryOperation's, with one QueryCondition row.
				// Here the row names the key column instead of the material code.
				DataSet sSendDataSet = sAccessDataSet.CreatInDataSet(this.ServerDelOperationObjectCode);
				//添加查询条件的值
				DataTable dt=new DataTable("QueryCondition");
				dt.Columns.Add("Name");dt.Columns.Add("Value");
				DataRow dr=dt.NewRow();
				dr["Name"]=this.OperationColumnID;
				// The delete is keyed by the row's AutoID alone.
				dr["Value"]=this.gridInputAddRow[this.gridInputAddRow.Row,this.OperationColumnID];
				dt.Rows.Add(dr);
				sSendDataSet.Tables.Add(dt);
				//----------------------------
				DataSet sResultDataSet = new DataSet();
				bool result = StaticVariable.sZENLEREXWebService.Execute(sSendDataSet, ref sResultDataSet);
				// The grid row is removed only after the server confirms the delete. On failure
				// the row stays and the error is shown.
				if( result==true)
					gridInputAddRow.DelRow(this.gridInputAddRow.Row);
				else
					MessageWindow.Show(sResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
        /// <summary>
        /// 验证整张单据数据有效性
        /// </summary>
        /// <returns>true有效,false无效</returns>
        private bool ThisBillDataValidity(int CurrentRow)
        {
            // A row that is already the default may be edited, so it can be unticked. Otherwise
            // the edit is allowed only when no row in the grid is the default. Example: with
            // IsDefault values False, True, False in rows 1 to 3, editing row 2 returns true at
            // once. Editing row 1 counts one default and returns false. If all three are False,
            // the count is 0 and the result is true.
            bool result = true;

            // The scan starts at Rows.Fixed so that the header rows are not read as data.
            int FixedRow = this.gridInputAddRow.Rows.Fixed;
            int def_cnt = 0;

            //当前行已是默认时允许修改
            if (this.gridInputAddRow[CurrentRow, "IsDefault"] != null && this.gridInputAddRow[CurrentRow, "IsDefault"].ToString().Trim() == "True")
                return true;
            //遍历所有行
            for (int CurrentOccurTime = FixedRow; CurrentOccurTime < this.gridInputAddRow.Rows.Count; CurrentOccurTime++)
            {
                // A row counts as default only when its cell text, trimmed, is exactly "True". A
                // null cell counts as not default.
                if (this.gridInputAddRow[CurrentOccurTime, "IsDefault"] != null && this.gridInputAddRow[CurrentOccurTime, "IsDefault"].ToString().Trim() == "True")
                    def_cnt++;
            }

            // Any single default already present blocks the edit. Because the scan includes the
            // current row, which was shown above not to be default, only other rows can raise the
            // count.
            if (def_cnt > 0)
                return false;

            return result;
        }

        /// <summary>
        /// Saving happens when the cursor leaves an edited row.
        /// </summary>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            //保存数据
            if (!this.SaveRow(e.Row))
            {
                // A failed save cancels the row change and puts the cursor back on the failed row,
                // so the user can correct it.
                e.Cancel = true;
                // The cursor is set back explicitly as well as cancelling, so Row points at the
                // failed row. The Exit button checks exactly this.
                this.gridInputAddRow.Row = e.Row;
            }
        }

        /// <summary>
        /// Runs before any cell edit begins. Setting e.Cancel keeps the cell from entering edit
        /// mode, so an IsDefault value that fails ThisBillDataValidity never reaches SaveRow.
        /// </summary>
        private void gridInputAddRow_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only the IsDefault column is checked. All other columns can be edited freely.
            if (this.gridInputAddRow.Cols[e.Col].Name.Trim() == "IsDefault")//修改两行的默认
            {
                // The check receives the row being edited, which ThisBillDataValidity uses for its
                // early return when that row is already the default.
                if (!ThisBillDataValidity(e.Row))
                    e.Cancel = true;
            }

        }

        /// <summary>
        /// Edit rights come from the Gy_Material_Edit role.
        /// </summary>
        private bool SecurityOperation()
        {
			// Load calls this method up to twice. Each call passes the same role code and the
			// false flag to CommonFunction.Security and returns its answer unchanged.
			string RoleID="Gy_Material_Edit";
			return	CommonFunction.Security(RoleID,false);
        }
    }
}
