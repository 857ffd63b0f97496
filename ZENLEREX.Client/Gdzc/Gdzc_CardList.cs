/*
 * Lists fixed-asset cards in a grid inherited from FrmList, and sends toolbar clicks and shortcut
 * keys to dialogs for query, add, copy, view, delete, change, reduce, batch change and Excel
 * import. The row-based dialogs read the selected grid row together with the shared
 * BrowseRowQueryCondition or AssetCode, and add, copy and view also receive the last result table,
 * QueryReturnTable. A query or an import has to fill the grid before these actions have a row to
 * act on. Query and import both replace QueryCondition, and import also loads the grid straight
 * from the web service reply. Change, reduce and batch change first refuse cards that were added
 * in their company's current accounting period.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl.InputBox;
using ZENLEREX.Win.UserControl.InputText;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// 资产卡片列表。
	/// </summary>
	public class Gdzc_CardList : FrmList
	{
		/// <summary>
		/// The Tag strings given to these buttons in InitializeComponent are the case labels used
		/// by BaseSettoolBar_ButtonClick and SecurityOperation, and that switch has no default, so
		/// renaming a Tag quietly disables its action. toolBarButton1 to toolBarButton4 are
		/// separators.
		/// </summary>
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton CardButton;
		private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton ChangeButton;
        private System.Windows.Forms.ToolBarButton LessonButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton BatchChange;   
        private System.Windows.Forms.ToolBarButton CardImportButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Gdzc_CardList()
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
			if( disposing )
			{
				if(components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_CardList));
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.CardButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();              
            this.ChangeButton = new System.Windows.Forms.ToolBarButton();
            this.LessonButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.BatchChange = new System.Windows.Forms.ToolBarButton();
            this.CardImportButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Rows.DefaultSize = 18;
            this.gridQuery1.Size = new System.Drawing.Size(592, 233);
            this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AddButton,
            this.CopyButton,
            this.CardButton,
            this.DelButton,
            this.toolBarButton4,
            this.ChangeButton,
            this.LessonButton,
            this.BatchChange,
            this.toolBarButton1,
            this.CardImportButton,
            this.toolBarButton3,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(592, 48);
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(CTRL+F)";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张卡片(F5)";
            // 
            // CardButton
            // 
            this.CardButton.ImageIndex = 12;
            this.CardButton.Tag = "CardButton";
            this.CardButton.Text = "卡片";
            this.CardButton.ToolTipText = "浏览卡片";
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 5;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删除";
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前记录内容来新增一条记录(Ctrl+C)";
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // ChangeButton
            // 
            this.ChangeButton.ImageIndex = 13;
            this.ChangeButton.Tag = "ChangeButton";
            this.ChangeButton.Text = "变动";
            //
            // LessonButton
            // 
            this.LessonButton.ImageIndex = 14;
            this.LessonButton.Tag = "LessonButton";
            this.LessonButton.Text = "减少";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // BatchChange 
            // 
            this.BatchChange.ImageIndex = 15;
            this.BatchChange.Tag = "BatchChange";
            this.BatchChange.Text = "批量";
            this.BatchChange.ToolTipText = "批量";
            // 
            // CardImportButton 
            // 
            this.CardImportButton.ImageIndex = 16;
            this.CardImportButton.Tag = "CardImportButton";
            this.CardImportButton.Text = "导入";
            this.CardImportButton.ToolTipText = "资产卡片导入";
            //
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton3.Tag = "toolBarButton3";
            // 
            // Gdzc_CardList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "CardID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Gdzc_CardList";
            this.Name = "Gdzc_CardList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerDelOperationObjectCode = "Gdzc_CardAddnew_DeleteOperation";
            this.ServerQueryOperationObjectCode = "Gdzc_CardList_ConditionQueryOperation";
            this.ShowFormQuery = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Model_OrderStatList_Load);
            this.Activated += new System.EventHandler(this.Model_OrderStatList_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Model_OrderStatList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region 查询
        /// <summary>
        /// With bShowDialog true, the condition dialog runs first, and a null condition from it
        /// leaves the stored condition and the grid untouched. With false, QueryOperation runs
        /// again on the condition already stored, and nothing happens if none has been set yet.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog) //查询按钮操作程序
        {
            if (bShowDialog)
            {
                Gdzc_CardQc frmCustTypedQc = new Gdzc_CardQc();
                frmCustTypedQc.ShowDialog();
                if (frmCustTypedQc.QueryCondition != null) 
                {//查询
                    this.QueryCondition = frmCustTypedQc.QueryCondition;
                    
                    CommonProcess tmpCommonProcess = new CommonProcess();                    
                    tmpCommonProcess.BrowseRowData(this.TitleBar, "QueryCondition", frmCustTypedQc.TitleCondition);
                }
                else
                {
                    return;
                }
            }

            if (this.QueryCondition != null)
            {
                this.QueryOperation();
            }
        }
        #endregion


        #region  工具栏操作
        //工具栏操作
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons without a Tag are ignored. The permission check runs before dispatch, so a
            // denied Add or Copy never opens its form.
            if (e.Button.Tag == null) return;
            if (!this.SecurityOperation(sender, e.Button.Tag.ToString())) return;  //权限管理 Finished 增加权限控制
            string tag = e.Button.Tag.ToString();
            if (tag != null)
            {
                switch (tag)
                {
                    case "QueryButton":	//查询
                        this.QueryButtonOperation(true);
                        break;
                    case "RefreshButton"://刷新
                        this.QueryButtonOperation(false);
                        break;

                    case "AddButton":	//新增
                        this.AddRowOperation();//这个应该作为新增 增加新增的操作 调用另外一个表格
                        break;
                    case "CopyButton": //复制
                        // Copy opens the card form in add state (0) with Copy set, while
                        // CardButton opens it in view state (2). Both go through
                        // BrowseRowOperation and need a data row to be selected.
                        this.BrowseRowOperation(0, true); //调用复制界面  复制为新增                       
                        break;

                    case "CardButton":	//卡片
                        this.BrowseRowOperation(2, false); //调用卡片界面 
                        break;

                    case "DelButton": //删除
                        this.DeleteButtonOperation();
                        break;

                    case "ChangeButton":	//变动
                        this.ChangeButtonOperation();
                        break;

                    case "LessonButton":	//减少
                        this.LessonButtonOperation();
                        break;

                    case "BatchChange":	//批量变动
                        this.BatchChangeButtonOperation();
                        break;
                        
                    case "CardImportButton": //导入
                        this.CardImportOperation();
                        break;
                     
                    case "SysHelpButton":	//系统帮助信息
                        // Help is triggered by simulating an F1 keypress instead of being called
                        // directly.
                        SendKeys.Send("{F1}");
                        break;

                    case "ExitButton"://退出
                        this.Close();
                        break;
                }
            }
        }
        #endregion

        #region 卡片导入

        /// <summary>
        /// Gets an import condition from Gdzc_CardImport and appends the operating company and a
        /// Memo row. It reads Sheet1 of the chosen workbook into a DataImport table and sends both
        /// tables in the data set created for Gdzc_CardAddnew_CardImport. The cards returned by the
        /// service become the grid contents and QueryReturnTable.
        /// </summary>
        private void CardImportOperation()
        {

            if (this.gridQuery1.Rows.Count > this.gridQuery1.Rows.Fixed)//网格中有数据不能进行导入
            {
                MessageWindow.Show("网格中存在数据,不能进行导入操作！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            Gdzc_CardImport d = new Gdzc_CardImport();
            
            d.ShowDialog();
            if (d.QueryCondition != null)
            {
                //查询			            
                this.QueryCondition = d.QueryCondition;

                // The two extra rows go after the dialog's own rows, so those keep indices 0 and
                // 1, which the file-name lookup below relies on.
                DataRow drNew = this.QueryCondition.Tables["QueryCondition"].NewRow();
                drNew["Name"] = "CompanyID";
                drNew["Value"] = StaticVariable.OperationCompanyID.ToString();//当前的操作公司号
                drNew["FieldName"] = "CompanyID";
                drNew["DataType"] = 0;
                drNew["QueryConnectionType"] = 0;
                this.QueryCondition.Tables["QueryCondition"].Rows.Add(drNew);

                drNew = this.QueryCondition.Tables["QueryCondition"].NewRow();
                drNew["Name"] = "Memo";
                drNew["Value"] = "导入";
                drNew["DataType"] = 0;
                drNew["QueryConnectionType"] = 0;
                this.QueryCondition.Tables["QueryCondition"].Rows.Add(drNew);
            }
            else
            {
                return;//放弃
            }

            if (this.QueryCondition != null)
            {//执行导入

                DataSet dsData = new AccessDataSet().CreatInDataSet("Gdzc_CardAddnew_CardImport");
                // The table is copied because a DataTable can belong to only one DataSet, and
                // adding the original would throw while it is still part of QueryCondition.
                dsData.Tables.Add(this.QueryCondition.Tables["QueryCondition"].Copy());

                // Requires the import dialog to return at least two condition rows; the Value of
                // the second one is used as the workbook path.
                string sFileName = this.QueryCondition.Tables["QueryCondition"].Rows[1]["Value"].ToString().Trim();

                // Jet 4.0 with Excel 8.0 opens .xls workbooks. The query reads every column of the
                // worksheet named Sheet1, and by default Jet treats its first row as column
                // headers.
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFileName + ";Extended Properties=Excel 8.0;";
                string sqlString = "SELECT * FROM [Sheet1$] ";
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlString, connectionString);

                dsData.Tables.Add("DataImport");

                if (dataAdapter != null)
                {
                    try
                    {
                        // Any failure to open or read the workbook, such as a missing file or no
                        // Sheet1, is shown as the exception message and ends the import before the
                        // service is called.
                        dataAdapter.Fill(dsData.Tables["DataImport"]);
                    }
                    catch (Exception ex)
                    {
                        MessageWindow.Show(ex.Message.ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                dataAdapter = null;


                // An empty sheet also stops here, before anything is sent to the service.
                if (dsData.Tables["DataImport"].Rows.Count == 0)
                {
                    MessageWindow.Show("无业务数据,导入中止！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                DataSet dsReturnData = new DataSet();
                // On success, both the grid and QueryReturnTable are replaced by ReturnTable, and
                // its row count is reported as the number of cards imported. On failure the grid
                // keeps its earlier content, which had no data rows because of the check at the
                // start.
                if (StaticVariable.sZENLEREXWebService.Execute(dsData, ref dsReturnData))
                {
                    this.gridQuery1.DataInitialize(dsReturnData.Tables["ReturnTable"]);
                    this.QueryReturnTable = dsReturnData.Tables["ReturnTable"];

                    int iCout = dsReturnData.Tables["ReturnTable"].Rows.Count;
                    MessageWindow.Show("导入成功!导入" + iCout.ToString() + "张资产卡片!", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                else
                {
                    MessageWindow.Show("导入失败,请检查EXCEL文件！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region 通过查询条件查询需要的基础数据
        /// <summary>
        /// InitializeComponent sets ShowFormQuery to true, so this handler returns at once and the
        /// initial load is done by Model_OrderStatList_Load. When ShowFormQuery is false, the first
        /// activation opens the query dialog once. IsFirstLoad is cleared before the dialog opens,
        /// so the reactivation that follows closing it does not open it again.
        /// </summary>
        private void Model_OrderStatList_Activated(object sender, System.EventArgs e)
        {
            if (this.ShowFormQuery) return;//有查询窗口,不必发送查询命令


            if (this.IsFirstLoad)
            {
                this.Refresh();
                this.IsFirstLoad = false;
                this.QueryButtonOperation(true);
            }
        }


        /// <summary>
        /// F5 is checked against the same permission as the Add button. Ctrl+F and Ctrl+C test the
        /// Control bit of ModifierKeys, so a plain F or C keypress does nothing here.
        /// </summary>
        private void Model_OrderStatList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5://F5-新增
                    if (this.AddButton.Enabled)
                    {
                        if (!this.SecurityOperation(sender, this.AddButton.Tag.ToString())) return;  //权限管理 Finished 增加权限控制
                        this.AddRowOperation();
                    }
                    break;
                case Keys.F: //CTRL+F 查询
                    if ((((int)ModifierKeys) & ((int)Keys.Control)) != (int)Keys.Control)
                    {
                        return;
                    }
                    if (this.QueryButton.Enabled)
                    {
                        this.QueryButtonOperation(true);
                    }
                    break;

                case Keys.C://复制 ctrl+c  激活显示当前行 to 卡片
                    if ((((int)ModifierKeys) & ((int)Keys.Control)) == (int)Keys.Control
                        && this.CopyButton.Enabled)
                    {
                        if (!this.SecurityOperation(sender, this.CopyButton.Tag.ToString())) return;  //权限管理 Finished 增加权限控制
                        this.BrowseRowOperation(0, true);
                    }
                    break;
            }
        }


        /// <summary>
        /// When ShowFormQuery is true, the form opens by querying with any QueryCondition already
        /// set, without showing the condition dialog.
        /// </summary>
        private void Model_OrderStatList_Load(object sender, System.EventArgs e)
        {
            if (this.ShowFormQuery)
                this.QueryButtonOperation(false);
        }

        #endregion


        #region 本期发生的资产不能再进行变动或减少操作
        /// <summary>
        /// Returns false and warns when the selected card has CardType "1" and its KjYear and
        /// Period equal the current year and period of the card's own company. For example, a card
        /// added in period 3 of year Y cannot be changed or reduced while that company is still in
        /// Y/3, but it can be once the company moves to period 4. The company is read from the row
        /// so that the period comparison uses the card's company.
        /// </summary>
        private bool CurrentKjYearPeriod()
        {

            int iKjYear = int.Parse(this.gridQuery1[this.gridQuery1.Row, "KjYear"].ToString());
            int iPeriod = int.Parse(this.gridQuery1[this.gridQuery1.Row, "Period"].ToString());

            string sCurrentCompanyID = this.gridQuery1[this.gridQuery1.Row, "CompanyID"].ToString().Trim();//保证在当前公司内操作
            Gdzc_Common objCommon = new Gdzc_Common(sCurrentCompanyID);

            int iCurrentYear = int.Parse(objCommon.CurrentYear);
            int iCurrentPeriod = int.Parse(objCommon.CurrentPeriod);

            if (this.gridQuery1[this.gridQuery1.Row, "CardType"].ToString().Trim() == "1" //新增
                && iKjYear == iCurrentYear
                && iPeriod == iCurrentPeriod
                )
            {
                MessageWindow.Show("当前会计期间\"新增资产\",不能进行资产变动或减少！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion

        #region 新增记录
        /// <summary>
        /// Opens the card form in add state with the browse condition and the whole last result
        /// table. No row needs to be selected.
        /// </summary>
        private void AddRowOperation()
        {
            Gdzc_CardAddNew frmCardAddNew = new Gdzc_CardAddNew();

            this.UpdateBrowseRowQueryCondition();
            frmCardAddNew.QueryCondition = this.BrowseRowQueryCondition;

            frmCardAddNew.QueryData = this.QueryReturnTable;
            frmCardAddNew.OperationState = 0;//0 新增 1 修改 2 查看 在查看状态下对ButtonSave_Click函数不进行操作
            frmCardAddNew.ShowDialog();
        }
        #endregion

        #region 批量变动
        /// <summary>
        /// Collects every CardID first, then checks the grid rows from the first data row up to the
        /// first row whose key column is null or "0". Every row checked must have the first row's
        /// CompanyID, must not be reduced (ReduceFlag "True"), and must not be an added card of
        /// that company's current period. For example, rows with companies A, A, B stop at the
        /// third row with the different-company message. The batch dialog opens only when every
        /// checked row passes.
        /// </summary>
        private void BatchChangeButtonOperation()
        {
            string sKjYear = "";
            string sPeriod = "";

            DataTable dtCardID = this.GetCardIDTable();
            if (dtCardID == null || dtCardID.Rows.Count == 0)
            {
                MessageWindow.Show("没有数据,不能批量变动！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //验证是否同一个公司ID
            string sCompanyID = this.gridQuery1.Rows[this.gridQuery1.Rows.Fixed]["CompanyID"].ToString().Trim();

            Gdzc_Common objCommon = new Gdzc_Common(sCompanyID);

            for (int iScanRow = this.gridQuery1.Rows.Fixed; iScanRow < this.gridQuery1.Rows.Count; iScanRow++)
            {
                if (this.gridQuery1[iScanRow, this.BrowseQueryConditionColmnsCode] == null ||
                    this.gridQuery1[iScanRow, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0")//网格中的空格不进行检查
                {
                    break;//一般该行的数据已经为空,所以循环可以中止了
                }
                if (sCompanyID != this.gridQuery1[iScanRow, "CompanyID"].ToString().Trim())
                {
                    MessageWindow.Show("存在不同公司的卡片不能进行批量变动！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (this.gridQuery1[iScanRow, "ReduceFlag"] != null
                    && this.gridQuery1[iScanRow, "ReduceFlag"].ToString().Trim() == "True")//已减少的资产
                {
                    MessageWindow.Show("卡片中存在已减少的资产,不能进行批量变动！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // If a row's KjYear or Period is null, the values from the previous checked row
                // are kept for the comparison below.
                if (this.gridQuery1[iScanRow, "KjYear"] != null && this.gridQuery1[iScanRow, "Period"] != null)
                {
                    sKjYear = this.gridQuery1[iScanRow, "KjYear"].ToString().Trim();
                    sPeriod = this.gridQuery1[iScanRow, "Period"].ToString().Trim();
                }

                if (this.gridQuery1[iScanRow, "CardType"] != null && this.gridQuery1[iScanRow, "CardType"].ToString().Trim() == "1"  //新增
                    && objCommon.CurrentYear.Trim() == sKjYear
                    && objCommon.CurrentPeriod.Trim() == sPeriod
                    )
                {
                    MessageWindow.Show("卡片中存在新增资产,不能进行批量变动！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            Gdzc_BatchAssetChange BatchAssetChange = new Gdzc_BatchAssetChange();//批量变动
            BatchAssetChange.CardIDTable = dtCardID.Copy();
            BatchAssetChange.ShowDialog();
        }
        #endregion

        #region 返回表格中的CardID列

        /// <summary>
        /// Builds a one-column table named CardID whose Value column holds each data row's trimmed
        /// CardID. Rows with a null CardID are skipped, and an empty grid gives an empty table, not
        /// null. It scans every row, unlike the batch check, which stops at the first blank key.
        /// </summary>
        private DataTable GetCardIDTable()
        {

            DataTable dtCardID = new DataTable("CardID");
            dtCardID.Columns.Add("Value");

            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)//网格中没有数据
            {
                return dtCardID;
            }

            DataRow drNew;
            for (int iScanRow = this.gridQuery1.Rows.Fixed; iScanRow < this.gridQuery1.Rows.Count; iScanRow++)
            {
                if (this.gridQuery1.Rows[iScanRow]["CardID"] != null)
                {
                    drNew = dtCardID.NewRow();
                    drNew["Value"] = this.gridQuery1.Rows[iScanRow]["CardID"].ToString().Trim();
                    dtCardID.Rows.Add(drNew);
                }
            }

            return dtCardID;
        }

        #endregion

        #region 资产变动
        /// <summary>
        /// The change dialog receives only the AssetCode. When a fixed row is selected the method
        /// returns silently, while a card added in the current period is refused with a message.
        /// </summary>
        private void ChangeButtonOperation()
        {
            if (this.gridQuery1.Row < this.gridQuery1.Rows.Fixed) return;//网格中的固定列不参加操作
            if (!this.CurrentKjYearPeriod()) return;
            Gdzc_AssetChange frmAssetChange = new Gdzc_AssetChange();

            frmAssetChange.AssetCode = this.gridQuery1[this.gridQuery1.Row, "AssetCode"].ToString();

            frmAssetChange.BrowIn = true;

            frmAssetChange.ShowDialog();
        }

		#endregion

        #region 资产减少
        /// <summary>
        /// Uses the same guards and the same AssetCode hand-off as ChangeButtonOperation, but opens
        /// the asset reduction dialog.
        /// </summary>
        private void LessonButtonOperation()
        {
            if (this.gridQuery1.Row < this.gridQuery1.Rows.Fixed) return;//网格中的固定列不参加操作
            if (!this.CurrentKjYearPeriod()) return;
            Gdzc_AssetLesson frmAssetLesson = new Gdzc_AssetLesson();

            frmAssetLesson.AssetCode = this.gridQuery1[this.gridQuery1.Row, "AssetCode"].ToString();
            frmAssetLesson.BrowIn = true;
        
            frmAssetLesson.ShowDialog();
           
        }
        #endregion

        #region 删除
        /// <summary>
        /// Reaches the inherited DeleteOperation only for a selected row whose key column, CardID
        /// per BrowseQueryConditionColmnsCode, is non-null and not "0". For example, with one fixed
        /// row, a selected Row 0 returns early, and so does a blank trailing row whose CardID is
        /// null.
        /// </summary>
        private void DeleteButtonOperation()
        {
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed) return;

            //通过归档号 排除删除方向键下移动或用鼠标移到尾行空记录上的情况
            if (this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)
            {
                return;
            }

            //防止当前选择行为空记录而将整个表格清空的情况
            if (this.gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode ] == null ||
                this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim()=="0")
            {
                return;
            }
            this.DeleteOperation();
        }
		#endregion

        #region 卡片
        //卡片按钮
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // Header rows and rows past the grid's end are never opened.
            if (this.gridQuery1.Row < this.gridQuery1.Rows.Fixed ||
                this.gridQuery1.Row >= this.gridQuery1.Rows.Count) return;

            this.UpdateBrowseRowQueryCondition();

            Gdzc_CardAddNew frmCardAddNew = new Gdzc_CardAddNew();

            
            frmCardAddNew.Copy = Copy;//表示"复制"操作

            frmCardAddNew.QueryCondition = this.BrowseRowQueryCondition;
            // OperationState uses the values noted in AddRowOperation: copy passes 0 with Copy
            // true, and view passes 2.
            frmCardAddNew.OperationState = OperationState;
            // The sSortCode set below is the first two characters of the trimmed AssetCode; for
            // example, an AssetCode starting with 0105 gives 01.
            frmCardAddNew.QueryData = this.QueryReturnTable;


            //为下面的步骤赋值
            frmCardAddNew.sSortCode = this.gridQuery1[this.gridQuery1.Row, "AssetCode"].ToString().Trim().Substring(0, 2);
            frmCardAddNew.ShowDialog();
        }
        #endregion 卡片

        /// <summary>
        /// A double-click opens the selected card in view state, the same as the Card button.
        /// </summary>
        private void gridQuery1_DoubleClick(object sender, EventArgs e)
        {
            this.BrowseRowOperation(2, false);
        }

        #region 操作许可 增加:删除:修改:查看
        /// <summary>
        /// Only Add and Copy are checked, both against the Gdzc_CardAddnew_Edit right. Every other
        /// tag, and an empty tag, passes without a check.
        /// </summary>
        private bool SecurityOperation(object sender, string KeyString)
        {
            if (KeyString == "") return true;
            string tagSecurity = "Gdzc_CardAddnew_Edit";
            switch (KeyString)
            {
                case "CopyButton":
                case "AddButton":                   
                    return CommonFunction.Security(tagSecurity);
                    
            }
            return true;
        }
        #endregion

	}
}
