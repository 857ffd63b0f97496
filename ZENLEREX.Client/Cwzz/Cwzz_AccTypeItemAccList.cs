/*
 * Shows and edits, in one grid, the item-and-account rows of a single account type, exchanging
 * DataSets with a server through StaticVariable.sZENLEREXWebService.Execute. Load fixes the server
 * object codes, lays out the grid, calls QueryOperation and applies the edit permission.
 * QueryOperation binds the returned rows and, through GridColHidden, shows the columns of the
 * items in use and sets the string flags that the add and query buttons pass to the criteria
 * dialog. Row edits go through gridInputAddRow_RowEditChange, which checks for duplicates and then
 * calls SaveRow to insert or update; deletes send the selected IDs before removing rows. Every
 * request is a DataSet from CreatInDataSet plus Name/Value condition tables, and every failure
 * shows the first message of the returned Exception table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;  

namespace ZENLEREX.Client.Cwzz
{
    /// <summary>
    /// CommonlyInputInitialize, the three print operations and StateExplain come from FrmBaseInput.
    /// Everything else the form does is in this class. The one grid, gridInputAddRow, is both the
    /// view of the server rows and the source of every save and delete, so every column name used
    /// below must exist in that grid's layout.
    /// </summary>
    public class Cwzz_AccTypeItemAccList : ZENLEREX.Win.Frm.FrmBaseInput
    {
        #region 自动变量定义
        #region 私有变量
        #endregion
        #region 参数变量
        /// <summary>
        /// These ten properties only wrap the backing fields further down and carry designer
        /// attributes. Load overwrites eight of them with fixed values, so a value given by a
        /// caller or the designer survives only for QueryConditionCodeText and
        /// QueryConditionNameText.
        /// </summary>
        [Category("新增")]
        [Description("控件组外观编码")]
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
        }

        /// <summary>
        /// SaveRow tests this cell for null to choose between insert and update, and
        /// DeleteRowOperation reads it to get each ID it sends.
        /// </summary>
        [Category("新增")]
        [Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
        public string OperationColumnID
        {
            get { return _OperationColumnID; }
            set { _OperationColumnID = value; }
        }
        [Category("新增")]
        [Description("查询条件代码")]
        public string QueryConditionCode
        {
            set { _QueryConditionCode = value; }
            get { return _QueryConditionCode; }
        }
        [Category("新增")]
        [Description("查询条件名称")]
        public string QueryConditionName
        {
            set { _QueryConditionName = value; }
            get { return _QueryConditionName; }
        }
        /// <summary>
        /// The account-type value sent with every query, every add and every duplicate check.
        /// Nothing in this class assigns it, so it has to be set before Load runs, or those
        /// requests carry an empty string.
        /// </summary>
        [Category("新增")]
        [Description("查询条件代码内容")]
        public string QueryConditionCodeText
        {
            set { _QueryConditionCodeText = value; }
            get { return _QueryConditionCodeText; }
        }
        /// <summary>
        /// Used only for display: Load copies it into the control named by QueryConditionName.
        /// </summary>
        [Category("新增")]
        [Description("查询条件名称内容")]
        public string QueryConditionNameText
        {
            set { _QueryConditionNameText = value; }
            get { return _QueryConditionNameText; }
        }
        /// <summary>
        /// Only query, insert, update and delete use these four codes. The add request and the
        /// duplicate check use object codes written directly in their own methods.
        /// </summary>
        [Category("新增")]
        [Description("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode
        {
            set { _ServerQueryOperationObjectCode = value; }
            get { return _ServerQueryOperationObjectCode; }
        }
        [Category("新增")]
        [Description("Server端进行插入操作的对象代码")]
        public string ServerInsertOperationObjectCode
        {
            set { _ServerInsertOperationObjectCode = value; }
            get { return _ServerInsertOperationObjectCode; }
        }
        [Category("新增")]
        [Description("Server端进行修改操作的对象代码")]
        public string ServerUpdateOperationObjectCode
        {
            set { _ServerUpdateOperationObjectCode = value; }
            get { return _ServerUpdateOperationObjectCode; }
        }
        [Category("新增")]
        [Description("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode
        {
            set { _ServerDelOperationObjectCode = value; }
            get { return _ServerDelOperationObjectCode; }
        }
        #endregion
        #endregion
        #region 自动生成代码
        //提供了一个基本的容器(客户区)。                 
        private System.Windows.Forms.Panel panel1;
        //字段变量，保存着容器上的工具条。
        public System.Windows.Forms.ToolBar toolBarBase;
        //提供了容器中的图片位置。
        private System.Windows.Forms.ToolBarButton PrintSetButton;        
        /// <summary>
        /// toolBarBase_ButtonClick identifies these buttons by their Tag strings, not by the field
        /// names. Their ImageIndex values point into imageListBase.
        /// </summary>
        private System.Windows.Forms.ToolBarButton PrintButton;
        private System.Windows.Forms.ToolBarButton PrintViewButton;
        /// <summary>
        /// toolBarButton, toolBarButton1 and toolBarButton5 are separators with no Tag, so the
        /// click handler returns at once for them. InitializeComponent also makes toolBarButton5
        /// invisible.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton;
        /// <summary>
        /// Created with the components container as its owner, so Dispose releases it through
        /// components.
        /// </summary>
        public System.Windows.Forms.ImageList imageListBase;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        /// <summary>
        /// The only data control on the form. Its RowEditChange event drives every save, and its
        /// Row and RowSel values decide which rows are deleted or selected.
        /// </summary>
        private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
        /// <summary>
        /// AddButton, DelButton and AllButton are the buttons Load disables when the edit
        /// permission check fails.
        /// </summary>
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton AllButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        /// <summary>
        /// Filled by InitializeComponent and released in Dispose. It holds imageListBase.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region 变量
        #region 自定义变量
        //部门
        private string sDeptCode = "0";
        //职员
        private string sPersonCode = "0";
        //供应商
        private string sSupplierCode = "0";
        //客户
        private string sCusCode = "0";
        //项目
        private string sProjectCode = "0";
        //银行账户
        private string sBankCode = "0";
        //单位及单位内部账号
        private string sSSCode = "0";
        //外币币别
        private string sForeignCurrCode = "0";
        //物料
        private string sMaterialCode = "0";
        //物料分组
        private string sMaterialGroupItemCode = "0";
        //调入单据类型
        private string sInOperationTypeCode = "0";
        //调出单据类型
        private string sOutOperationTypeCode = "0";
        //核算项目
        private string sObjectCode = "0";
        //费用项目
        private string sFeeItemCode = "0";
        //辅助项目
        private string sAssItemCode = "0";
        //物料分类
        private string sSortCode = "0";
        //仓库
        private string sWareHouseCode = "0";
        //税率
        private string sTaxRateCode = "0";
        //制单人
        private string sMaker = "0";
        //往来核销单据类型
        private string sArCloseBillTypeCode = "0";
        //核销单据类型
        private string sCloseBillTypeCode = "0";
        /// <summary>
        /// All backing fields start as string.Empty and get their working values in Load.
        /// QueryConditionCodeText and QueryConditionNameText stay empty unless they are assigned
        /// from outside.
        /// </summary>
        private string _InputControlsStylesCode = string.Empty;
        private string _QueryConditionCode = string.Empty;
        private string _QueryConditionName = string.Empty;
        private string _QueryConditionCodeText = string.Empty;
        private string _QueryConditionNameText = string.Empty;
        private string _ServerQueryOperationObjectCode = string.Empty;
        private string _ServerInsertOperationObjectCode = string.Empty;
        private string _ServerUpdateOperationObjectCode = string.Empty;
        private string _ServerDelOperationObjectCode = string.Empty;
        private string _OperationColumnID = string.Empty;
        #endregion
        #endregion

        /// <summary>
        /// The constructor only builds the controls, and no data is read until the Load event. A
        /// caller can therefore set QueryConditionCodeText and QueryConditionNameText between
        /// construction and showing the form.
        /// </summary>
        public Cwzz_AccTypeItemAccList()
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
            // disposing is true only for an explicit Dispose call, when managed objects such as
            // the components container may still be touched. base.Dispose runs in both cases, so
            // the form's own cleanup always happens.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_AccTypeItemAccList));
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
																							this.AddButton,
																							this.QueryButton,
																							this.AllButton,
																							this.DelButton,
																							this.toolBarButton1,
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
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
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
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHigh" +
                "light{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;" +
                "ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWor" +
                "kspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeCol" +
                "or:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{Back" +
                "Color:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;For" +
                "eColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4" +
                "{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDar" +
                "k;ForeColor:White;}\t");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
            // 
            // Cwzz_AccTypeItemAccList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.gridInputAddRow);
            this.Controls.Add(this.panel1);
            this.Name = "Cwzz_AccTypeItemAccList";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Cwzz_AccTypeItemAccList_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region 自定义事件
        //窗体初始化
        private void Cwzz_AccTypeItemAccList_Load(object sender, System.EventArgs e)
        {
            // These names tie the form to its server objects and to the grid's column ID.
            // OperationColumnID must match both a grid column and the ID column in the server
            // table.
            this.QueryConditionCode = "AccTypeCode";
            this.QueryConditionName = "AccTypeName";
            // The duplicate check in gridInputAddRow_RowEditChange and the delete request's column
            // name use the literal "ItemAccCodeID" instead of this property. Changing this value
            // means changing those places as well.
            this.OperationColumnID = "ItemAccCodeID";
            // QueryOperation, SaveRow, DeleteRowOperation and QueryButtonOperation read these
            // codes each time they build a request, so the codes must be set before any of those
            // calls.
            this.ServerQueryOperationObjectCode = "Cwzz_AccTypeItemAccList_QueryAll";
            this.ServerInsertOperationObjectCode = "Cwzz_AccTypeItemAccList_Insert";
            this.ServerUpdateOperationObjectCode = "Cwzz_AccTypeItemAccList_Update";
            this.ServerDelOperationObjectCode = "Cwzz_AccTypeItemAccList_Delete";
            // The same style code goes to CommonlyInputInitialize and to the three print
            // operations, so grid layout and print setup are looked up under one key.
            this.InputControlsStylesCode = "Cwzz_AccTypeItemAcc";
            // The input style has to be set up before QueryOperation. QueryOperation looks up grid
            // columns by name in GridColHidden.
            this.CommonlyInputInitialize(this.InputControlsStylesCode, 0);
            // The form drops every data row and keeps only the fixed rows before the first query.
            // This removes the designer's placeholder rows (Rows.Count is 9 at design time).
            this.gridInputAddRow.Rows.Count = this.gridInputAddRow.Rows.Fixed;   //删除行
            // The query sends QueryConditionCodeText as the account type. Because of the row reset
            // just before, the grid then shows only what this query returns.
            this.QueryOperation();
            // Both of these controls must exist on the form. If FindControl returns no control,
            // setting Text throws.
            CommonFunction.FindControl(this, this.QueryConditionCode).Text = this.QueryConditionCodeText;
            // These controls are filled after the query, so they show the caller's values even
            // when the query fails and the grid keeps only its fixed rows.
            CommonFunction.FindControl(this, this.QueryConditionName).Text = this.QueryConditionNameText;
            // Users without edit rights can still view, query, refresh and print. Only editing,
            // add, delete and select-all are turned off.
            if (!SecurityOperation()) //权限控制开始 
            {
                // The permission is checked only here, at load, and later saves and deletes in
                // this class do not check it again. A disabled ToolBarButton raises no
                // ButtonClick, so these users cannot reach the add, delete and select-all cases
                // from the toolbar.
                this.gridInputAddRow.AllowEditing = false;//不可编辑
                this.DelButton.Enabled = false;        //外观工具条删除
                this.AddButton.Enabled = false;       //外观工具条增加
                this.AllButton.Enabled = false;      //外观工具条全选
            }                                  //权限控制结束
            // This is set after CommonlyInputInitialize and QueryOperation, so the grid ends in
            // row-range mode whatever those calls did. DeleteOperation and AllButtonOperation
            // treat Row and RowSel as the ends of a range.
            this.gridInputAddRow.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;//允许选择多行

        }
        #region
        /// <summary>
        /// Loads all rows for the current account type. It also shows the grid columns for each
        /// item in use and records that item's flag before the grid is bound. The empty
        /// AddQueryCondition table is still added, so the server always receives both tables.
        /// </summary>
        public void QueryOperation()
        {
            // Each call builds a new request. CreatInDataSet starts the DataSet from the query
            // object code, and the condition tables are then added to it by name.
            AccessDataSet AccessSet = new AccessDataSet();
            DataSet QueryDataSet = AccessSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
            DataTable QueryCondition = new DataTable("QueryCondition");
            QueryCondition.Columns.Add("Name");
            QueryCondition.Columns.Add("Value");
            DataRow QueryConditionRow = QueryCondition.NewRow();
            // The single Name/Value row: the name is the account-type field, and the value is the
            // account type this form shows.
            QueryConditionRow["Name"] = this.QueryConditionCode;
            QueryConditionRow["Value"] = this.QueryConditionCodeText;
            QueryCondition.Rows.Add(QueryConditionRow);
            QueryDataSet.Tables.Add(QueryCondition);
            // The extra-conditions table has no columns and no rows here. QueryButtonOperation
            // sends a table of the same name filled from the dialog.
            DataTable AddQueryCondition = new DataTable("AddQueryCondition");
            QueryDataSet.Tables.Add(AddQueryCondition);
            DataSet ReturnDataSet = new DataSet();
            // ReturnDataSet is filled through the ref parameter, and the code reads it in both
            // branches. The result tables are looked up by name, and a name that is missing from
            // the result comes back as null.
            if (StaticVariable.sZENLEREXWebService.Execute(QueryDataSet, ref ReturnDataSet))
            {
                // Column visibility and the item flags are set from GridColHidden before the data
                // is bound. The add and query dialogs read those flags later.
                GridColHidden(ReturnDataSet.Tables["GridColHiddenDataTable"]);
                // Binding replaces all rows the grid currently shows with the returned table.
                this.gridInputAddRow.GridDataSource = ReturnDataSet.Tables["BaseSetDataTable"];
            }
            else
            {
                // On failure, the server is expected to return an Exception table with at least
                // one row. Without it, this line throws.
                MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region 工具条单击事件
        /// <summary>
        /// Wired to toolBarBase.ButtonClick in InitializeComponent. Every toolbar action of the
        /// form starts here.
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons are routed by Tag, not by Text, so the labels can change freely. Buttons
            // with a null Tag, such as the separators, are ignored.
            if (e.Button.Tag == null) return;
            // The Tag must match a case label exactly, including letter case. An unknown Tag falls
            // through the switch and does nothing.
            string theButtonText = e.Button.Tag.ToString();
            switch (theButtonText)
            {
                // The three print cases pass InputControlsStylesCode to the inherited print
                // operations. Preview and print also pass the grid control.
                case "PrintSetButton": //选择打印机
                    PrintSetButtonOperation();
                    break;
                case "PrintViewButton": //打印预览
                    PrintViewButtonOperation();
                    break;
                case "PrintButton": //打印
                    PrintButtonOperation();
                    break;

                // Add and query both open the criteria dialog and then replace the grid's data
                // with the server's result.
                case "AddButton": //增加新项
                    AddButtonOperation();
                    break;
                case "QueryButton": //查询
                    QueryButtonOperation();
                    break;
                case "AllButton": //全选操作
                    AllButtonOperation();
                    break;
                case "DelButton": //删除操作
                    DeleteOperation();
                    break;
                // Refresh reruns the load query with only the account-type condition, so filters
                // chosen through the query button are not kept.
                case "RefreshButton": //刷新
                    QueryOperation();
                    break;
                case "SysHelpButton": //帮助文件
                    // SendKeys delivers an F1 keystroke to the active window. Help then opens
                    // through whatever handles F1 for the focused control, the same as pressing
                    // the key named in the tooltip.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton": //退出
                    // The grid cursor is moved to row 0 before closing.
                    this.gridInputAddRow.Row = 0;
                    // The form closes only if the grid actually moved to row 0. If the grid keeps
                    // the cursor on another row, the form stays open.
                    if (this.gridInputAddRow.Row == 0)
                        this.Close();
                    // The break is reached whether or not the form closed.
                    break;
            }
        }


        #endregion
        #region 网格数据编辑事件
        /// <summary>
        /// Wired to the grid's RowEditChange in InitializeComponent. Setting e.Cancel is the only
        /// way this handler refuses a change, and it always pairs that with moving Row back to
        /// e.Row. Convert.ToString turns a null ID cell into an empty string, so a row that has
        /// never been saved is treated the same as one with a blank ID.
        /// </summary>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // Rows with an empty ItemAccCodeID skip the duplicate check and go straight to
            // SaveRow. Rows that already have an ID are checked against the server before they are
            // updated. The check passes every item code on the row, the account type, the account
            // and the row's own ID. Any row the server returns counts as a duplicate, so a change
            // that keeps a row unique still saves.
            if (Convert.ToString(this.gridInputAddRow[e.Row, "ItemAccCodeID"]).Trim() != "")
            {
                #region 检查项目+科目是否重复,不可重复
                // The duplicate check uses its own object code, written here rather than held in a
                // property, and sends only a QueryCondition table.
                AccessDataSet AccessSet = new AccessDataSet();
                DataSet ReportDataSet = AccessSet.CreatInDataSet("Cwzz_AccTypeItemAccList_Accounts");

                DataTable QueryCondition = new DataTable("QueryCondition");
                QueryCondition.Columns.Add("Name");
                QueryCondition.Columns.Add("Value");
                DataRow QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "AccTypeCode";
                // The account type comes from QueryConditionCodeText, not from the grid, so the
                // check covers only the type this form shows.
                QueryConditionRow["Value"] = this.QueryConditionCodeText.Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "AccCode";
                // Convert.ToString gives an empty string for a null cell. A blank or hidden item
                // column therefore sends an empty value and does not throw.
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "AccCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "DeptCode";
                // Each following pair uses the grid column name as the condition name, so the
                // server receives the same names that the grid and GridColHidden use.
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "DeptCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "PersonCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "PersonCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "SupplierCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "SupplierCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "CusCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "CusCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "ProjectCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "ProjectCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "BankCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "BankCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "SSCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "SSCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "ForeignCurrCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "ForeignCurrCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "MaterialCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "MaterialCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "MaterialGroupItemCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "MaterialGroupItemCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "InOperationTypeCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "InOperationTypeCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "OutOperationTypeCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "OutOperationTypeCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "ObjectCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "ObjectCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "FeeItemCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "FeeItemCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "AssItemCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "AssItemCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "SortCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "SortCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "WareHouseCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "WareHouseCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                // Maker has no Code suffix, here or in the grid, which matches case "21" of
                // GridColHidden.
                QueryConditionRow["Name"] = "Maker";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "Maker"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "ArCloseBillTypeCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "ArCloseBillTypeCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "CloseBillTypeCode";
                QueryConditionRow["Value"] = Convert.ToString(this.gridInputAddRow[e.Row, "CloseBillTypeCode"]).Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "TaxRate";
                // TaxRate is the one column read with a null guard. An empty cell sends "0" so the
                // condition table always gets a value. The other columns are read with
                // Convert.ToString, so an empty cell sends an empty value.
                if (this.gridInputAddRow[e.Row, "TaxRate"] != null)
                {
                    // ToString is called directly because the else branch handles the null cell.
                    QueryConditionRow["Value"] = this.gridInputAddRow[e.Row, "TaxRate"].ToString().Trim();
                }
                else
                {
                    QueryConditionRow["Value"] = "0";
                }
                QueryCondition.Rows.Add(QueryConditionRow);
                QueryConditionRow = QueryCondition.NewRow();
                QueryConditionRow["Name"] = "ItemAccCodeID";
                // ToString without a null guard is safe here. The enclosing if runs only when
                // Convert.ToString gave a non-empty string, and that means the cell is not null.
                QueryConditionRow["Value"] = this.gridInputAddRow[e.Row, "ItemAccCodeID"].ToString().Trim();
                QueryCondition.Rows.Add(QueryConditionRow);
                // Unlike QueryOperation, this request carries no AddQueryCondition table.
                ReportDataSet.Tables.Add(QueryCondition);
                DataSet ReturnReportDataSet = new DataSet();
                // Success here only means the check ran. The conflict decision comes from the row
                // count of the returned BaseSetDataTable, and an empty table lets the save go
                // ahead.
                if (StaticVariable.sZENLEREXWebService.Execute(ReportDataSet, ref ReturnReportDataSet))
                {
                    // A non-empty BaseSetDataTable means another row already has this item and
                    // account combination. Setting e.Cancel and moving the cursor back to e.Row
                    // keeps the user on that row, and nothing is saved.
                    if (ReturnReportDataSet.Tables["BaseSetDataTable"].Rows.Count != 0)
                    {
                        ZENLEREX.Win.Common.MessageWindow.Show("项目+科目设置重复！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        this.gridInputAddRow.Row = e.Row;
                        return;
                    }
                }
                else
                {
                    // If the duplicate query fails, the method returns without cancelling and
                    // without saving. The grid then leaves the row unsaved and shows no cancel.
                    MessageWindow.Show(ReturnReportDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                #endregion
            }

            // The grid keeps the edit only if the save succeeds. A failed save cancels the row
            // change and returns focus to the row so the user can correct it.
            if (!SaveRow(e.Row))
            {
                e.Cancel = true;
                this.gridInputAddRow.Row = e.Row;
            }
        }
        #endregion
        #region 网格操作相关函数
        /// <summary>
        /// Returns false after showing the server message when an insert or update fails. The
        /// caller then cancels the row edit.
        /// </summary>
        private bool SaveRow(int CurrentRow)
        {
            // A null OperationColumnID marks a row that has not yet been saved, so it is inserted
            // rather than updated. After a successful insert, the server's CurrentID value is
            // written back into the cell. Later edits to that row then take the update path, and a
            // delete can send its ID.
            if (this.gridInputAddRow[CurrentRow, this.OperationColumnID] == null)
            {
                // Insert path: a new request to ServerInsertOperationObjectCode, carrying the
                // row's data as returned by GetGridRowData.
                AccessDataSet AccessSet = new AccessDataSet();
                DataSet InsertDataSet = AccessSet.CreatInDataSet(this.ServerInsertOperationObjectCode);
                InsertDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
                DataSet ReturnDataSet = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(InsertDataSet, ref ReturnDataSet))
                {
                    // Writing the new ID into the cell is what turns the next save of this row
                    // into an update. If this write is dropped, every later edit inserts the row
                    // again.
                    this.gridInputAddRow[CurrentRow, this.OperationColumnID] = ReturnDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
                    return true;
                }
                else
                {
                    // As in every failure branch here, the Exception table's first row is read
                    // with no checks.
                    MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // Update path: the same row table goes to ServerUpdateOperationObjectCode, and
                // nothing is written back to the grid on success.
                AccessDataSet AccessSet = new AccessDataSet();
                DataSet UpdateDataSet = AccessSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);
                UpdateDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
                DataSet ReturnDataSet = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(UpdateDataSet, ref ReturnDataSet))
                {
                    return true;
                }
                else
                {
                    MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }
        /// <summary>
        /// Called only from the delete button. It turns the cursor and the selection into an
        /// ordered range for DeleteRowOperation.
        /// </summary>
        private void DeleteOperation()
        {
            // Nothing happens when the grid holds only fixed rows or when the cursor is on the
            // last fixed (header) row. Row and RowSel can be in either order depending on how the
            // user dragged, so the lower index is passed first.
            if (this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed || this.gridInputAddRow.Row == this.gridInputAddRow.Rows.Fixed - 1) return;
            // Example: the user drags from row 5 up to row 2, so Row is 5 and RowSel is 2, and the
            // else branch calls DeleteRowOperation(2, 5). A single selected row gives equal values
            // and takes this branch.
            if (this.gridInputAddRow.Row <= this.gridInputAddRow.RowSel)
            {
                DeleteRowOperation(this.gridInputAddRow.Row, this.gridInputAddRow.RowSel);
            }
            else
            {
                DeleteRowOperation(this.gridInputAddRow.RowSel, this.gridInputAddRow.Row);
            }
        }
        /// <summary>
        /// Deletes rows CurrentRow..EndRow, inclusive. Rows are removed from the grid only after
        /// the server confirms the delete. On failure the grid keeps every row.
        /// </summary>
        private void DeleteRowOperation(int CurrentRow, int EndRow)
        {
            // Only the first row of the range is tested for a null ID. If it has no ID, only that
            // one row is removed locally and the rest of the range is left alone. Otherwise every
            // row in the range is sent to the server by its ID.
            if (this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed || CurrentRow == this.gridInputAddRow.Rows.Fixed - 1) return;
            if (this.gridInputAddRow[CurrentRow, this.OperationColumnID] == null)
            {
                // DelRow removes only the grid row, and no request goes to the server.
                this.gridInputAddRow.DelRow(CurrentRow);
            }
            else
            {
                // The delete request is built from ServerDelOperationObjectCode and carries one
                // QueryCondition table.
                AccessDataSet AccessSet = new AccessDataSet();
                DataSet DeleteDataSet = AccessSet.CreatInDataSet(this.ServerDelOperationObjectCode);
                DataTable QueryCondition = new DataTable("QueryCondition");
                QueryCondition.Columns.Add("Name");
                // The ID column is named after the ID field, not "Value" like the other condition
                // tables in this form. The server's delete object reads that column name.
                QueryCondition.Columns.Add("ItemAccCodeID");
                // One condition row for each grid row. Deleting rows 2 to 4 sends three rows, each
                // named after OperationColumnID and carrying that row's ID.
                for (int i = CurrentRow; i <= EndRow; i++)
                {
                    DataRow QueryConditionRow = QueryCondition.NewRow();
                    QueryConditionRow["Name"] = this.OperationColumnID;
                    // The cell value is sent as it is, with no Trim or ToString, unlike the values
                    // in the duplicate check.
                    QueryConditionRow["ItemAccCodeID"] = this.gridInputAddRow[i, this.OperationColumnID];
                    QueryCondition.Rows.Add(QueryConditionRow);
                }
                DeleteDataSet.Tables.Add(QueryCondition);
                DataSet ReturnDataSet = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(DeleteDataSet, ref ReturnDataSet))
                {
                    // Setting Col to -1 and then back ends any cell editing before rows are
                    // removed, while keeping the user's column.
                    int ColumnNum = this.gridInputAddRow.Col;
                    this.gridInputAddRow.Col = -1;
                    this.gridInputAddRow.Col = ColumnNum;
                    // Rows are removed from the bottom up so that indexes still to be deleted do
                    // not shift. For example, deleting 3..5 removes 5, 4, then 3.
                    for (int i = EndRow; i >= CurrentRow; i--)
                    {
                        this.gridInputAddRow.DelRow(i);
                    }
                }
                else
                {
                    // On failure the message is shown and no row is removed, so the grid still
                    // matches what the server holds.
                    MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #region 工具条选项函数
        private void PrintSetButtonOperation()
        {
            // Printer setup needs only the style code, not the grid.
            this.PrintSetupOperation(this.InputControlsStylesCode);
        }
        private void PrintViewButtonOperation()
        {
            // FindControl finds the grid by the Name given in InitializeComponent, so renaming the
            // grid control means changing this string too.
            System.Windows.Forms.Control reportPrint = CommonFunction.FindControl(this, "gridInputAddRow");
            this.PrintViewOperation(this.InputControlsStylesCode, reportPrint);
        }
        private void PrintButtonOperation()
        {
            System.Windows.Forms.Control reportPrint = CommonFunction.FindControl(this, "gridInputAddRow");
            // Print takes the same grid and style code as preview and calls a different inherited
            // operation.
            this.PrintOperation(this.InputControlsStylesCode, reportPrint);
        }
        //安全权限设置
        private bool SecurityOperation()
        {
            // The permission is looked up under this module name through CommonFunction.Security.
            // Only Load uses the true/false result.
            string moduleName = "Cwzz_AccType_Edit";
            return CommonFunction.Security(moduleName);
        }
        
        /// <summary>
        /// state "1" opens the criteria dialog in add mode, and each s… flag tells it which items
        /// are in use. Closing the dialog with a null QueryCondition stops the add with no server
        /// call. On success the server returns the full list, which replaces the grid data.
        /// </summary>
        private void AddButtonOperation()
        {
            // A new dialog is created on every click, so its only starting state is the mode and
            // the item flags copied below.
            Cwzz_AccTypeItemAccQc collectionReportQc = new Cwzz_AccTypeItemAccQc();
            collectionReportQc.state = "1";
            // Each flag is "1" for an item GridColHidden has seen in use and "0" otherwise.
            // Strings are immutable, so nothing the dialog does to its own fields changes these.
            collectionReportQc.sDeptCode = this.sDeptCode;
            collectionReportQc.sPersonCode = this.sPersonCode;
            collectionReportQc.sSupplierCode = this.sSupplierCode;
            collectionReportQc.sCusCode = this.sCusCode;
            collectionReportQc.sProjectCode = this.sProjectCode;
            collectionReportQc.sBankCode = this.sBankCode;
            collectionReportQc.sSSCode = this.sSSCode;
            collectionReportQc.sForeignCurrCode = this.sForeignCurrCode;
            collectionReportQc.sMaterialCode = this.sMaterialCode; 
            collectionReportQc.sMaterialGroupItemCode = this.sMaterialGroupItemCode; 
            collectionReportQc.sInOperationTypeCode = this.sInOperationTypeCode; 
            collectionReportQc.sOutOperationTypeCode = this.sOutOperationTypeCode; 
            collectionReportQc.sObjectCode = this.sObjectCode; 
            collectionReportQc.sFeeItemCode = this.sFeeItemCode;
            collectionReportQc.sAssItemCode = this.sAssItemCode; 
            collectionReportQc.sSortCode = this.sSortCode; 
            collectionReportQc.sWareHouseCode = this.sWareHouseCode; 
            collectionReportQc.sTaxRateCode = this.sTaxRateCode; 
            collectionReportQc.sMaker = this.sMaker; 
            collectionReportQc.sArCloseBillTypeCode = this.sArCloseBillTypeCode; 
            collectionReportQc.sCloseBillTypeCode = this.sCloseBillTypeCode;
            // The dialog's return value is not checked. Whether anything is sent depends only on
            // its QueryCondition property after the dialog closes.
            collectionReportQc.ShowDialog();
            AccessDataSet AccessSet = new AccessDataSet();
            // The add request uses this fixed object code, not ServerInsertOperationObjectCode.
            DataSet AddDataSet = AccessSet.CreatInDataSet("Cwzz_AccTypeItemAccList_Add");
            if (collectionReportQc.QueryCondition != null)
            {
                // The dialog's table is copied and renamed so it travels as AddQueryCondition. The
                // fixed account-type condition then takes the name QueryCondition in the same
                // DataSet.
                DataTable AddQueryCondition = collectionReportQc.QueryCondition.Tables["QueryCondition"].Copy();
                AddQueryCondition.TableName = "AddQueryCondition";
                AddDataSet.Tables.Add(AddQueryCondition);
            }
            else
                return;
            DataTable QueryCondition = new DataTable("QueryCondition");
            QueryCondition.Columns.Add("Name");
            QueryCondition.Columns.Add("Value");
            DataRow QueryConditionRow = QueryCondition.NewRow();
            // Trim removes surrounding spaces from the account type before it is sent. ToString on
            // a string returns that same string.
            QueryConditionRow["Name"] = this.QueryConditionCode.ToString().Trim();
            QueryConditionRow["Value"] = this.QueryConditionCodeText.ToString().Trim();
            QueryCondition.Rows.Add(QueryConditionRow);
            AddDataSet.Tables.Add(QueryCondition);

            DataSet ReturnDataSet = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(AddDataSet, ref ReturnDataSet))
            {
                // GridColHidden is not called here, so column visibility and the flags stay as the
                // last QueryOperation left them.
                this.gridInputAddRow.GridDataSource = ReturnDataSet.Tables["BaseSetDataTable"];
            }
            else
            {
                MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The same flow as add, but with state "2" and the normal query object. The dialog
        /// conditions act as extra filters on top of the account type.
        /// </summary>
        private void QueryButtonOperation()
        {
            Cwzz_AccTypeItemAccQc collectionReportQc = new Cwzz_AccTypeItemAccQc();
            // State "2" opens the same dialog in query mode.
            collectionReportQc.state = "2";
            collectionReportQc.sDeptCode = this.sDeptCode;
            collectionReportQc.sPersonCode = this.sPersonCode;
            collectionReportQc.sSupplierCode = this.sSupplierCode;
            collectionReportQc.sCusCode = this.sCusCode;
            collectionReportQc.sProjectCode = this.sProjectCode;
            collectionReportQc.sBankCode = this.sBankCode;
            collectionReportQc.sSSCode = this.sSSCode;
            collectionReportQc.sForeignCurrCode = this.sForeignCurrCode;
            collectionReportQc.sMaterialCode = this.sMaterialCode;
            collectionReportQc.sMaterialGroupItemCode = this.sMaterialGroupItemCode;
            collectionReportQc.sInOperationTypeCode = this.sInOperationTypeCode;
            collectionReportQc.sOutOperationTypeCode = this.sOutOperationTypeCode;
            collectionReportQc.sObjectCode = this.sObjectCode;
            collectionReportQc.sFeeItemCode = this.sFeeItemCode;
            collectionReportQc.sAssItemCode = this.sAssItemCode;
            collectionReportQc.sSortCode = this.sSortCode;
            collectionReportQc.sWareHouseCode = this.sWareHouseCode;
            collectionReportQc.sTaxRateCode = this.sTaxRateCode;
            collectionReportQc.sMaker = this.sMaker;
            collectionReportQc.sArCloseBillTypeCode = this.sArCloseBillTypeCode;
            collectionReportQc.sCloseBillTypeCode = this.sCloseBillTypeCode;
            collectionReportQc.ShowDialog();
            AccessDataSet AccessSet = new AccessDataSet();
            // Same query object as QueryOperation. The only difference in the request is that
            // AddQueryCondition now carries the dialog's rows.
            DataSet QueryDataSet = AccessSet.CreatInDataSet(this.ServerQueryOperationObjectCode);
            if (collectionReportQc.QueryCondition != null)
            {
                DataTable AddQueryCondition = collectionReportQc.QueryCondition.Tables["QueryCondition"].Copy();
                AddQueryCondition.TableName = "AddQueryCondition";
                QueryDataSet.Tables.Add(AddQueryCondition);
            }
            else
                return;
            DataTable QueryCondition = new DataTable("QueryCondition");
            QueryCondition.Columns.Add("Name");
            QueryCondition.Columns.Add("Value");
            DataRow QueryConditionRow = QueryCondition.NewRow();
            QueryConditionRow["Name"] = this.QueryConditionCode.ToString().Trim();
            QueryConditionRow["Value"] = this.QueryConditionCodeText.ToString().Trim();
            QueryCondition.Rows.Add(QueryConditionRow);
            QueryDataSet.Tables.Add(QueryCondition);

            DataSet ReturnDataSet = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(QueryDataSet, ref ReturnDataSet))
            {
                // The filtered result replaces the grid's rows. A later Refresh reloads with the
                // account-type condition only.
                this.gridInputAddRow.GridDataSource = ReturnDataSet.Tables["BaseSetDataTable"];
            }
            else
            {
                MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Selects from the first data row to the last. An empty grid is skipped so that Row is
        /// never set past the rows.
        /// </summary>
        private void AllButtonOperation()
        {
            // Example: with Fixed 1 and Count 6, Row becomes 1 and RowSel becomes 5, which selects
            // rows 1 to 5.
            if (this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed) return;
            this.gridInputAddRow.Row = this.gridInputAddRow.Rows.Fixed;
            this.gridInputAddRow.RowSel = this.gridInputAddRow.Rows.Count - 1;
        }
        /// <summary>
        /// Each CombinItemCode shows its grid columns and sets that item's flag to "1". Flags start
        /// at "0" and are never reset here. After a refresh, items that are no longer in use keep
        /// their flag and their visible columns. Unknown codes are ignored.
        /// </summary>
        private void GridColHidden(DataTable GridColHidden)
        {
            // Each row of the table is one item code in use for the account type.
            string strCombinItemCode = String.Empty;
            for (int i = 0; i < GridColHidden.Rows.Count; i++)
            {
                // A DBNull cell gives an empty string, which falls to the default case.
                strCombinItemCode = GridColHidden.Rows[i]["CombinItemCode"].ToString().Trim();
                // Codes are compared as exact trimmed strings, so "01" matches and "1" does not.
                switch (strCombinItemCode)
                {
                    case "01":
                        // Each item shows its code column and its name column together.
                        this.gridInputAddRow.Cols["DeptCode"].Visible = true;
                        this.gridInputAddRow.Cols["DeptName"].Visible = true;
                        // The flag is the string "1", the same type as the dialog field it is
                        // later copied to.
                        this.sDeptCode = "1";
                        break;
                    case "02":
                        this.gridInputAddRow.Cols["PersonCode"].Visible = true;
                        this.gridInputAddRow.Cols["PersonName"].Visible = true;
                        this.sPersonCode = "1";
                        break;
                    case "03":
                        this.gridInputAddRow.Cols["SupplierCode"].Visible = true;
                        this.gridInputAddRow.Cols["SupplierName"].Visible = true;
                        this.sSupplierCode = "1";
                        break;
                    case "04":
                        this.gridInputAddRow.Cols["CusCode"].Visible = true;
                        this.gridInputAddRow.Cols["CusName"].Visible = true;
                        this.sCusCode = "1";
                        break;
                    case "05":
                        this.gridInputAddRow.Cols["ProjectCode"].Visible = true;
                        this.gridInputAddRow.Cols["ProjectName"].Visible = true;
                        this.sProjectCode = "1";
                        break;
                    case "06":
                        this.gridInputAddRow.Cols["BankCode"].Visible = true;
                        this.gridInputAddRow.Cols["BankName"].Visible = true;
                        this.sBankCode = "1";
                        break;
                    case "07":
                        this.gridInputAddRow.Cols["SSCode"].Visible = true;
                        this.gridInputAddRow.Cols["SSName"].Visible = true;
                        this.sSSCode = "1";
                        break;
                    case "08":
                        this.gridInputAddRow.Cols["ForeignCurrCode"].Visible = true;
                        this.gridInputAddRow.Cols["ForeignCurrName"].Visible = true;
                        this.sForeignCurrCode = "1";
                        break;
                    case "09":
                        this.gridInputAddRow.Cols["MaterialCode"].Visible = true;
                        this.gridInputAddRow.Cols["MaterialName"].Visible = true;
                        this.sMaterialCode = "1";
                        break;
                    case "10":
                        this.gridInputAddRow.Cols["MaterialGroupItemCode"].Visible = true;
                        this.gridInputAddRow.Cols["MaterialGroupItemName"].Visible = true;
                        this.sMaterialGroupItemCode = "1";
                        break;
                    case "11":
                        this.gridInputAddRow.Cols["InOperationTypeCode"].Visible = true;
                        this.gridInputAddRow.Cols["InOperationTypeName"].Visible = true;
                        this.sInOperationTypeCode = "1";
                        break;
                    case "12":
                        this.gridInputAddRow.Cols["OutOperationTypeCode"].Visible = true;
                        this.gridInputAddRow.Cols["OutOperationTypeName"].Visible = true;
                        this.sOutOperationTypeCode = "1";
                        break;
                    case "13":
                        this.gridInputAddRow.Cols["ObjectCode"].Visible = true;
                        this.gridInputAddRow.Cols["ObjectName"].Visible = true;
                        this.sObjectCode = "1";
                        break;
                    case "14":
                        this.gridInputAddRow.Cols["FeeItemCode"].Visible = true;
                        this.gridInputAddRow.Cols["FeeItemName"].Visible = true;
                        this.sFeeItemCode = "1";
                        break;
                    case "15":
                        this.gridInputAddRow.Cols["AssItemCode"].Visible = true;
                        this.gridInputAddRow.Cols["AssItemName"].Visible = true;
                        this.sAssItemCode = "1";
                        break;
                    case "16":
                        this.gridInputAddRow.Cols["SortCode"].Visible = true;
                        this.gridInputAddRow.Cols["SortName"].Visible = true;
                        this.sSortCode = "1";
                        break;
                    case "17":
                        this.gridInputAddRow.Cols["WareHouseCode"].Visible = true;
                        this.gridInputAddRow.Cols["WareHouseName"].Visible = true;
                        this.sWareHouseCode = "1";
                        break;
                    // Tax rate has a single visible column and no name column.
                    case "18":
                        // The flag for this item is sTaxRateCode, while the grid column and the
                        // duplicate-check condition are both named TaxRate.
                        this.gridInputAddRow.Cols["TaxRate"].Visible = true;
                        this.sTaxRateCode = "1";
                        break;
                    // There are no cases for "19" or "20". Those codes fall to default and change
                    // nothing.
                    case "21":
                        this.gridInputAddRow.Cols["Maker"].Visible = true;
                        this.gridInputAddRow.Cols["MakerName"].Visible = true;
                        this.sMaker = "1";
                        break;
                    case "22":
                        this.gridInputAddRow.Cols["ArCloseBillTypeCode"].Visible = true;
                        this.gridInputAddRow.Cols["ArCloseBillTypeName"].Visible = true;
                        this.sArCloseBillTypeCode = "1";
                        break;
                    case "23":
                        this.gridInputAddRow.Cols["CloseBillTypeCode"].Visible = true;
                        this.gridInputAddRow.Cols["CloseBillTypeName"].Visible = true;
                        this.sCloseBillTypeCode = "1";
                        break;
                    default:
                        break;
                }


            }
        }
        #endregion

        #endregion
    }
}
