/*
 * Lists product inspection records in a grid and opens per-record forms from toolbar buttons,
 * double-click and shortcut keys. Clicks and keys are routed by button Tag through
 * SecurityOperation, which gates only adding and copying, and then to one operation method.
 * Searches run through the inherited QueryOperation with the condition collected by
 * Qc_ProductCheckQc, and the stored QueryCondition lets a refresh repeat the last search.
 * Row-based operations first reject an empty grid, a header selection or a missing ID. Recheck and
 * review then ask the server about the selected ID before choosing which record and mode to open.
 * Every bill form opens modally when there is no MDI parent, and as an MDI child otherwise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// Summary description for Qc_ProductCheckList.
	/// </summary>
	public 	class Qc_ProductCheckList : ZENLEREX.Win.Frm.FrmList
	{
		/// <summary>
		/// Buttons are matched by their Tag strings in BaseSettoolBar_ButtonClick and
		/// SecurityOperation, so each Tag must stay equal to its case label; toolBarButton1, 4 and
		/// 5 are separators with no Tag.
		/// </summary>
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton RepeatButton;
		private System.Windows.Forms.ToolBarButton DisposeButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.ComponentModel.IContainer components = null;

		public Qc_ProductCheckList()
		{
			//
			// Required for Windows Form Designer support
			//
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Qc_ProductCheckList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.RepeatButton = new System.Windows.Forms.ToolBarButton();
            this.DisposeButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            this.gridQuery1.Size = new System.Drawing.Size(536, 205);
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton1,
            this.RepeatButton,
            this.DisposeButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(784, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(536, 62);
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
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
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RepeatButton
            // 
            this.RepeatButton.ImageIndex = 13;
            this.RepeatButton.Tag = "RepeatButton";
            this.RepeatButton.Text = "复检";
            // 
            // DisposeButton
            // 
            this.DisposeButton.ImageIndex = 12;
            this.DisposeButton.Tag = "DisposeButton";
            this.DisposeButton.Text = "评审";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Qc_ProductCheckList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ProductCheckMainID";
            this.ClientSize = new System.Drawing.Size(536, 309);
            this.InputControlsStylesCode = "Qc_ProductCheckList";
            this.Name = "Qc_ProductCheckList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Qc_ProductCheck_ConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Qc_ProductCheckList_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Qc_ProductCheckList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
		#endregion

        #region 新增一条检验单
        /// <summary>
        /// Opens an empty bill for a new inspection record and needs no selected row.
        /// BrowseRowQueryCondition and QueryReturnTable are still handed over, and
        /// UpdateBrowseRowQueryCondition runs before the condition is read. OperationState 0 is the
        /// same value the copy path uses.
        /// </summary>
        private void AddRowOperation()
        {
            //获得浏览条件
            this.UpdateBrowseRowQueryCondition();

            Qc_ProductCheckBill Qc_ProductCheckBill = new Qc_ProductCheckBill();

            Qc_ProductCheckBill.QueryCondition = BrowseRowQueryCondition;		// QueryCondition
            Qc_ProductCheckBill.QueryData = QueryReturnTable;
            Qc_ProductCheckBill.OperationState = 0;

            // Without an MDI parent the bill is modal, and this call returns only when the bill
            // closes; inside an MDI frame Show returns at once and the list stays usable beside
            // the bill.
            if (this.MdiParent == null)
            {
                Qc_ProductCheckBill.ShowDialog();
            }
            else
            {
                Qc_ProductCheckBill.MdiParent = this.MdiParent;
                Qc_ProductCheckBill.Show();
            }
        }
        #endregion

        #region 浏览选中的生产检验单据
        /// <summary>
        /// Opens the selected record in a bill form. OperationState and Copy come from the caller:
        /// 2/false for browse (double-click or BrowseButton) and 0/true for copy (CopyButton or
        /// Ctrl+C).
        /// </summary>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // No data rows exist when Count equals Fixed, and Row equal to Fixed-1 is the last
            // header row. With one fixed row, Count 1 means an empty grid and Row 0 means the
            // header is selected; both cases return without opening anything.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
                return;

            // A null or "0" in the key column, ProductCheckMainID as set in InitializeComponent,
            // counts as no record, so nothing opens.
            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0")
                return;

            //获得浏览条件
            this.UpdateBrowseRowQueryCondition();

            Qc_ProductCheckBill Qc_ProductCheckBill = new Qc_ProductCheckBill();
            Qc_ProductCheckBill.Copy = Copy;
            Qc_ProductCheckBill.QueryCondition = BrowseRowQueryCondition;
            Qc_ProductCheckBill.OperationState = OperationState;
            Qc_ProductCheckBill.QueryData = QueryReturnTable;
            if (this.MdiParent == null)
            {
                Qc_ProductCheckBill.ShowDialog();
            }
        
            else
            {
                Qc_ProductCheckBill.MdiParent = this.MdiParent;
                Qc_ProductCheckBill.Show();
            }
        }
        #endregion

        #region 输入查询条件并显示符合条件的记录
        /// <summary>
        /// With bShowDialog true, asks for a new condition through Qc_ProductCheckQc and queries
        /// with it. With false (RefreshButton), reruns QueryOperation with the stored
        /// QueryCondition, and runs no query if none has been stored yet. Either way, BillCount
        /// ends up showing QueryReturnTable's row count, or 0 when it is null.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            //输入查询条件
            if (bShowDialog)
            {
                Qc_ProductCheckQc Qc_ProductCheckQc = new Qc_ProductCheckQc();
                // ShowDialog blocks until the condition dialog closes, so its QueryCondition is
                // read only after the user is done. A null condition leaves the stored condition,
                // the title text and the grid as they were.
                Qc_ProductCheckQc.ShowDialog();

                //判断是否需要取数，保存查询条件
                if (Qc_ProductCheckQc.QueryCondition != null)
                {
                    //保留查询条件
                    this.QueryCondition = Qc_ProductCheckQc.QueryCondition;

                    //显示备注栏。
                    ZENLEREX.Win.Frm.CommonProcess CommonProcess = new ZENLEREX.Win.Frm.CommonProcess();
                    CommonProcess.BrowseRowData(this.TitleBar, "QueryCondition", Qc_ProductCheckQc.TitleCondition);

                    //显示记录
                    if (this.QueryCondition != null)
                        this.QueryOperation();
                }
            }

            //显示记录
            else if (this.QueryCondition != null)
                this.QueryOperation();

            // FindControl looks the label up by name, so TitleBar must contain a control called
            // BillCount; the count is rewritten even when no query ran.
            ZENLEREX.Win.Common.CommonFunction.FindControl(this.TitleBar, "BillCount").Text =
            QueryReturnTable == null ? "0" : QueryReturnTable.Rows.Count.ToString();
        }
        #endregion

        #region 方法

        private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
        {
            BrowseRowOperation(2, false);
        }

        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons without a Tag, such as the separators, stop here.
            if (e.Button.Tag == null)
                return;

            // The permission check runs before dispatch; when it returns false, this method
            // cancels the action without showing a message of its own.
            if (SecurityOperation(sender, e.Button.Tag.ToString()) == false)
                return;

            switch (e.Button.Tag.ToString())
            {
                case "CopyButton":
                    this.BrowseRowOperation(0, true);		//复制
                    break;

                case "AddButton":
                    this.AddRowOperation();						//新增加
                    break;
                case "RepeatButton":		//复检
                    this.RepeatOperation();
                    break;
                case "DisposeButton":		//评审
                    this.DisposeOperation();
                    break;
                case "BrowseButton":
                    //浏览选中产品检验单据
                    BrowseRowOperation(2, false);
                    break;
                case "RefreshButton":
                    this.QueryButtonOperation(false);
                    break;
                case "SysHelpButton":
                    // Help is raised by sending an F1 keystroke to the focused control rather than
                    // by opening help directly.
                    SendKeys.Send("{F1}");
                    break;

                case "ExitButton":
                    //退出
                    this.Close();
                    break;

                case "QueryButton":
                    this.QueryButtonOperation(true);
                    break;
            }

        }

        /// <summary>
        /// Shortcut keys mirror toolbar buttons: F5 adds, Ctrl+F opens the condition dialog while
        /// BrowseButton is enabled, and Ctrl+C copies. Add and copy also require their button to be
        /// enabled and pass the same permission check as a click.
        /// </summary>
        private void Qc_ProductCheckList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.F5:
                    if (AddButton.Enabled)
                    {
                        if (SecurityOperation(sender, AddButton.Tag.ToString()) == false)
                            return;

                        AddRowOperation();
                    }
                    break;
                case System.Windows.Forms.Keys.F:
                    // Control.ModifierKeys reads the live modifier state, so F or C pressed alone
                    // falls through with no action.
                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
                        if (BrowseButton.Enabled)
                            QueryButtonOperation(true);
                    break;

                case System.Windows.Forms.Keys.C:
                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
                        if (this.CopyButton.Enabled)
                        {
                            //检查是否存在复制权限
                            if (SecurityOperation(sender, CopyButton.Tag.ToString()) == false)
                                return;

                            this.BrowseRowOperation(0, true);
                        }

                    break;

                default:
                    break;
            }

        }

        #region 复检
        /// <summary>
        /// Starts a recheck of the selected record. The server operation
        /// Qc_ProductCheck_RepeatCheck receives a one-row Name/Value table holding the selected
        /// ProductCheckMainID and answers in table RepeatCheck. The first row of that table decides
        /// whether a new recheck bill is created or an existing one is opened.
        /// </summary>
        private void RepeatOperation()
        {
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
                return;

            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0")
                return;
            //复检检查
            System.Data.DataSet ReturnData = null;
            System.Data.DataSet sendData = null;
            // The request table is named QueryCondition, has string columns Name and Value, and
            // holds one row per condition; for example, selected ID 15 gives the row
            // (ProductCheckMainID, 15).
            System.Data.DataTable Table_QueryCondition = new System.Data.DataTable("QueryCondition");
            Table_QueryCondition.Columns.Add("Name", System.Type.GetType("System.String"));
            Table_QueryCondition.Columns.Add("Value", System.Type.GetType("System.String"));
            Table_QueryCondition.Rows.Add(new object[2] { "ProductCheckMainID", gridQuery1.Rows[gridQuery1.Row]["ProductCheckMainID"].ToString() });
            //从中间层取数

            ZENLEREX.Win.Common.AccessDataSet AccessDataSet = new ZENLEREX.Win.Common.AccessDataSet();
            sendData = AccessDataSet.CreatInDataSet("Qc_ProductCheck_RepeatCheck");
            sendData.Tables.Add(Table_QueryCondition);
            // Execute fills ReturnData through ref; on false, the code expects the reason in row 0
            // of ReturnData's Exception table.
            if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(sendData, ref ReturnData))
            {
                // A missing RepeatCheck table, or one with no rows, ends the method without
                // opening anything or showing a message.
                if (ReturnData.Tables["RepeatCheck"] != null)
                    if (ReturnData.Tables["RepeatCheck"].Rows.Count > 0)
                    {
                        // RepeatFlag "0" builds a new bill from the selected record, with Copy and
                        // IsRepeat true and OperationState 0. Any other value, including blank,
                        // goes to the else branch.
                        if (ReturnData.Tables["RepeatCheck"].Rows[0]["RepeatFlag"].ToString().Trim() == "0")//新单直接复检
                        {
                            //获得浏览条件
                            this.UpdateBrowseRowQueryCondition();
                            Qc_ProductCheckBill RawCheckBill = new Qc_ProductCheckBill();
                            RawCheckBill.IsRepeat = true;
                            RawCheckBill.Copy = true;
                            RawCheckBill.QueryCondition = BrowseRowQueryCondition;
                            RawCheckBill.OperationState = 0;
                            if (this.MdiParent == null)
                            {
                                RawCheckBill.ShowDialog();
                            }
                            else
                            {
                                RawCheckBill.MdiParent = this.MdiParent;
                                RawCheckBill.Show();
                            }
                        }
                        else//打开已存在单据进行编辑
                        {
                            //获得浏览条件
                            this.UpdateBrowseRowQueryCondition();
                            Qc_ProductCheckBill RawCheckBill = new Qc_ProductCheckBill();
                            RawCheckBill.Copy = false;
                            // Points the condition's first row at the ID the server returned, so
                            // the bill loads that record and not the selected one; for example,
                            // selected 15 and returned 22 opens record 22 with OperationState 2.
                            BrowseRowQueryCondition.Rows[0]["Value"] = ReturnData.Tables["RepeatCheck"].Rows[0]["ProductCheckMainID"].ToString().Trim();
                            RawCheckBill.QueryCondition = BrowseRowQueryCondition;
                            RawCheckBill.OperationState = 2;
                            RawCheckBill.QueryData = QueryReturnTable;
                            if (this.MdiParent == null)
                            {
                                RawCheckBill.ShowDialog();
                            }
                            else
                            {
                                RawCheckBill.MdiParent = this.MdiParent;
                                RawCheckBill.Show();
                            }
                        }
                    }
            }
            else
            {
                string ErrorString = ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim();

                ZENLEREX.Win.Common.MessageWindow.Show(ErrorString, ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (Table_QueryCondition != null)
                    Table_QueryCondition.Dispose();
                if (ReturnData != null)
                    ReturnData.Dispose();
                if (sendData != null)
                    sendData.Dispose();
            }

        }
        #endregion

        #region 评审
        /// <summary>
        /// Opens the rejection disposal bill for the selected inspection record. The request has
        /// the same shape as in RepeatOperation but uses operation Qc_ProductCheck_DisposeCheck and
        /// answer table DisposeCheck, whose first-row IsDispose value picks the mode.
        /// </summary>
        private void DisposeOperation()
        {
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
                return;

            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0")
                return;
            System.Data.DataSet ReturnData = null;
            System.Data.DataSet sendData = null;
            System.Data.DataTable Table_QueryCondition = new System.Data.DataTable("QueryCondition");
            Table_QueryCondition.Columns.Add("Name", System.Type.GetType("System.String"));
            Table_QueryCondition.Columns.Add("Value", System.Type.GetType("System.String"));
            Table_QueryCondition.Rows.Add(new object[2] { "ProductCheckMainID", gridQuery1.Rows[gridQuery1.Row]["ProductCheckMainID"].ToString() });
            //从中间层取数
            ZENLEREX.Win.Common.AccessDataSet AccessDataSet = new ZENLEREX.Win.Common.AccessDataSet();
            sendData = AccessDataSet.CreatInDataSet("Qc_ProductCheck_DisposeCheck");
            sendData.Tables.Add(Table_QueryCondition);
            if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(sendData, ref ReturnData))
            {
                if (ReturnData.Tables["DisposeCheck"] != null)
                    if (ReturnData.Tables["DisposeCheck"].Rows.Count > 0)
                    {
                        // The four ifs compare the same trimmed IsDispose, so at most one opens a
                        // form, and values other than 0 to 3 open none. Values 0 and 2 open with
                        // Copy true and OperationState 0; values 1 and 3 open with Copy false and
                        // OperationState 2. Only 0 keeps the selected row's condition; 1, 2 and 3
                        // replace its value with the server's ProductCheckMainID.
                        if (ReturnData.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "0")//新评审直接提交
                        {
                            //获得浏览条件
                            this.UpdateBrowseRowQueryCondition();
                            Qc_ProductRejectDisposalBill Qc_ProductRejectDisposalBill = new Qc_ProductRejectDisposalBill();
                            Qc_ProductRejectDisposalBill.Copy = true;
                            Qc_ProductRejectDisposalBill.QueryCondition = BrowseRowQueryCondition;
                            Qc_ProductRejectDisposalBill.OperationState = 0;
                            if (this.MdiParent == null)
                            {
                                Qc_ProductRejectDisposalBill.ShowDialog();
                            }
                            else
                            {
                                Qc_ProductRejectDisposalBill.MdiParent = this.MdiParent;
                                Qc_ProductRejectDisposalBill.Show();
                            }
                        }
                        if (ReturnData.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "1")//打开已提交单据进行编辑
                        {
                            //获得浏览条件
                            this.UpdateBrowseRowQueryCondition();
                            Qc_ProductRejectDisposalBill Qc_ProductRejectDisposalBill = new Qc_ProductRejectDisposalBill();
                            Qc_ProductRejectDisposalBill.Copy = false;
                            BrowseRowQueryCondition.Rows[0]["Value"] = ReturnData.Tables["DisposeCheck"].Rows[0]["ProductCheckMainID"].ToString().Trim();
                            Qc_ProductRejectDisposalBill.QueryCondition = BrowseRowQueryCondition;
                            Qc_ProductRejectDisposalBill.OperationState = 2;
                            if (this.MdiParent == null)
                            {
                                Qc_ProductRejectDisposalBill.ShowDialog();
                            }
                            else
                            {
                                Qc_ProductRejectDisposalBill.MdiParent = this.MdiParent;
                                Qc_ProductRejectDisposalBill.Show();
                            }
                        }
                        // Uses the same Copy/OperationState pair as CopyButton, but the source is
                        // the server-returned ID instead of the selected row.
                        if (ReturnData.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "2")//打开已审核单据进行修改
                        {
                            //获得浏览条件
                            this.UpdateBrowseRowQueryCondition();
                            Qc_ProductRejectDisposalBill Qc_ProductRejectDisposalBill = new Qc_ProductRejectDisposalBill();
                            Qc_ProductRejectDisposalBill.Copy = true;
                            BrowseRowQueryCondition.Rows[0]["Value"] = ReturnData.Tables["DisposeCheck"].Rows[0]["ProductCheckMainID"].ToString().Trim();
                            Qc_ProductRejectDisposalBill.QueryCondition = BrowseRowQueryCondition;
                            Qc_ProductRejectDisposalBill.OperationState = 0;
                            if (this.MdiParent == null)
                            {
                                Qc_ProductRejectDisposalBill.ShowDialog();
                            }
                            else
                            {
                                Qc_ProductRejectDisposalBill.MdiParent = this.MdiParent;
                                Qc_ProductRejectDisposalBill.Show();
                            }
                        }
                        if (ReturnData.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "3")//打开已处置单据进行修改
                        {
                            //获得浏览条件
                            this.UpdateBrowseRowQueryCondition();
                            Qc_ProductRejectDisposalBill Qc_ProductRejectDisposalBill = new Qc_ProductRejectDisposalBill();
                            Qc_ProductRejectDisposalBill.Copy = false;
                            BrowseRowQueryCondition.Rows[0]["Value"] = ReturnData.Tables["DisposeCheck"].Rows[0]["ProductCheckMainID"].ToString().Trim();
                            Qc_ProductRejectDisposalBill.QueryCondition = BrowseRowQueryCondition;
                            Qc_ProductRejectDisposalBill.OperationState = 2;
                            if (this.MdiParent == null)
                            {
                                Qc_ProductRejectDisposalBill.ShowDialog();
                            }
                            else
                            {
                                Qc_ProductRejectDisposalBill.MdiParent = this.MdiParent;
                                Qc_ProductRejectDisposalBill.Show();
                            }
                        }
                    }
            }
            else
            {
                string ErrorString = ReturnData.Tables["Exception"].Rows[0]["Message"].ToString().Trim();

                ZENLEREX.Win.Common.MessageWindow.Show(ErrorString, ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (Table_QueryCondition != null)
                    Table_QueryCondition.Dispose();
                if (ReturnData != null)
                    ReturnData.Dispose();
                if (sendData != null)
                    sendData.Dispose();

            }

        }
        #endregion


        #endregion

        #region 检查权限操作
        /// <summary>
        /// Returns whether the current user may perform the action behind a button Tag. Only
        /// CopyButton and AddButton are checked, both against the single key Qc_ProductCheck_Edit
        /// through CommonFunction.Security. Null, empty and all other tags pass, so recheck,
        /// review, browse and query are never blocked here.
        /// </summary>
        private bool SecurityOperation(object sender, string KeyString)
        {
            //加载权限设置，因为在窗体加载时工作台权限还没有下发下来，所以在这里增加权限设置
            if (KeyString == null || KeyString == "")
                return true;

            string securityKey = "Qc_ProductCheck_Edit";
            switch (KeyString)
            {
                case "CopyButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(securityKey);
                case "AddButton":
                    //检查是否有编辑权限
                    return ZENLEREX.Win.Common.CommonFunction.Security(securityKey);
                default:
                    return true;
            }

        }

        #endregion

        /// <summary>
        /// Shows the row count in BillCount when the form loads, or 0 while QueryReturnTable is
        /// still null.
        /// </summary>
        private void Qc_ProductCheckList_Load(object sender, System.EventArgs e)
        {
            //加载记录数
            ZENLEREX.Win.Common.CommonFunction.FindControl(TitleBar, "BillCount").Text =
                QueryReturnTable == null ? "0" : QueryReturnTable.Rows.Count.ToString();
        }
    }
}
