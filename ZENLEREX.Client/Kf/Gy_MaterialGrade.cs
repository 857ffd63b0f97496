/*
 * Windows Forms input window for the material grade records of one material, which loads, edits,
 * saves and deletes rows in a grid through the shared web service. Load sets the server object
 * codes and the key column, builds the input controls through the base class, and queries rows
 * filtered by the material code given in QueryConditionCodeText. Each row is saved when the grid
 * reports a row edit change. A row with no key value is inserted and gets the key returned by the
 * server; any other row is updated. Deleting calls the server only for rows that already have a
 * key. Editing is turned off when the permission check fails or OperationState is 2, and the
 * IsDefault and IsNotConformity columns can each be set to True on only one row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
namespace ZENLEREX.Client.Kf
{
    /// <summary>
    /// 物料等级form的模板定义，应用C#开发，继承窗体基类HXXD.Win.Frm.FrmBaseInput，通过该模板可以开发需要的窗体文件
    /// </summary>
    public class Gy_MaterialGrade : ZENLEREX.Win.Frm.FrmBaseInput
    {
        /// <summary>
        /// Designer变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolBarButton PrintSetButton;
        private System.Windows.Forms.ToolBarButton PrintButton;
        private System.Windows.Forms.ToolBarButton PrintViewButton;
        private System.Windows.Forms.ToolBarButton toolBarButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
        /// <summary>
        /// Style code passed to the base class for building the input controls and for every print
        /// operation; Load sets it to "Gy_MaterialGrade".
        /// </summary>
        private string _InputControlsStylesCode=string.Empty;
        private string _QueryConditionCode = string.Empty;
        private string _QueryConditionName = string.Empty;
        private string _QueryConditionCodeText = string.Empty;
        private string _QueryConditionNameText = string.Empty;
        private string _QueryConditionContent1 = string.Empty;
        private string _QueryConditionContent2 = string.Empty;
        private string _QueryConditionContent3 = string.Empty;

        /// <summary>
        /// Read in Load: the value 2 makes the grid read-only and disables the delete button, even
        /// when the user has edit permission.
        /// </summary>
        private int _OperationState=0;
        private string _ServerQueryOperationObjectCode = string.Empty;
        private string _ServerInsertOperationObjectCode = string.Empty;
        private string _ServerUpdateOperationObjectCode = string.Empty;
        private string _ServerDelOperationObjectCode = string.Empty;
        /// <summary>
        /// Name of the grid column holding each row's database key; a null cell in this column
        /// marks a row that has not yet been stored on the server.
        /// </summary>
        private string _OperationColumnID=string.Empty;

        public System.Windows.Forms.ToolBar toolBarBase;
        public System.Windows.Forms.ImageList imageListBase;

        /// <summary>
        /// 窗体构造函数
        /// </summary>
        public Gy_MaterialGrade()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }
        /// <summary>
        /// 清除所有正在使用的资源
        /// </summary>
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_MaterialGrade));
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
            this.gridInputAddRow.FixedRowHeigth = 21;
            this.gridInputAddRow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridInputAddRow.GridDataSource = null;
            this.gridInputAddRow.GridStylesCode = "";
            this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridInputAddRow.Location = new System.Drawing.Point(8, 80);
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
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHi" +
                    "ghlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highligh" +
                    "t;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWork" +
                    "space;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor" +
                    ":White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackCo" +
                    "lor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeC" +
                    "olor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{Ba" +
                    "ckColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;Fo" +
                    "reColor:White;}\t");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
            this.gridInputAddRow.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridInputAddRow_BeforeEdit);
            // 
            // Gy_MaterialGrade
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(464, 293);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gridInputAddRow);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Gy_MaterialGrade";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Gy_MaterialGrade_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion  //Windows 窗体设计器生成的代码
        /// <summary>
        /// 录入界面外观及相关操作定义代码（对应数据库表中ControlsStylesCode字段的值）
        /// </summary>       
        [DescriptionAttribute("控件组外观编码")]
        [CategoryAttribute("新增")]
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
        /// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
        /// </summary>
        [DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
        [CategoryAttribute("新增")]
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
        [CategoryAttribute("新增")]
        [DescriptionAttribute("查询条件代码")]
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
        [DescriptionAttribute("查询条件名称")]
        [CategoryAttribute("新增")]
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
        [DescriptionAttribute("查询条件代码内容")]
        [CategoryAttribute("新增")]
        public string QueryConditionCodeText
        {
            // Material code from the caller; Load uses it as the query filter value and shows it
            // in the disabled control named by QueryConditionCode, so it must be set before the
            // window loads.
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
        [CategoryAttribute("新增")]
        [DescriptionAttribute("查询条件名称内容")]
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
        /// 查询辅助内容1
        /// </summary>
        [DescriptionAttribute("查询辅助内容1")]
        [CategoryAttribute("新增")]
        public string QueryConditionContent1
        {
            // Shown read-only in the "Model" control on Load; QueryConditionContent2 and
            // QueryConditionContent3 fill "PrimaryUnitCode" and "PrimaryUnitName" the same way.
            get
            {
                return _QueryConditionContent1;
            }
            set
            {
                _QueryConditionContent1 = value;
            }
        }
        /// <summary>
        /// 查询辅助内容2
        /// </summary>
        [DescriptionAttribute("查询辅助内容2")]
        [CategoryAttribute("新增")]
        public string QueryConditionContent2
        {
            get
            {
                return _QueryConditionContent2;
            }
            set
            {
                _QueryConditionContent2 = value;
            }
        }
        /// <summary>
        /// 查询辅助内容3
        /// </summary>
        [CategoryAttribute("新增")]
        [DescriptionAttribute("查询辅助内容3")]
        public string QueryConditionContent3
        {
            get
            {
                return _QueryConditionContent3;
            }
            set
            {
                _QueryConditionContent3 = value;
            }
        }



        /// <summary>
        /// 操作状态
        /// </summary>
        [CategoryAttribute("新增")]
        [DescriptionAttribute("操作状态")]
        public int OperationState
        {
            // Caller input read only in Load; 2 forces view-only mode, and any other value leaves
            // editing to the permission check.
            get
            {
                return _OperationState;
            }
            set
            {
                _OperationState = value;
            }
        }
        /// <summary>
        /// Server端进行查询操作的对象代码
        /// </summary>
        [DescriptionAttribute("Server端进行查询操作的对象代码")]
        [CategoryAttribute("新增")]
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
        [CategoryAttribute("新增")]
        [DescriptionAttribute("Server端进行插入操作的对象代码")]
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
        [CategoryAttribute("新增")]
        [DescriptionAttribute("Server端进行修改操作的对象代码")]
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
        [CategoryAttribute("新增")]
        [DescriptionAttribute("Server端进行删除操作的对象代码")]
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
        /// <summary>
        /// 窗体载入及表格初始化
        /// </summary>
        private void Gy_MaterialGrade_Load(object sender, System.EventArgs e)
        {
            // These codes and the key column name are assigned on every Load, so values a caller
            // sets on these properties beforehand are replaced; only the Text, Content and
            // OperationState properties are real inputs.
            QueryConditionCode="MaterialCode";
            QueryConditionName="MaterialName";
            OperationColumnID="AutoID";
            ServerQueryOperationObjectCode="Gy_MaterialGrade_QueryAll";
            ServerInsertOperationObjectCode="Gy_MaterialGrade_Insert";
            ServerUpdateOperationObjectCode="Gy_MaterialGrade_Update";
            ServerDelOperationObjectCode="Gy_MaterialGrade_Delete";
            InputControlsStylesCode = "Gy_MaterialGrade";
            // The controls looked up by name below are not created in InitializeComponent, so this
            // call has to run before the FindControl lines.
            base.CommonlyInputInitialize(InputControlsStylesCode, 0);
            // The query uses QueryConditionCodeText as its filter, so the grid shows only grade
            // rows for the material passed in.
            QueryOperation();
            // The header controls show the caller's material data and are then disabled, so the
            // user cannot change the filter the grid was loaded with.
            CommonFunction.FindControl(this, QueryConditionCode).Text=QueryConditionCodeText;
            CommonFunction.FindControl(this, QueryConditionName).Text=QueryConditionNameText;
            CommonFunction.FindControl(this, "Model").Text=QueryConditionContent1;
            CommonFunction.FindControl(this, "PrimaryUnitCode").Text=QueryConditionContent2;
            CommonFunction.FindControl(this, "PrimaryUnitName").Text=QueryConditionContent3;
            CommonFunction.FindControl(this, QueryConditionCode).Enabled=false;
            CommonFunction.FindControl(this, QueryConditionName).Enabled=false;
            CommonFunction.FindControl(this, "Model").Enabled=false;
            CommonFunction.FindControl(this, "PrimaryUnitCode").Enabled=false;
            CommonFunction.FindControl(this, "PrimaryUnitName").Enabled=false;
            // Permission is checked once per load; the grid and delete button are not re-enabled
            // later.
            bool canEdit = SecurityOperation();
            if (!canEdit)
            {
                gridInputAddRow.AllowEditing=false;
                DelButton.Enabled=false;
            }
            // Tracing the cases: no permission leaves editing off whatever the state; permission
            // with state 2 turns it off; permission with any other state turns it on.
            if(OperationState==2)
            {
                gridInputAddRow.AllowEditing=false;
                DelButton.Enabled=false;
            }
            else if (canEdit)
            {
                gridInputAddRow.AllowEditing=true;
                DelButton.Enabled=true;
            }
        }
        /// <summary>
        /// 设定查询需要代入的相关条件(即需要查询的数据)
        /// </summary>
        public void QueryOperation()
        {
            // Builds the request for the query object code; the server reads the filter from the
            // QueryCondition table added below.
            DataSet InDataSet = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);

            // One Name/Value row carries the filter, for example Name "MaterialCode" with the
            // material code text as Value.
            DataTable QueryConditiondt = new DataTable("QueryCondition");
            QueryConditiondt.Columns.Add("Name");
            QueryConditiondt.Columns.Add("Value");
            DataRow newRow = QueryConditiondt.NewRow();
            newRow["Name"] = QueryConditionCode;
            newRow["Value"] = QueryConditionCodeText;
            QueryConditiondt.Rows.Add(newRow);
            InDataSet.Tables.Add(QueryConditiondt);
            DataSet OutDataSet = new DataSet();
            // On success the grid is bound to the returned BaseSetDataTable; on failure the grid
            // keeps its old data and the first message in the Exception table is shown.
            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
            {
              gridInputAddRow.GridDataSource=OutDataSet.Tables["BaseSetDataTable"];
            }
            else
            {
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
           }
        }
        
        /// <summary>
        /// toolBarBase按钮处理
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The two separator buttons have no Tag, so clicks on them are ignored here.
            if (e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString())
            {
                case "DelButton":
                    DeleteRowOperation();
                    break;
                case "SysHelpButton":
                    // Help is opened by sending F1 to the form instead of calling a help routine
                    // directly.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    // Moving to row 0 leaves the current data row. If the row-change handler fires
                    // and the save fails, it puts Row back on the edited row, so Row is no longer
                    // 0 and the window stays open with the unsaved edit.
                    gridInputAddRow.Row=0;
                    if(gridInputAddRow.Row==0)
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
        /// <summary>
        /// 打印设置操作
        /// </summary>
        private void PrintSetButtonOperation()
        {
            // Printing uses the same style code as the input controls, and the preview and print
            // calls also pass the grid as their content.
            base.PrintSetupOperation(this.InputControlsStylesCode);
        }

        /// <summary>
        /// 打印预览操作
        /// </summary>
        private void PrintViewButtonOperation()
        {
            base.PrintViewOperation(this.InputControlsStylesCode, this.gridInputAddRow);
        }
        /// <summary>
        /// 打印操作
        /// </summary>
        private void PrintButtonOperation()
        {
            base.PrintOperation(this.InputControlsStylesCode, this.gridInputAddRow);
        }
        /// <summary>
        /// Each row is saved as soon as the grid reports a row edit change, so no separate save
        /// button is needed.
        /// </summary>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            // A failed save cancels the change and keeps the selection on the row, so the user can
            // correct it or delete it.
            if(!SaveRow(e.Row))
            {
                e.Cancel=true;
                gridInputAddRow.Row=e.Row;
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        private bool SaveRow(int CurrentRow)
        {
           // A null key means the row has never been stored, so it is inserted; a row that has a
           // key is updated instead.
           if (gridInputAddRow[CurrentRow,OperationColumnID] == null)
            {

                DataSet InDataSet = new AccessDataSet().CreatInDataSet(this.ServerInsertOperationObjectCode);
                // The grid turns the whole row into a table that the insert object reads.
                InDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
                DataSet OutDataSet = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
                {
                    // The server returns the new key in CurrentID; writing it into the key cell
                    // sends later edits of this row down the update branch and keeps it from being
                    // inserted twice.
                    gridInputAddRow[CurrentRow,OperationColumnID] = OutDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
                    return true;
                }
                else
                {
                    MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // Updates send the full row, key included, so the server can find the record by
                // the OperationColumnID value.
                DataSet InDataSet = new AccessDataSet().CreatInDataSet(this.ServerUpdateOperationObjectCode);
                InDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
                DataSet OutDataSet = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
                {
                    return true;
                }
                else
                {
                    MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return false;
               }
           }

        }
        /// <summary>
        /// 删除行操作
        /// </summary>
        private void DeleteRowOperation()
        {
            // Returns when there are no data rows or the last fixed row is selected. With one
            // fixed row, Count 1 means an empty grid and Row 0 means the header.
            if (gridInputAddRow.Rows.Count ==gridInputAddRow.Rows.Fixed || gridInputAddRow.Row==gridInputAddRow.Rows.Fixed-1) return;
            // An unsaved row exists only in the grid, so it is removed without a server call.
            if (gridInputAddRow[gridInputAddRow.Row,OperationColumnID]==null)
                gridInputAddRow.DelRow(gridInputAddRow.Row);
            else
            {
                DataSet InDataSet = new AccessDataSet().CreatInDataSet(this.ServerDelOperationObjectCode);
                DataTable QueryConditiondt = new DataTable("QueryCondition");
                QueryConditiondt.Columns.Add("Name");
                QueryConditiondt.Columns.Add("Value");
                DataRow newRow = QueryConditiondt.NewRow();
                // The delete condition is keyed by the key column name, for example "AutoID", and
                // the row's key value.
                newRow["Name"] = OperationColumnID;
                newRow["Value"] = gridInputAddRow[gridInputAddRow.Row,OperationColumnID];
                QueryConditiondt.Rows.Add(newRow);
                InDataSet.Tables.Add(QueryConditiondt);
                DataSet OutDataSet = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
                {
                    // The grid row is removed only after the server confirms the delete; on
                    // failure it stays and the error is shown.
                    gridInputAddRow.DelRow(gridInputAddRow.Row);
                }
                else
                    MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 检测本单据数据的合法性
        /// </summary>
        private bool ThisBillDataValidity(int CurrentRow,int CurrentCol)
        {
            // Flag is never changed, so the method returns true unless one of the two column rules
            // below returns false.
            bool Flag = true;
            int FixedCount=gridInputAddRow.Rows.Fixed;
            int DefaultCount=0;
            // IsDefault may be True on only one row. If the current row is already True the edit
            // is allowed, so the user can clear it; otherwise any True row blocks the edit.
            if (gridInputAddRow.Cols[CurrentCol].Name == "IsDefault")
            {
                if (gridInputAddRow[CurrentRow,"IsDefault"]!=null && gridInputAddRow[CurrentRow,"IsDefault"].ToString().Trim()=="True") return true;
                // Example: data rows 1 to 3 with row 2 True. Editing row 3 counts 1 and returns
                // false, while editing row 2 returns true earlier.
                for(int i=FixedCount;i<gridInputAddRow.Rows.Count;i++)
                    if (gridInputAddRow[i,"IsDefault"]!=null && gridInputAddRow[i,"IsDefault"].ToString().Trim()=="True") DefaultCount++;
                if (DefaultCount>0)return false;
            }
            // Same one-row rule for IsNotConformity. DefaultCount starts at zero and only one of
            // the two branches matches a given column name, so the counts never mix.
            if (gridInputAddRow.Cols[CurrentCol].Name=="IsNotConformity")
            {
                if (gridInputAddRow[CurrentRow,"IsNotConformity"]!=null && gridInputAddRow[CurrentRow,"IsNotConformity"].ToString().Trim()=="True") return true;
                for(int i=FixedCount;i<gridInputAddRow.Rows.Count;i++)
                    if (gridInputAddRow[i,"IsNotConformity"]!=null && gridInputAddRow[i,"IsNotConformity"].ToString().Trim()=="True") DefaultCount++;
                if (DefaultCount>0)return false;
            }

         return Flag;
         }

        private void gridInputAddRow_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)    
        {
            // Only the two flag columns are checked; editing any other column is never cancelled
            // here.
            if (gridInputAddRow.Cols[e.Col].Name.Trim()=="IsDefault" || gridInputAddRow.Cols[e.Col].Name.Trim()=="IsNotConformity")
            if (!ThisBillDataValidity(e.Row,e.Col)) e.Cancel=true;
        }

        /// <summary>
        /// 修改物料等级权限判断
        /// </summary>
        /// <returns></returns>
        private bool SecurityOperation()
        {
            // Edit rights for grades are taken from the material edit permission object; the
            // result decides whether Load enables the grid and delete button.
            string ObjectName="Gy_Material_Edit";
            return CommonFunction.Security(ObjectName,false);
        }


    }
}
