/*
 * Shows a batch grid whose rows are fetched from the server and saved back through
 * StaticVariable.sZENLEREXWebService. When the form first activates, QueryOperation opens a
 * Chhs_EvalBatchQc dialog and sends its condition tables under the query object code. It then
 * binds the returned BaseSetDataTable to the grid and shows or hides optional columns from flags
 * in those conditions. SaveOperation later resends the condition tables kept from that query,
 * together with a copy of the edited grid, under the update object code, so saving needs a
 * completed query first. Editing FactPrice or FactInMoney recomputes the dependent price, money
 * and difference cells of the same row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Chhs
{
    /// <summary>
    /// Load sets the server object codes and the style code before base initialization and the
    /// permission check. Toolbar clicks are dispatched by each button's Tag string.
    /// </summary>
    public class Chhs_EvalBatch : FrmBaseInput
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
        private System.Windows.Forms.Panel panel2;
        private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;

        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These back the designer-visible properties below. Load overwrites the operation column
        /// ID, the style code and all four server object codes, so designer values for those do not
        /// last.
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

        /// <summary>
        /// Starts at 0 so that the first Activated event runs the query. QueryOperation sets it to
        /// 1, which keeps later activations from reopening the dialog.
        /// </summary>
        int iShowFlag ;
        /// <summary>
        /// These hold copies of the dialog's QueryCondition and Table1 tables from the last dialog
        /// that returned conditions. SaveOperation resends copies of them, and a null
        /// dtQueryCondition makes saving return false.
        /// </summary>
        DataTable dtQueryCondition;
        DataTable dtTable;


        public Chhs_EvalBatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the designer container, which owns imageListBase, before the base form
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds a top panel holding the flat toolbar and a fill panel holding the grid. Each
        /// toolbar button's Tag is the string matched in toolBarBase_ButtonClick, separators have
        /// no Tag, and DelButton starts hidden. The grid's CellEditChange is wired to the
        /// recalculation handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Chhs_EvalBatch));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBarBase = new System.Windows.Forms.ToolBar();
            this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
            this.PrintButton = new System.Windows.Forms.ToolBarButton();
            this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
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
            this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PrintSetButton,
            this.PrintButton,
            this.PrintViewButton,
            this.toolBarButton,
            this.QueryButton,
            this.DelButton,
            this.toolBarButton2,
            this.SaveButton,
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
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "录入查询条件";
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 5;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删行";
            this.DelButton.Visible = false;
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SaveButton
            // 
            this.SaveButton.ImageIndex = 13;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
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
            // panel2
            // 
            this.panel2.Controls.Add(this.gridInputAddRow);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(656, 387);
            this.panel2.TabIndex = 17;
            // 
            // gridInputAddRow
            // 
            this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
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
            this.gridInputAddRow.Resume = false;
            this.gridInputAddRow.ReturnData = true;
            this.gridInputAddRow.RowHeigth = 21;
            this.gridInputAddRow.Rows.Count = 9;
            this.gridInputAddRow.SelectColumnName = "";
            this.gridInputAddRow.ShowDelete = false;
            this.gridInputAddRow.ShowErrMessage = false;
            this.gridInputAddRow.ShowFixedRowInput = true;
            this.gridInputAddRow.ShowInsert = false;
            this.gridInputAddRow.ShowSelectColumn = false;
            this.gridInputAddRow.ShowSumGrid = false;
            this.gridInputAddRow.Size = new System.Drawing.Size(656, 387);
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{Bac" +
                "kColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor" +
                ":HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border" +
                ":Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubto" +
                "tal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDark" +
                "Dark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSub" +
                "total3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDa" +
                "rkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            this.gridInputAddRow.CellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_CellEditChange);
            // 
            // Chhs_EvalBatch
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "Chhs_EvalBatch";
            this.StateExplain = false;
            this.Activated += new System.EventHandler(this.Chhs_EvalBatch_Activated);
            this.Load += new System.EventHandler(this.Chhs_EvalBatch_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

        }

    
        #region 自动生成区

        [Category("新增"),Description("控件组外观编码")]
        public string InputControlsStylesCode
        {
            get { return _InputControlsStylesCode ; }
            set { _InputControlsStylesCode = value; }
        }


        [Category("新增"),Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
        public string OperationColumnID
        {
            get { return _OperationColumnID ; }
            set { _OperationColumnID = value; }
        }

        [Category("新增"),Description("查询条件代码")]
        public string QueryConditionCode
        {
            get { return _QueryConditionCode; }
            set { _QueryConditionCode = value; }
        }


        [Category("新增"),Description("查询条件名称")]
        public string QueryConditionName
        {
            get { return _QueryConditionName; }
            set { _QueryConditionName = value; }
        }

        [Category("新增"),Description("查询条件代码内容")]
        public string QueryConditionCodeText
        {
            get { return _QueryConditionCodeText; }
            set { _QueryConditionCodeText = value; }
        }

        [Category("新增"),Description("查询条件名称内容")]
        public string QueryConditionNameText
        {
            get { return _QueryConditionNameText; }
            set { _QueryConditionNameText = value; }
        }

        [Category("新增"),Description("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }

        [Category("新增"),Description("Server端进行插入操作的对象代码")]
        public string ServerInsertOperationObjectCode
        {
            get { return _ServerInsertOperationObjectCode; }
            set { _ServerInsertOperationObjectCode = value; }
        }

        [Category("新增"),Description("Server端进行修改操作的对象代码")]
        public string ServerUpdateOperationObjectCode
        {
            get { return _ServerUpdateOperationObjectCode; }
            set { _ServerUpdateOperationObjectCode = value; }
        }

        [Category("新增"),Description("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode
        {
            get { return _ServerDelOperationObjectCode; }
            set { _ServerDelOperationObjectCode = value; }
        }




        /// <summary>
        /// Load runs before the first Activated event, so these codes are in place when
        /// QueryOperation first runs. They must also be set before CommonlyInputInitialize receives
        /// InputControlsStylesCode.
        /// </summary>
        private void Chhs_EvalBatch_Load(object sender, System.EventArgs e)
        {
            OperationColumnID = "";
            ServerInsertOperationObjectCode = "";
            ServerDelOperationObjectCode = "";

            ServerQueryOperationObjectCode = "Chhs_EvalBatch_QueryAll";
            ServerUpdateOperationObjectCode = "Chhs_EvalBatch_Update";
            InputControlsStylesCode = "Chhs_EvalBatch";

            base.CommonlyInputInitialize(InputControlsStylesCode, 0);
            // Without permission for this screen the grid becomes read-only and saving is
            // disabled.
            if (SecurityOperation() ==false)
            {
                gridInputAddRow.AllowEditing = false ;
                DelButton.Enabled = false ;
                SaveButton.Enabled = false ;
            }
        }


        /// <summary>
        /// Runs on each Query click and once on first activation. If the dialog closes with
        /// QueryCondition null, nothing changes, and the earlier conditions and grid data stay.
        /// </summary>
        public void QueryOperation()
        {
            iShowFlag = 1;

            Chhs_EvalBatchQc eqc = new Chhs_EvalBatchQc();
            eqc.ShowDialog();
            if (eqc.QueryCondition != null)
            {
                AccessDataSet dc = new AccessDataSet();
                DataSet dataCondition = dc.CreatInDataSet(ServerQueryOperationObjectCode );
                // Copies are needed because a DataTable that already belongs to one DataSet cannot
                // be added to another. The copies are also kept in fields for SaveOperation.
                dtQueryCondition = eqc.QueryCondition.Tables["QueryCondition"].Copy();
                dtTable = eqc.QueryCondition.Tables["Table1"].Copy();
                dataCondition.Tables.Add(dtQueryCondition);
                dataCondition.Tables.Add(dtTable);

                if (dataCondition != null)
                {
                    DataSet d = new DataSet();
                    if (StaticVariable.sZENLEREXWebService.Execute(dataCondition, ref d))
                    {
                        gridInputAddRow.GridDataSource = d.Tables["BaseSetDataTable"];
                        string isPackage = "0";//是否显示包别 1 是 0 否
                        string isGrade = "0";//是否显示等级 1 是 0 否
                        string isProductNumber = "0";//是否显示货号 1 是 0 否

                        DataRow dtrQueryCondition;
                        string haveChild = "";//返回参数的值
                        string paraSelectR = "";//返回参数的名称

                        // A flag is set only by a row with that exact Name and the Value "1", and
                        // a later row cannot turn it back to "0". Example: rows IsGrade=1 and
                        // IsPackage=0 show GradeName and hide PackageName, and ProductNumber stays
                        // hidden because no row names it.
                        if(dtQueryCondition != null)
                        {
                            for (int i = 0; i < dtQueryCondition.Rows.Count; i++)
                            {
                                dtrQueryCondition = dtQueryCondition.Rows[i];
                                paraSelectR = dtrQueryCondition["Name"].ToString();
                                haveChild = dtrQueryCondition["Value"].ToString();
                                if (paraSelectR.Equals("IsPackage") && haveChild.Equals("1")) isPackage = "1";
                                if (paraSelectR.Equals("IsGrade") && haveChild.Equals("1")) isGrade = "1";
                                if (paraSelectR.Equals("IsProductNumber") && haveChild.Equals("1")) isProductNumber = "1";
                            }
                        }

                        if (isPackage != "1") gridInputAddRow.Cols["PackageName"].Visible = false;
                        else gridInputAddRow.Cols["PackageName"].Visible = true;

                        if (isGrade != "1") gridInputAddRow.Cols["GradeName"].Visible = false;
                        else gridInputAddRow.Cols["GradeName"].Visible = true;

                        if (isProductNumber != "1") gridInputAddRow.Cols["ProductNumber"].Visible = false;
                        else gridInputAddRow.Cols["ProductNumber"].Visible = true;
                    }
                    else
                    {
                        // On failure, the reply dataset is read for an Exception table and the
                        // first row's Message is shown. The grid keeps its earlier data.
                        MessageWindow.Show(d.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }  
            }  
        }


        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separators carry no Tag and return here, while unknown tags fall through to the
            // empty default.
            if (e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString())
            {
                case "QueryButton": //查询      
                    QueryOperation();
                    break;
                case "SaveButton":  //保存
                    SaveOperation();
                    break;
                case "SysHelpButton": //系统向导
                    // Sends an F1 keystroke so help opens the same way as pressing the key.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton": //退出
                    gridInputAddRow.Row = 0;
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
                default: break;
            }
        }

        /// <summary>
        /// Print setup, preview and print are handed to the base form, keyed by
        /// InputControlsStylesCode. Preview and print also pass the grid.
        /// </summary>
        private void PrintSetButtonOperation()
        {
            base.PrintSetupOperation(InputControlsStylesCode);
        }

        private void PrintViewButtonOperation()
        {
            base.PrintViewOperation(InputControlsStylesCode, gridInputAddRow);
        }

        private void PrintButtonOperation()
        {
            base.PrintOperation(InputControlsStylesCode, gridInputAddRow);
        }

        /// <summary>
        /// Returns true only when the service accepts the update.
        /// </summary>
        private bool SaveOperation()
        {
            if (gridInputAddRow.Rows.Count == gridInputAddRow.Rows.Fixed) return false;//没有数据行       
            // Without a completed query there are no condition tables or grid data to send.
            if (this.dtQueryCondition == null || gridInputAddRow.GridDataSource == null) return false;
            gridInputAddRow.Col = 0; //光标要移动一下,不然不能保存最后数据
            AccessDataSet ds = new AccessDataSet();
            DataSet queryCondition = ds.CreatInDataSet(ServerUpdateOperationObjectCode);
            // Copied again because the stored tables already belong to the DataSet built by the
            // query. The request carries the conditions, Table1 and the grid data in that order.
            DataTable dtQueryCondition = this.dtQueryCondition.Copy();
            DataTable dtTable = this.dtTable.Copy();
            queryCondition.Tables.Add(dtQueryCondition);
            queryCondition.Tables.Add(dtTable);

            // Sends a snapshot of the whole grid source table, every row included.
            DataTable dtEmp = gridInputAddRow.GridDataSource.Copy();
            queryCondition.Tables.Add(dtEmp);
            DataSet exec = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(queryCondition, ref exec))
            {
                MessageWindow.Show("保存完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            else
            {
                MessageWindow.Show(exec.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }                                            
        }

        /// <summary>
        /// Checks permission for this screen through CommonFunction.Security. Load uses the result
        /// to lock editing and saving.
        /// </summary>
        private bool SecurityOperation()
        {
            string gscode = "Chhs_EvalBatch";  //当前界面对象名称
            return CommonFunction.Security(gscode);
        }
            #endregion

        /// <summary>
        /// Activated fires again whenever the form regains focus, so the flag limits the automatic
        /// query to the first time.
        /// </summary>
        private void Chhs_EvalBatch_Activated(object sender, System.EventArgs e)
        {
            if (iShowFlag == 0)
            {
                QueryOperation();
                iShowFlag = 1;
            }
        }


        #region 检查输入数据 函数
        ///<summary>
        ///输入的单元格变化时触发检查操作
        ///</summary>
        ///<param name="iRow">输入单元格的行索引</param>
        ///<param name="sColName">输入单元格的列名称</param>
        ///<returns>无返回值</returns>
        void ChangeGridRowCol(int iRow, string sColName)
        {
            // When the price is edited, money becomes quantity times price passed through
            // CommonFunction.MoneyDeci; quantity 4 and price 2.5 give MoneyDeci(10). A null cell
            // counts as 0, while text that is not a decimal makes decimal.Parse throw.
            if (sColName == "FactPrice")
            {
                decimal num1 = 0;
                if (gridInputAddRow[iRow, "FactInQuantity"] != null) num1 = decimal.Parse(gridInputAddRow[iRow, "FactInQuantity"].ToString());

                decimal num2 = 0;
                if (gridInputAddRow[iRow, "FactPrice"] != null) num2 = decimal.Parse(gridInputAddRow[iRow, "FactPrice"].ToString());
                
                decimal num3 = CommonFunction.MoneyDeci(num1 * num2);
                // A zero result clears the money cell instead of storing 0.
                if (num3 != 0) gridInputAddRow[iRow, "FactInMoney"] = num3;
                else gridInputAddRow[iRow, "FactInMoney"] = null;

                // Money now follows directly from the price, so any earlier difference is cleared.
                gridInputAddRow[iRow, "DiffMoney"] = null;
            }
            // When money is edited, the calculation works backwards. Price is money divided by
            // quantity, passed through CommonFunction.UnitPriceDeci, and DiffMoney keeps what
            // quantity times that price, after MoneyDeci, fails to reproduce. Example: quantity 3
            // and money 10 pass 10/3 to UnitPriceDeci; if that returns 3.33 and MoneyDeci keeps
            // 9.99, DiffMoney is 0.01.
            if (sColName == "FactInMoney")
            {
                decimal num1 = 0;
                if (gridInputAddRow[iRow, "FactInQuantity"] != null) num1 = decimal.Parse(gridInputAddRow[iRow, "FactInQuantity"].ToString());

                decimal num2 = 0;
                if (gridInputAddRow[iRow, "FactInMoney"] != null) num2 = decimal.Parse(gridInputAddRow[iRow, "FactInMoney"].ToString());

                decimal num3 = 0;
                if (gridInputAddRow[iRow, "DiffMoney"] != null) num3 = decimal.Parse(gridInputAddRow[iRow, "DiffMoney"].ToString());

                // A zero quantity would divide by zero, so only the price is cleared and DiffMoney
                // keeps its value.
                if (num1 == 0)
                {
                    gridInputAddRow[iRow, "FactPrice"] = null;
                }
                else
                {
                    decimal fp = CommonFunction.UnitPriceDeci(num2 / num1);
                    num3 = num2 - CommonFunction.MoneyDeci(fp * num1);
                    if (fp != 0) gridInputAddRow[iRow, "FactPrice"] = fp;
                    else gridInputAddRow[iRow, "FactPrice"] = null;

                    if (num3 != 0) gridInputAddRow[iRow, "DiffMoney"] = num3;
                    else gridInputAddRow[iRow, "DiffMoney"] = null;
                }
               
            }
        }
        #endregion 检查输入数据 函数

        #region gridInput 事件处理区


        /// <summary>
        /// Fires after a cell edit. Events with an empty column name are ignored.
        /// </summary>
        private void gridInputAddRow_CellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            if (e.ColumnName != "") ChangeGridRowCol(e.Row, e.ColumnName);


        }

        #endregion gridInput 事件处理区

    }
}
