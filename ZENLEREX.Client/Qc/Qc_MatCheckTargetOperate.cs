/*
 * A grid form for editing the inspection target rows of one material and inspection item, saving
 * each row to the server as the user leaves it. On Load it fixes the server operation codes, lets
 * the base form build its input controls, queries rows by MaterialCode and CheckItemCode, fills
 * the header controls, and locks or unlocks editing from user rights and BillState. Leaving an
 * edited row raises RowEditChange, which runs SaveRow; SaveRow validates through
 * JudgeGridDataValid, then inserts or updates depending on whether the row's ID cell is empty.
 * Toolbar clicks are dispatched by button Tag to delete, help, exit and the print operations. Each
 * server call builds a request DataSet from an operation code, adds a parameter or row table, and
 * reads the first Exception row on failure.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
namespace ZENLEREX.Client.Qc
{
    /// <summary>
    /// 物料检验项目--增加行操作
    /// </summary>
    public class Qc_MatCheckTargetOperate:  ZENLEREX.Win.Frm.FrmBaseInput
    {        
        #region Controls
        /// <summary>
        /// Docked across the top of the form and hosts the toolbar; its background image is loaded
        /// from the form's resources.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Buttons are told apart in toolBarBase_ButtonClick by their Tag strings, so a new button
        /// acts only if its Tag matches a case there.
        /// </summary>
        public System.Windows.Forms.ToolBar toolBarBase;
        private System.Windows.Forms.ToolBarButton PrintSetButton;
        private System.Windows.Forms.ToolBarButton PrintButton;
        private System.Windows.Forms.ToolBarButton PrintViewButton;
        /// <summary>
        /// Separator with no Tag, so a click on it leaves the handler at the null-Tag check.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton;
        /// <summary>
        /// Toolbar icons come from this list's resource image stream; each button's ImageIndex
        /// points into it.
        /// </summary>
        public System.Windows.Forms.ImageList imageListBase;
        /// <summary>
        /// Enabled or disabled on Load from the user's rights and BillState, together with grid
        /// editing.
        /// </summary>
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        /// <summary>
        /// Holds the image list so that Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Editable grid whose RowEditChange event drives per-row saving; the column named by
        /// OperationColumnID holds each row's server key.
        /// </summary>
        private GridInput gridInputAddRow;
        /// <summary>
        /// Hosts the grid, placed below the toolbar panel and anchored on all sides so it resizes
        /// with the form.
        /// </summary>
        private Panel panel2;
        #endregion

        #region Define

        /// <summary>
        /// Key passed to the base input initialisation and to all three print operations; Load sets
        /// it.
        /// </summary>
        private string _InputControlsStylesCode = string.Empty;
        private string _QueryConditionCode = string.Empty;
        private string _QueryConditionName = string.Empty;
        private string _QueryConditionCodeText = string.Empty;
        private string _QueryConditionNameText = string.Empty;
        /// <summary>
        /// Used twice: as a query parameter in QueryOperation and as the text of the MaterialCode
        /// control on Load.
        /// </summary>
        private string _MaterialCode = string.Empty;
        private string _MaterialName = string.Empty;
        /// <summary>
        /// Second query parameter next to MaterialCode; it is also shown in the CheckItemCode
        /// control.
        /// </summary>
        private string _CheckItemCode = string.Empty;
        private string _CheckItemName = string.Empty;
        /// <summary>
        /// Each of these four codes selects the server operation that Execute runs; Load overwrites
        /// all of them, so values set before showing the form do not last.
        /// </summary>
        private string _ServerQueryOperationObjectCode = string.Empty;
        private string _ServerInsertOperationObjectCode = string.Empty;
        private string _ServerUpdateOperationObjectCode = string.Empty;
        private string _ServerDelOperationObjectCode = string.Empty;
        /// <summary>
        /// Name of the grid column that holds a row's key; a null cell there marks a row not yet
        /// saved to the server.
        /// </summary>
        private string _OperationColumnID = string.Empty;
        /// <summary>
        /// Only the value "2" has an effect: it locks the grid and the delete button on Load.
        /// </summary>
        private string _BillState = string.Empty;
        #endregion

        #region "实例化"
        /// <summary>
        /// 构造函数
        /// </summary>
        public Qc_MatCheckTargetOperate()
        {
            // Builds the controls and wires the Load, ButtonClick and RowEditChange handlers; no
            // data is fetched until Load runs.
            InitializeComponent();
        }
        #endregion

        #region "构造器辅助函数"
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // True only when called through Dispose(), so managed components are released; on the
            // finalizer path only base cleanup runs.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base class then releases the form and the controls it contains.
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
		/// <summary>
		/// Designer code: creates the panels, toolbar, image list and grid, and subscribes the
		/// form's three handlers; edits made in the designer regenerate it.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Qc_MatCheckTargetOperate));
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
            this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(221)))), ((int)(((byte)(231)))));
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
            this.gridInputAddRow.Size = new System.Drawing.Size(656, 352);
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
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
            this.panel2.Size = new System.Drawing.Size(656, 352);
            this.panel2.TabIndex = 17;
            // 
            // Qc_MatCheckTargetOperate
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "Qc_MatCheckTargetOperate";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Qc_MatCheckTargetOperate_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        #region 属性
        /// <summary>
        /// These properties are public so the caller can fill them before showing the form; the
        /// Category and Description attributes only shape how they appear in a property grid.
        /// </summary>
        [CategoryAttribute("新增"),DescriptionAttribute("控件组外观编码")]
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
        }
        /// <summary>
        /// Load sets this to "CheckTargetOperateID", so the grid layout must have a column with
        /// that ID.
        /// </summary>
        [CategoryAttribute("新增"),DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
        public string OperationColumnID
        {
            get { return _OperationColumnID; }
            set { _OperationColumnID = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("查询条件代码")]
        public string QueryConditionCode
        {
            get { return _QueryConditionCode; }
            set { _QueryConditionCode = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("查询条件名称")]
        public string QueryConditionName
        {
            get { return _QueryConditionName; }
            set { _QueryConditionName = value; }
        }
        /// <summary>
        /// Must be set by the caller before the form loads, since Load queries with it and shows
        /// it.
        /// </summary>
        [CategoryAttribute("新增"),DescriptionAttribute("物料编码")]
        public string MaterialCode
        {
            get { return _MaterialCode; }
            set { _MaterialCode = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("物料名称")]
        public string MaterialName
        {
            get { return _MaterialName; }
            set { _MaterialName = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("检验项目编码")]
        public string CheckItemCode
        {
            get { return _CheckItemCode; }
            set { _CheckItemCode = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("检验项目名称")]
        public string CheckItemName
        {
            get { return _CheckItemName; }
            set { _CheckItemName = value; }
        }
         [CategoryAttribute("新增"),DescriptionAttribute("查询条件代码内容")]
        public string QueryConditionCodeText
        {
            get { return _QueryConditionCodeText; }
            set { _QueryConditionCodeText = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("查询条件名称内容")]
        public string QueryConditionNameText
        {
            get { return _QueryConditionNameText; }
            set { _QueryConditionNameText = value; }
        }
        /// <summary>
        /// Load assigns a fixed value here, replacing anything the caller set.
        /// </summary>
        [CategoryAttribute("新增"),DescriptionAttribute("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("Server端进行插入操作的对象代码")]
        public string ServerInsertOperationObjectCode
        {
            get { return _ServerInsertOperationObjectCode; }
            set { _ServerInsertOperationObjectCode = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("Server端进行修改操作的对象代码")]
        public string ServerUpdateOperationObjectCode
        {
            get { return _ServerUpdateOperationObjectCode; }
            set { _ServerUpdateOperationObjectCode = value; }
        }
        [CategoryAttribute("新增"),DescriptionAttribute("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode
        {
            get { return _ServerDelOperationObjectCode; }
            set { _ServerDelOperationObjectCode = value; }
        }
        /// <summary>
        /// Compared only with "2" on Load; any other value, empty included, leaves editing to the
        /// rights check.
        /// </summary>
        [CategoryAttribute("新增"),DescriptionAttribute("单据状态")]
        public string BillState
        {
            get { return _BillState; }
            set { _BillState = value; }
        }
        #endregion
        #endregion

        #region "事件侦听函数"
        /// <summary>
        /// 构造器，初始信息填充
        /// </summary>
        private void Qc_MatCheckTargetOperate_Load(object sender, System.EventArgs e)
        {
            // These codes must be set before CommonlyInputInitialize and QueryOperation, which
            // both use them.
            OperationColumnID="CheckTargetOperateID"; 
            // Each code is later passed to CreatInDataSet to choose which server operation a
            // request runs.
            ServerQueryOperationObjectCode="Qc_MatCheckTargetOperate_QueryAll"; 
            ServerInsertOperationObjectCode="Qc_MatCheckTargetOperate_Insert";
            ServerUpdateOperationObjectCode="Qc_MatCheckTargetOperate_Update"; 
            ServerDelOperationObjectCode="Qc_MatCheckTargetOperate_Delete"; 
            // Also the layout key for print setup, print and preview.
            InputControlsStylesCode="Qc_MatCheckTargetOperate";
            // The input controls are built here, so FindControl below can only succeed after this
            // call.
            base.CommonlyInputInitialize(InputControlsStylesCode,0);  
            // Rows are fetched by MaterialCode and CheckItemCode, which the caller must set before
            // the form loads.
            QueryOperation();            
            // Looks up, by name, controls created by CommonlyInputInitialize and shows the
            // caller's header values in them.
            CommonFunction.FindControl(this,"MaterialCode").Text=MaterialCode;
            CommonFunction.FindControl(this,"MaterialName").Text=MaterialName;
            CommonFunction.FindControl(this,"CheckItemCode").Text=CheckItemCode;
            CommonFunction.FindControl(this,"CheckItemName").Text=CheckItemName;
            // Without edit rights the grid and delete button are locked here; the block below
            // cannot unlock them, because its else branch asks for rights again.
            if(!SecurityOperation())            //权限控制
            {
                gridInputAddRow.AllowEditing=false;
                DelButton.Enabled=false;
            }
            // State "2" locks the grid and delete regardless of rights; otherwise editing follows
            // SecurityOperation, which is checked again here.
            if(BillState=="2")
            {
                // Applied after the rights check, so a state-"2" bill stays locked even for a user
                // with rights.
                gridInputAddRow.AllowEditing=false;
                DelButton.Enabled=false;
            }
            else if(SecurityOperation())
            {
                // Reached only with rights and a state other than "2"; editing and delete are
                // turned on explicitly.
                gridInputAddRow.AllowEditing=true;
                DelButton.Enabled=true;
            }
        }  
        /// <summary>
        /// 打印设置操作(程序保留)
        /// </summary>
        private void PrintSetButtonOperation()
        {
            // Print setup is keyed by the style code only; preview and print also take the grid as
            // their content.
            base.PrintSetupOperation(this.InputControlsStylesCode);
        }
        
        /// <summary>
        /// 打印预览操作(网格打印)(程序保留)
        /// </summary>
        private void PrintViewButtonOperation()
        {
            base.PrintViewOperation(this.InputControlsStylesCode, this.gridInputAddRow);
        }

        /// <summary>
        /// 打印操作(程序保留)
        /// </summary>
        private void PrintButtonOperation()
        {
            base.PrintOperation(this.InputControlsStylesCode, this.gridInputAddRow);
        }

        /// <summary>
        /// 工具箱操作
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {           
            // Separators carry no Tag, so they stop here before ToString could be called on null.
            if (e.Button.Tag == null)
                return;
            switch (e.Button.Tag.ToString())
            {
                case "DelButton":       //删行
                    DeleteRowOperation();
                    break;
                case "SysHelpButton":        //帮助
                    // Help is raised as an F1 keystroke so the same handler as the keyboard
                    // shortcut runs.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":          //退出
                    // Moving to row 0 before closing forces RowEditChange, so a pending edit is
                    // saved or refused first.
                    this.gridInputAddRow.Row=0;
                    // If saving the row fails, RowEditChange cancels the move and sets Row back to
                    // the failing row, so this check fails and the form stays open; for example,
                    // an invalid row 3 keeps Row at 3.
                    if(this.gridInputAddRow.Row==0)
                        this.Close();
                    break;
                case "PrintSetButton":      //打印设置
                    PrintSetButtonOperation();
                    break;
                case "PrintButton":         //打印
                    PrintButtonOperation();
                    break;
                case "PrintViewButton":     //打印预览
                    PrintViewButtonOperation();
                    break;
            }
        }
      
	    #endregion

        #region OperateFunction
        
        /// <summary>
        /// 查询检验项目数据
        /// </summary>
        public void QueryOperation()
        {
            // The request DataSet is created for the query operation code; the parameter table is
            // added to it below.
            AccessDataSet sAccessDataSet=new AccessDataSet();
            DataSet sDataSet=sAccessDataSet.CreatInDataSet(ServerQueryOperationObjectCode);
            // Parameters go as Name/Value rows in a table named "QueryCondition", the same shape
            // DeleteRowOperation uses for its key.
            DataTable sDataTable=new DataTable("QueryCondition");
            sDataTable.Columns.Add("Name");
            sDataTable.Columns.Add("Value");
            DataRow sDataRow=sDataTable.NewRow();  
            sDataRow["Name"]="MaterialCode";
            sDataRow["Value"]=MaterialCode;  
            sDataTable.Rows.Add(sDataRow);
            sDataRow=sDataTable.NewRow();  
            sDataRow["Name"]="CheckItemCode";
            sDataRow["Value"]=CheckItemCode;  
            sDataTable.Rows.Add(sDataRow);
            sDataSet.Tables.Add(sDataTable);
            // Execute fills this through its ref parameter, with "BaseSetDataTable" on success or
            // "Exception" on failure.
            DataSet rDataSet=new DataSet();
            // On failure the server fills an Exception table; its first row's Message is shown,
            // and the grid keeps its earlier data.
            if(StaticVariable.sZENLEREXWebService.Execute(sDataSet,ref rDataSet))
                gridInputAddRow.GridDataSource=rDataSet.Tables["BaseSetDataTable"];      
            else
                MessageWindow.Show(rDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        #endregion
        #region GridOperation
        /// <summary>
        /// 网格行改变操作 前提：新增后网格不为空(程序保留)
        /// </summary>
        /// <param name="sender">当前对象</param>
        /// <param name="e">参数</param>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {            
            // Saving happens as the user leaves an edited row; on failure the move is cancelled
            // and the cursor returned, so an invalid or unsaved row cannot be left behind
            // silently.
            if(!SaveRow(e.Row)) //编辑后保存当前行记录
            {
                // Cancelling keeps the cursor from leaving the row whose save failed.
                e.Cancel=true;
                // The row is also set back explicitly; the Exit handler checks Row after its move
                // to decide whether to close.
                gridInputAddRow.Row=e.Row;
            }
        }

        /// <summary>
        /// 保存当前行
        /// </summary>
        /// <param name="CurrentRow">当前行</param>
        private bool SaveRow(int CurrentRow)
        {      
            // A validation failure returns before any server call, and the caller then cancels the
            // row change.
            if(!JudgeGridDataValid(CurrentRow))
                return false;
            // An empty ID cell marks a row the server has not seen yet, so it is inserted; any
            // value there means the row exists and is updated.
            if(gridInputAddRow[CurrentRow,OperationColumnID]==null)         //插入
            {
                AccessDataSet sAccessDataSet=new AccessDataSet();
                // Insert request built from the insert operation code.
                DataSet sDataSet=sAccessDataSet.CreatInDataSet(ServerInsertOperationObjectCode);
                // The row goes to the server as the grid's own row table, so grid column IDs must
                // match the server table's field names.
                sDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));                            
                DataSet rDataSet=new DataSet();
                if(StaticVariable.sZENLEREXWebService.Execute(sDataSet,ref rDataSet))
                {
                    // The server returns the new key in the CurrentID table; writing it back makes
                    // the next save of this row an update rather than a second insert.
                    gridInputAddRow[CurrentRow,OperationColumnID]=rDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
                    // True lets the row change go ahead.
                    return true;
                }
                else
                {
                    // The row's ID cell stays null, so the next save of this row tries an insert
                    // again.
                    MessageWindow.Show(rDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);                   
                    // False makes RowEditChange cancel the move.
                    return false;
                }
            }
            else                                                            //修改
            {
            
                AccessDataSet sAccessDataSet=new AccessDataSet();
                DataSet sDataSet=sAccessDataSet.CreatInDataSet(ServerUpdateOperationObjectCode);
                // The update sends the whole row, ID included, as the grid's row table.
                sDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
                DataSet rDataSet=new DataSet();
                // Nothing is written back on success, since the row already has its key.
                if(StaticVariable.sZENLEREXWebService.Execute(sDataSet,ref rDataSet))
                    return true;
                else
                {
                    // Failure message comes from the first row of the Exception table, as for an
                    // insert.
                    MessageWindow.Show(rDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return false;
                }
            }
        }
        /// <summary>
        /// 删除行操作
        /// </summary>
        private void DeleteRowOperation()
        {
            // Nothing is deleted when the grid has only fixed rows, or when the cursor sits on the
            // header row.
            if (gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed || this.gridInputAddRow.Row == gridInputAddRow.Rows.Fixed - 1)//两种特殊情况
                return;
            // A row without an ID exists only in the grid, so it is removed locally with no server
            // call.
            if(gridInputAddRow[gridInputAddRow.Row,OperationColumnID]==null)
                gridInputAddRow.DelRow(gridInputAddRow.Row);
            else
            {
                // Delete request for a row that already has a server key.
                AccessDataSet sAccessDataSet=new AccessDataSet();
                DataSet sDataSet=sAccessDataSet.CreatInDataSet(ServerDelOperationObjectCode);
                // The key goes as a single Name/Value row: the ID column name and the row's ID
                // value.
                DataTable sDataTable=new DataTable("QueryCondition");
                sDataTable.Columns.Add("Name");
                sDataTable.Columns.Add("Value");
                DataRow sDataRow=sDataTable.NewRow();  
                sDataRow["Name"]=OperationColumnID;
                // The server delete is keyed by the ID column name and the row's ID value; the
                // grid row is removed only after the server reports success, so a failure leaves
                // it visible.
                sDataRow["Value"]=gridInputAddRow[gridInputAddRow.Row,OperationColumnID];  
                sDataTable.Rows.Add(sDataRow);
                sDataSet.Tables.Add(sDataTable);
                DataSet rDataSet=new DataSet();
                // Only on success is the grid row removed; on failure the message is shown and the
                // row stays.
                if(StaticVariable.sZENLEREXWebService.Execute(sDataSet,ref rDataSet))    
                    gridInputAddRow.DelRow(gridInputAddRow.Row);
                else
                    MessageWindow.Show(rDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 判断当前用户是否有本窗体的操作权限
        /// true 有权限   false  无权限
        /// </summary>
        /// <returns>布尔型</returns>
        private bool SecurityOperation()
        {
            // Edit rights are tied to this fixed code, not to the form's style code.
            string SecurityCodeTextBox="Qc_MatCheckTarget_Edit";
            // The result of CommonFunction.Security for this code is returned as is; Load calls it
            // up to twice.
            return CommonFunction.Security(SecurityCodeTextBox);
        }
        /// <summary>
        /// 判断网格数据是否有效
        /// </summary>
        /// <param name="CurrentRow">当前行</param>
        /// <returns>判断网格数据是否有效</returns>
        private bool JudgeGridDataValid(int CurrentRow)
        {
            // The row number in messages counts from the first data row: with one fixed row, grid
            // row 1 reads as row (1).
            string prefix="第("+Convert.ToString(CurrentRow-gridInputAddRow.Rows.Fixed+1).Trim()+")行,";
            // A formula is required only when GetDataType is "02" or "03"; a null type or any
            // other code passes, and so does an empty grid cell of any other column.
            if(gridInputAddRow[CurrentRow,"GetDataType"]!=null)
            if(gridInputAddRow[CurrentRow,"GetDataType"].ToString().Trim()=="02"||gridInputAddRow[CurrentRow,"GetDataType"].ToString().Trim()=="03")
            if(gridInputAddRow[CurrentRow,"Formula"]==null||gridInputAddRow[CurrentRow,"Formula"].ToString().Trim()=="") 
            {
                // With one fixed row and CurrentRow 3, the prefix reads 第(3)行, as computed above.
                MessageWindow.Show(prefix+"\"公式\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                // The grid gets focus first so that the keystroke sent below reaches it and not
                // another control.
                gridInputAddRow.Focus();
                // Selecting the Formula cell and sending a space puts that cell into edit mode, so
                // the user lands on the field that failed.
                gridInputAddRow.Select(CurrentRow,(gridInputAddRow.Cols["Formula"] as C1.Win.C1FlexGrid.RowCol).Index);
                // SendKeys goes to the focused control, so the space opens the selected Formula
                // cell for editing.
                SendKeys.Send(' '.ToString());             
                // False stops SaveRow before any server call.
                return false;            
            }
            // Also reached when GetDataType is null or any code other than "02" and "03", whatever
            // Formula holds.
            return true;
        }
        #endregion
    }
}
