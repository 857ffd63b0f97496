/*
 * Shows and edits the payment rows of one contract in a grid on a WinForms input form. On Load the
 * form names the server objects it calls and sets up its input controls. It then copies the
 * contract values the caller supplied into named text controls, fills the grid by CompactMainID
 * and runs three server checks, each of which can disable the grid. When a row edit is committed,
 * the handler writes the contract fields into that row and recomputes running paid and unpaid
 * totals down the grid. It deletes the edited row if the contract amount is exceeded or a pay date
 * repeats; otherwise it inserts or updates the row on the server. Toolbar buttons are dispatched
 * by their Tag strings, and the sErrorCode field passes an update error code from SaveRow back to
 * the edit handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Prj
{
    /// <summary>
    /// Members used here but not declared here, such as CommonlyInputInitialize,
    /// PrintSetupOperation, PrintOperation, PrintViewOperation and StateExplain, come from
    /// FrmBaseInput or its bases.
    /// </summary>
    public class Prj_ContractPayment : ZENLEREX.Win.Frm.FrmBaseInput
    {
        #region Designer fields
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
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// This is the only data grid on the form. Every save, delete, total and duplicate-date
        /// check works on it, and any of the three Judge checks can set its Enabled to false.
        /// </summary>
        private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Holds the code of the last failed update until RowEditChange uses it and clears it.
        /// </summary>
        private string sErrorCode = "";

        public Prj_ContractPayment()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Designer generated methods


        /// <summary>
        /// The Tag string on each toolbar button is the key that toolBarBase_ButtonClick switches
        /// on, so a renamed Tag silently loses its action. The two separator buttons get no Tag.
        /// The grid's RowEditChange event is wired here to the handler that validates and saves
        /// rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Prj_ContractPayment));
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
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
            this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(221)))), ((int)(((byte)(231)))));
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.gridInputAddRow);
            this.panel2.Location = new System.Drawing.Point(0, 80);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(656, 344);
            this.panel2.TabIndex = 17;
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
            this.gridInputAddRow.FixedRowHeigth = ((System.Int16)(21));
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
            this.gridInputAddRow.RowHeigth = ((System.Int16)(21));
            this.gridInputAddRow.Rows.Count = 9;
            this.gridInputAddRow.SelectColumnName = "";
            this.gridInputAddRow.ShowDelete = false;
            this.gridInputAddRow.ShowErrMessage = false;
            this.gridInputAddRow.ShowFixedRowInput = false;
            this.gridInputAddRow.ShowInsert = false;
            this.gridInputAddRow.ShowSelectColumn = false;
            this.gridInputAddRow.ShowSumGrid = false;
            this.gridInputAddRow.Size = new System.Drawing.Size(656, 344);
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\t" +
                "Highlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highl" +
                "ight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:A" +
                "ppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;For" +
                "eColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtota" +
                "l1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDark" +
                "Dark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\t" +
                "Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:Contr" +
                "olDarkDark;ForeColor:White;}\t");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);

            // 
            // Prj_ContractPayment
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(234, 236, 243);
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "Prj_ContractPayment";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Prj_ContractPayment_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Callers set these before the form loads; Load copies them into the input controls.
        /// </summary>
        public string sContractCompactMainID = "";
        public string sContractCompactCode = "";
        /// <summary>
        /// RowEditChange parses the Money and PreMoney text as decimals, so these should hold
        /// numeric text. An empty sPreMoney counts as 0 there, but an empty sMoney does not.
        /// </summary>
        public string sMoney = "";
        public string sSupplierName = "";
        public string sCompactNum = "";
        public string sPreMoney = "";
        public string sChangeCumulateMoney = "";// 变更管理变更金额
       
        #region Properties

        /// <summary>
        /// Load sets this to the form's own name. It is passed to CommonlyInputInitialize and to
        /// all three print helpers.
        /// </summary>
        private string _InputControlsStylesCode = string.Empty;
        /// <summary>
        /// 控件组外观代码
        /// </summary>
        [Description("控件组外观编码"), Category("新增")]
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
        }

        /// <summary>
        /// Names the grid column that holds each row's server key. A null cell in this column marks
        /// a row that has never been saved. SaveRow uses it to choose between insert and update,
        /// and DeleteRowOperation uses it to decide whether the server is called at all.
        /// </summary>
        private string _OperationColumnID = string.Empty;
        /// <summary>
        /// 表ID
        /// </summary>
        [Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同"), Category("新增")]
        public string OperationColumnID
        {
            get { return _OperationColumnID; }
            set { _OperationColumnID = value; }
        }


        private string _QueryConditionCode = string.Empty;
        /// <summary>
        /// 查询条件代码
        /// </summary>
        [Description("查询条件代码"), Category("新增")]
        public string QueryConditionCode
        {
            get { return _QueryConditionCode; }
            set { _QueryConditionCode = value; }
        }
        private string _QueryConditionName = string.Empty;
        /// <summary>
        /// 查询条件名称
        /// </summary>
        [Description("查询条件名称"), Category("新增")]
        public string QueryConditionName
        {
            get { return _QueryConditionName; }
            set { _QueryConditionName = value; }
        }
        private string _QueryConditionCodeText = string.Empty;
        /// <summary>
        /// 查询条件代码内容
        /// </summary>
        [Description("查询条件代码内容"), Category("新增")]
        public string QueryConditionCodeText
        {
            get { return _QueryConditionCodeText; }
            set { _QueryConditionCodeText = value; }
        }
        private string _QueryConditionNameText = string.Empty;
        /// <summary>
        /// 查询条件名称内容
        /// </summary>
        [Description("查询条件名称内容"), Category("新增")]
        public string QueryConditionNameText
        {
            get { return _QueryConditionNameText; }
            set { _QueryConditionNameText = value; }
        }

        /// <summary>
        /// This and the next three properties hold the names of server objects passed to
        /// AccessDataSet.CreatInDataSet. Load assigns all four, so values set before Load are
        /// overwritten.
        /// </summary>
        private string _ServerQueryOperationObjectCode = string.Empty;
        /// <summary>
        /// Server端进行查询操作的对象代码
        /// </summary>
        [Description("Server端进行查询操作的对象代码"), Category("新增")]
        public string ServerQueryOperationObjectCode
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }

        private string _ServerInsertOperationObjectCode = string.Empty;
        /// <summary>
        /// Server端插入操作的对象代码
        /// </summary>
        [Description("Server端进行插入操作的对象代码"), Category("新增")]
        public string ServerInsertOperationObjectCode
        {
            get { return _ServerInsertOperationObjectCode; }
            set { _ServerInsertOperationObjectCode = value; }
        }

        private string _ServerUpdateOperationObjectCode = string.Empty;
        /// <summary>
        /// Server端更新操作的对象代码
        /// </summary>
        [Description("Server端进行修改操作的对象代码"), Category("新增")]
        public string ServerUpdateOperationObjectCode
        {
            get { return _ServerUpdateOperationObjectCode; }
            set { _ServerUpdateOperationObjectCode = value; }
        }

        private string _ServerDelOperationObjectCode = string.Empty;
        /// <summary>
        /// Server端删除操作的对象代码
        /// </summary>
        [Description("Server端进行删除操作的对象代码"), Category("新增")]
        public string ServerDelOperationObjectCode
        {
            get { return _ServerDelOperationObjectCode; }
            set { _ServerDelOperationObjectCode = value; }
        }
        #endregion


        #region 事件
        /// <summary>
        /// The server object codes must be set before CommonlyInputInitialize and before any query,
        /// because every server call reads them.
        /// </summary>
        private void Prj_ContractPayment_Load(object sender, System.EventArgs e)
        {
            //初始化属性， 根据需要开放出来
            OperationColumnID = "ContractPaymentID";        // 修改中用到的主键名

            // Query, insert, update and delete each go to their own server object. The three Judge
            // checks name their objects directly and do not use these properties.
            ServerQueryOperationObjectCode = "Prj_ContractPayment_QueryAll";
            ServerInsertOperationObjectCode = "Prj_ContractPayment_Insert";
            ServerUpdateOperationObjectCode = "Prj_ContractPayment_Update";
            ServerDelOperationObjectCode = "Prj_ContractPayment_Delete";

            //常规输入窗体初始化（一定要有，并且放在访问服务器端数据的方法之前，数据外观和访问服务器端对象不能删除）
            //InputControlsStylesCode 控件组外观编码
            InputControlsStylesCode = "Prj_ContractPayment";

            //常规输入窗体初始化（一定要有，并且放在访问服务器端数据的方法之前，数据外观和访问服务器端对象不能删除）
            //第二个参数请参考HXXD.Win.Common.StaticVariable.CheckFunction检查使用说明、  0:不验证;1:提交时验证;2:失去焦点时验证
            CommonlyInputInitialize(InputControlsStylesCode, 0);

            ((MyInputText)CommonFunction.FindControl(this, "CompactMainID")).Text = sContractCompactMainID;
            ((MyInputText)CommonFunction.FindControl(this, "CompactCode")).Text = sContractCompactCode;
            ((MyInputText)CommonFunction.FindControl(this, "Money")).Text = sMoney;
            ((MyInputText)CommonFunction.FindControl(this, "SupplierName")).Text = sSupplierName;
            ((MyInputText)CommonFunction.FindControl(this, "CompactNum")).Text = sCompactNum;
            ((MyInputText)CommonFunction.FindControl(this, "PreMoney")).Text = sPreMoney;
            ((MyInputText)CommonFunction.FindControl(this, "ChangeCumulateMoney")).Text = string.IsNullOrEmpty(sChangeCumulateMoney) ? "0" : sChangeCumulateMoney;

            // The checks and the query read TextBoxText, trimmed, from this control, not the Text
            // property just assigned.
            MyInputText InputText = (MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "CompactMainID");

            // With no contract ID, nothing is queried and the grid keeps its design-time state.
            if (InputText.TextBoxText.ToString() != "")
            {
                // This request table is named "DeptCode" and has a single CompactMainID column,
                // unlike the Name/Value "QueryCondition" tables the Judge methods send. The query
                // object receives one row holding the trimmed ID.
                DataTable dtCompactMainID = new DataTable("DeptCode");
                dtCompactMainID.Columns.Add("CompactMainID");
                DataRow rowCompactMainID = dtCompactMainID.NewRow();
                rowCompactMainID["CompactMainID"] = InputText.TextBoxText.ToString().Trim();
                dtCompactMainID.Rows.Add(rowCompactMainID);

                // The grid is filled first, then the three checks run. Each check can only disable
                // the grid, never enable it, so any one of them can lock input.
                QueryOperation(dtCompactMainID);

                Judge();
                Judge1();
                Judge2();
            }
        }
        /// <summary>
        /// Disables the grid when the server returns no rows for this contract.
        /// </summary>
        private void Judge()
        {
            MyInputText InputText = new MyInputText();
            InputText = (MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "CompactMainID");

            DataTable dtQueryCondition = new DataTable("QueryCondition");
            dtQueryCondition.Columns.Add("Name");
            dtQueryCondition.Columns.Add("Value");
            DataRow rowQueryCondition = dtQueryCondition.NewRow();
            rowQueryCondition["Name"] = "CompactMainID";
            rowQueryCondition["Value"] = InputText.TextBoxText.ToString().Trim();
            dtQueryCondition.Rows.Add(rowQueryCondition);

            // Each check sends a one-row Name/Value table keyed on CompactMainID to its own server
            // object.
            DataSet dsInfor = new AccessDataSet().CreatInDataSet("Prj_ContractPayment_Judge");
            dsInfor.Tables.Add(dtQueryCondition);
            DataSet dsResult = new DataSet();

            // On failure the server result is expected to carry an "Exception" table with a
            // Message column.
            if (StaticVariable.sZENLEREXWebService.Execute(dsInfor, ref dsResult))
            {
                // Any row in the first result table leaves the grid as it is. Only an empty first
                // table disables it, and nothing here enables it again.
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                }
                else
                    this.gridInputAddRow.Enabled = false;
            }
            else
                MessageWindow.Show(dsResult.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Disables the grid when the first value returned is not empty.
        /// </summary>
        private void Judge1()
        {
            MyInputText InputText = new MyInputText();
            InputText = (MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "CompactMainID");

            DataTable dtQueryCondition = new DataTable("QueryCondition");
            dtQueryCondition.Columns.Add("Name");
            dtQueryCondition.Columns.Add("Value");
            DataRow rowQueryCondition = dtQueryCondition.NewRow();
            rowQueryCondition["Name"] = "CompactMainID";
            rowQueryCondition["Value"] = InputText.TextBoxText.ToString().Trim();
            dtQueryCondition.Rows.Add(rowQueryCondition);

            DataSet dsInfor = new AccessDataSet().CreatInDataSet("Prj_ContractPayment_Judge1");
            dsInfor.Tables.Add(dtQueryCondition);
            DataSet dsResult = new DataSet();

            if (StaticVariable.sZENLEREXWebService.Execute(dsInfor, ref dsResult))
            {
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    // Only the first column of the first row is tested. A DBNull there gives ""
                    // from ToString, so it does not disable the grid here. When no rows come back,
                    // the grid is left unchanged.
                    if (dsResult.Tables[0].Rows[0][0].ToString().Trim() != "")
                        this.gridInputAddRow.Enabled = false; ;
                }
            }
            else
                MessageWindow.Show(dsResult.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Disables the grid when the first value returned is empty. This is the opposite test from
        /// Judge1.
        /// </summary>
        private void Judge2()
        {
            MyInputText InputText = new MyInputText();
            InputText = (MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "CompactMainID");

            DataTable dtQueryCondition = new DataTable("QueryCondition");
            dtQueryCondition.Columns.Add("Name");
            dtQueryCondition.Columns.Add("Value");
            DataRow rowQueryCondition = dtQueryCondition.NewRow();
            rowQueryCondition["Name"] = "CompactMainID";
            rowQueryCondition["Value"] = InputText.TextBoxText.ToString().Trim();
            dtQueryCondition.Rows.Add(rowQueryCondition);

            DataSet dsInfor = new AccessDataSet().CreatInDataSet("Prj_ContractPayment_Judge2");
            dsInfor.Tables.Add(dtQueryCondition);
            DataSet dsResult = new DataSet();

            if (StaticVariable.sZENLEREXWebService.Execute(dsInfor, ref dsResult))
            {
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    // Because DBNull.ToString returns "", a null first value counts as empty and
                    // disables the grid. As in Judge1, no rows at all leaves the grid unchanged.
                    if (dsResult.Tables[0].Rows[0][0].ToString().Trim() == "")
                        this.gridInputAddRow.Enabled = false; ;
                }
            }
            else
                MessageWindow.Show(dsResult.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region 网格数据查询操作方法
        /// <summary>
        /// The caller's table is added to the request as it is. The grid shows the result's
        /// "BaseSetDataTable".
        /// </summary>
        public void QueryOperation(DataTable dtCompactMainID)
        {
            // The caller's table becomes part of dsInfor. An ADO.NET DataTable can belong to only
            // one DataSet at a time, so the same table cannot be added to a second request
            // afterwards.
            DataSet dsInfor = new AccessDataSet().CreatInDataSet(this.ServerQueryOperationObjectCode);
            dsInfor.Tables.Add(dtCompactMainID);

            DataSet dsResult = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(dsInfor, ref dsResult))
            {
                // The grid is rebound to the returned table, and this replaces whatever rows it
                // showed before.
                this.gridInputAddRow.GridDataSource = dsResult.Tables["BaseSetDataTable"];
            }
            else
                MessageWindow.Show(dsResult.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region 工具栏
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separator buttons have no Tag and are ignored.
            if (e.Button.Tag == null)
                return;

            // The Tag strings matched here are the ones InitializeComponent assigns. A button
            // whose Tag matches no case does nothing.
            switch (e.Button.Tag.ToString())
            {
                #region 系统工具栏

                // DeleteRowOperation works on the grid's current row, not on a row chosen here.
                case "DelButton":
                    DeleteRowOperation();
                    break;


                case "SysHelpButton":
                    // F1 is sent as a keystroke so that the form's normal help handling runs.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;

                // Moving the cursor to row 0 first releases the selected grid area. Close runs
                // only if the grid actually accepted the move; if Row is not 0 afterwards, the
                // form stays open.
                case "ExitButton":
                    //释放控件组的所有选中网格区域对象
                    this.gridInputAddRow.Row = 0;
                    if (this.gridInputAddRow.Row == 0)
                        this.Close();
                    break;
                #endregion
                #region 打印

                // All three print actions pass InputControlsStylesCode. Preview and print also
                // pass the grid, but print setup does not.
                case "PrintSetButton":
                    PrintSetButtonOperation();
                    break;
                case "PrintButton":
                    PrintButtonOperation();
                    break;
                case "PrintViewButton":
                    PrintViewButtonOperation();
                    break;

                #endregion

            }
        }

        //打印设置
        private void PrintSetButtonOperation()
        {
            // The base-class helper receives only the style code; no grid data is involved in
            // print setup.
            PrintSetupOperation(InputControlsStylesCode);
        }
        //打印预览
        private void PrintViewButtonOperation()
        {
            PrintViewOperation(InputControlsStylesCode, gridInputAddRow);
        }
        //打印
        private void PrintButtonOperation()
        {
            PrintOperation(InputControlsStylesCode, gridInputAddRow);
        }
        #endregion

        #region Grid 事件
        /// <summary>
        /// Runs when a grid row edit is committed. It stamps contract fields into the row,
        /// recomputes totals for every row in range, validates the amount and the dates, and then
        /// saves. Each rejection or save failure changes the grid in a different way.
        /// </summary>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // The contract fields are copied into every edited row so the server receives them
            // with the row data.
            this.gridInputAddRow[e.Row, "CompactCode"] = ((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "CompactCode")).Text;
            this.gridInputAddRow[e.Row, "CompactMainID"] = ((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "CompactMainID")).Text;
            this.gridInputAddRow[e.Row, "PreMoney"] = ((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "PreMoney")).Text;
            // DataRow here is a local int, not the System.Data.DataRow type. It is the exclusive
            // upper bound used by both loops.
            int FixedRow = this.gridInputAddRow.Rows.Fixed;
            // Example: with 1 fixed row and 3 available data rows, the loops visit rows 1, 2 and 3
            // and stop at 4.
            int DataRow = this.gridInputAddRow.AvailabilityDataRows + this.gridInputAddRow.Rows.Fixed;
            decimal money = 0;//合同金额
            decimal PayMoney = 0;//本次支付
            decimal PreMoney = 0;//预付款
            decimal NoPayMoney = 0;//未支付
            decimal CumulateMoney = 0;//累计支付
            // The Money text is parsed as it is. An empty or non-numeric value makes decimal.Parse
            // throw.
            if (((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "Money")).Text != null)
                money = decimal.Parse(((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "Money")).Text);
            // PreMoney is read through TextBoxText, while the row copy above used the control's
            // Text.
            string Str = ((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "PreMoney")).TextBoxText;
            // PreMoney is optional. When it is empty it counts as 0.
            if (Str != null && Str != "")
                PreMoney = decimal.Parse(((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "PreMoney")).TextBoxText);
            // 变更金额
            decimal ChangeCumulateMoney = decimal.Parse(((MyInputText)ZENLEREX.Win.Common.CommonFunction.FindControl(this, "ChangeCumulateMoney")).TextBoxText);//变更累计金额

            // The running total starts from the prepayment plus the change amount rather than from
            // zero. Load sets the change amount from sChangeCumulateMoney, or to "0" when that is
            // empty.
            CumulateMoney = CumulateMoney + PreMoney + ChangeCumulateMoney;
            // Rows run from the first data row up to, but not including, Rows.Fixed +
            // AvailabilityDataRows. Any rows past that range are left out of the totals and the
            // date check.
            for (int i = FixedRow; i < DataRow; i++)
            {
                // Totals run down the grid in display order, so each row's CumulateMoney includes
                // every row above it. With Money 1000, PreMoney 200 and payments 300 then 400, the
                // rows show 500/500 and then 900/100.
                if (this.gridInputAddRow[i, "PayMoney"] != null && this.gridInputAddRow[i, "PayMoney"].ToString().Trim() != "")
                    CumulateMoney += decimal.Parse(this.gridInputAddRow[i, "PayMoney"].ToString().Trim());
                // Every row in range gets a total, including rows with no PayMoney. Such rows
                // repeat the running total of the rows above them, and their NoPayMoney repeats
                // the same remainder.
                NoPayMoney = money - CumulateMoney;
                // Totals are written back as strings. They are computed again on every edit, so
                // values typed into these two columns are overwritten.
                this.gridInputAddRow[i, "CumulateMoney"] = CumulateMoney.ToString().Trim();
                this.gridInputAddRow[i, "NoPayMoney"] = NoPayMoney.ToString().Trim();
            }
            // This is checked once, after the loop, against the final total. One over-limit
            // payment therefore rejects the entry even if it is not the last row.
            if (CumulateMoney > money)
            {
                // The rejected row is removed from the grid on screen, and no server call is made
                // for it.
                MessageWindow.Show("累计付款金额不能大于合同金额！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rejecting here removes the edited row, and nothing is sent to the server.
                this.gridInputAddRow.DelRow(e.Row);
            }
            else
            {
                string xan = "";
                // n counts matching pairs of dates. Every row matches itself, so with no repeats n
                // equals the number of data rows. Dates A, B, A over 3 rows give n = 2 + 1 + 2 =
                // 5, which is more than 3.
                int n = 0;//重复
                for (int i = FixedRow; i < DataRow; i++)
                {
                    // xan is reset for each row so that a row with a null PayDate does not compare
                    // using the previous row's date.
                    xan = null;
                    if (this.gridInputAddRow[i, "PayDate"] != null)
                    {
                        xan = this.gridInputAddRow[i, "PayDate"].ToString().Trim();
                    }
                    for (int j = FixedRow; j < DataRow; j++)
                    {
                        // When row j's PayDate is null, it matches only when j is i, so null dates
                        // never count as duplicates of each other. Non-null dates compare as
                        // trimmed text, so two rows whose date text is blank match each other and
                        // push n over the row count.
                        if (this.gridInputAddRow[j, "PayDate"] == null ? j == i : xan == this.gridInputAddRow[j, "PayDate"].ToString().Trim())
                        {
                            n++;
                        }
                    }

                }
                // Only a count above the number of data rows means some date appears twice or
                // more.
                if (n > DataRow - FixedRow)
                {
                    MessageWindow.Show("付款日期不能有重复！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The row removed is the edited row, whichever row actually holds the other
                    // copy of the date.
                    this.gridInputAddRow.DelRow(e.Row);
                }
                else
                    if (!SaveRow(e.Row))
                    {
                        // Cancelling keeps the grid on the row that failed, so the user can
                        // correct it and save again.
                        e.Cancel = true;
                        // Along with e.Cancel, the cursor is put back on the failed row so the
                        // user's next edit targets it.
                        this.gridInputAddRow.Row = e.Row;
                        // sErrorCode is set only when an update fails, never when an insert fails.
                        // It is cleared here after the cursor moves to the supplier column.
                        if (sErrorCode == "206")
                        {
                            // The column is looked up by the name "SuppierName" as written. A grid
                            // with no such column fails on the Index lookup.
                            this.gridInputAddRow.Col = this.gridInputAddRow.Cols["SuppierName"].Index;
                            sErrorCode = "";
                        }
                    }
            }

        }
        #endregion

        #region Grid方法
        /// <summary>
        /// Returns true only when the server call succeeds. On failure the server's message is
        /// shown.
        /// </summary>
        private bool SaveRow(int CurrentRow)
        {
            // A row with no key yet has never been saved, so it is inserted. Any row that has a
            // key is updated.
            if (this.gridInputAddRow[CurrentRow, OperationColumnID] == null)       //添加一行
            {
                // GetGridRowData sends the whole current row. Because RowEditChange writes
                // CompactCode, CompactMainID and PreMoney into the row first, the server receives
                // those with the payment fields.
                DataSet dsInfor_Insert = new AccessDataSet().CreatInDataSet(this.ServerInsertOperationObjectCode);
                dsInfor_Insert.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));

                DataSet dsResult_Insert = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(dsInfor_Insert, ref dsResult_Insert))
                {
                    // The new ID is stored in the row so that later edits to it go through the
                    // update path and deletes reach the server.
                    this.gridInputAddRow[CurrentRow, OperationColumnID] = dsResult_Insert.Tables["CurrentID"].Rows[0]["Value"].ToString();
                    return true;
                }
                else
                {
                    // The failed row keeps a null key, so the next commit of that row tries an
                    // insert again.
                    MessageWindow.Show(dsResult_Insert.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else                                                                    //修改一行
            {
                // The row data sent here includes the key column under the name given by
                // OperationColumnID.
                DataSet dsInfor_Update = new AccessDataSet().CreatInDataSet(this.ServerUpdateOperationObjectCode);
                dsInfor_Update.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));

                DataSet dsResult_Update = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(dsInfor_Update, ref dsResult_Update))
                {
                    // An update returns no new ID. The row's key stays as it was, and sErrorCode
                    // is left unchanged.
                    return true;
                }
                else
                {
                    MessageWindow.Show(dsResult_Update.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The code is read after the message box is shown. RowEditChange reads it to
                    // decide where the cursor goes.
                    sErrorCode = dsResult_Update.Tables["Exception"].Rows[0]["Code"].ToString().Trim();
                    return false;
                }
            }
        }
        /// <summary>
        /// Runs only from the toolbar's DelButton. It always acts on the grid's current row.
        /// </summary>
        private void DeleteRowOperation()         //删除一行
        {
            // Nothing is deleted when the grid has only header rows or the cursor is on the last
            // fixed row.
            if (this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed || this.gridInputAddRow.Row == this.gridInputAddRow.Rows.Fixed - 1)
                return;

            // The row's key is sent as a Name/Value condition. The row leaves the grid only after
            // the server confirms the delete.
            if (this.gridInputAddRow[this.gridInputAddRow.Row, OperationColumnID] == null)         //删除新插入的行请不操作服务器
                this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
            else
            {
                DataSet dsInfor_Del = new AccessDataSet().CreatInDataSet(this.ServerDelOperationObjectCode);
                DataTable dtValues = new DataTable("QueryCondition");
                dtValues.Columns.Add("Name");
                dtValues.Columns.Add("Value");
                DataRow row = dtValues.NewRow();
                row["Name"] = this.OperationColumnID;
                // The key is sent as the grid cell's object, not converted to text.
                row["Value"] = this.gridInputAddRow[this.gridInputAddRow.Row, OperationColumnID];
                dtValues.Rows.Add(row);
                dsInfor_Del.Tables.Add(dtValues);

                DataSet dsResult_Del = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(dsInfor_Del, ref dsResult_Del))
                {
                    // The row is removed only after the server reports success. On failure the row
                    // stays in the grid with its key, and the server message is shown.
                    this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
                }
                else
                    MessageWindow.Show(dsResult_Del.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

    }
}
