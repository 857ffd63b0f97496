/*
 * Shows the results of a server-side stock check query in a grid, and opens detail bill forms for
 * the selected row. Toolbar clicks and shortcut keys pass a permission check, then dispatch to
 * add, browse or copy, query or refresh, repeat-check and review operations. Repeat-check and
 * review first ask the web service about the row's StockCheckMainID. The answer decides whether
 * the follow-up bill opens as a new copy or as an existing record. Each opening path calls
 * UpdateBrowseRowQueryCondition first, so BrowseRowQueryCondition matches the current row. Child
 * forms join the MDI parent when there is one and are modal otherwise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Qc
{
    //二次检验单表
    public class Qc_StockCheckList : ZENLEREX.Win.Frm.FrmList
    {

        /// <summary>
        /// Buttons are told apart by their Tag strings, which must match the cases in
        /// BaseSettoolBar_ButtonClick and SecurityOperation; the Text values are the captions
        /// shown.
        /// </summary>
        private ToolBarButton AddButton;
        private ToolBarButton ExitButton;
        private ToolBarButton CopyButton;
        private ToolBarButton RefreshButton;
        private ToolBarButton SysHelpButton;
        /// <summary>
        /// toolBarButton5, toolBarButton4 and toolBarButton1 are separators with no Tag, so the
        /// click handler ignores them.
        /// </summary>
        private ToolBarButton toolBarButton5;
        private ToolBarButton toolBarButton4;
        private ToolBarButton BrowseButton;
        private ToolBarButton QueryButton;
        private ToolBarButton toolBarButton1;
        private ToolBarButton RepeatButton;
        private ToolBarButton DisposeButton;

        private System.ComponentModel.IContainer components = null;

        public Qc_StockCheckList()
        {
            InitializeComponent();

       }

       /// <summary>
       /// Releases the designer container before the base form cleans up its own controls.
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

     /// <summary>
     /// Sets the toolbar order and Tags. It names the grid column used as the row key
     /// (StockCheckMainID), the server query object (Qc_StockCheck_ConditionQuery) and the returned
     /// table name. It wires double-click, toolbar, key and load events.
     /// </summary>
     private void InitializeComponent()
     {
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Qc_StockCheckList));
         this.CopyButton = new System.Windows.Forms.ToolBarButton();
         this.AddButton = new System.Windows.Forms.ToolBarButton();
         this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
         this.RefreshButton = new System.Windows.Forms.ToolBarButton();
         this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
         this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
         this.ExitButton = new System.Windows.Forms.ToolBarButton();
         this.BrowseButton = new System.Windows.Forms.ToolBarButton();
         this.QueryButton = new System.Windows.Forms.ToolBarButton();
         this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
         this.RepeatButton = new System.Windows.Forms.ToolBarButton();
         this.DisposeButton = new System.Windows.Forms.ToolBarButton();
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
         this.toolBarBase.Size = new System.Drawing.Size(1008, 43);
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
         // toolBarButton5
         // 
         this.toolBarButton5.Pushed = true;
         this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
         // Qc_StockCheckList
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
         this.BrowseQueryConditionColmnsCode = "StockCheckMainID";
         this.ClientSize = new System.Drawing.Size(536, 309);
         this.InputControlsStylesCode = "Qc_StockCheckList";
         this.Name = "Qc_StockCheckList";
         this.QueryReturnTableName = "ReturnTable";
         this.ServerQueryOperationObjectCode = "Qc_StockCheck_ConditionQuery";
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
         this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Qc_StockCheckList_KeyDown);
         this.Load += new System.EventHandler(this.Qc_StockCheckList_Load);
         ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

     }

        /// <summary>
        /// Writes the number of result rows into the TitleBar's BillCount control, showing "0" when
        /// no query has produced a table yet.
        /// </summary>
        private void Qc_StockCheckList_Load(object sender, System.EventArgs e)
        {
            //赋值单据数
            CommonFunction.FindControl(TitleBar, "BillCount").Text = QueryReturnTable == null ? "0" : QueryReturnTable.Rows.Count.ToString();
        }

        /// <summary>
        /// Opens a blank stock check bill in state 0. It passes the full result table as QueryData
        /// and needs no selected row.
        /// </summary>
        private void AddRowOperation()
        {
            UpdateBrowseRowQueryCondition();

            Qc_StockCheckBill sBill = new Qc_StockCheckBill();
            sBill.QueryCondition = BrowseRowQueryCondition;
            sBill.QueryData = QueryReturnTable;
            sBill.OperationState = 0;
            if (MdiParent != null)
            {
                sBill.MdiParent = this.MdiParent;
                sBill.Show();
            }
            else
            {
                sBill.ShowDialog();
            }
        }

        /// <summary>
        /// OperationState and Copy are forwarded to the bill form; callers pass (2, false) to
        /// browse and (0, true) to copy.
        /// </summary>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // Returns when the grid has only fixed rows, or when the cursor sits on the last fixed
            // row. For example, with Fixed = 1 and Count = 1 there is no data row.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;
            // A null or "0" key means the row has no saved bill to open.
            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0") return;
            // Refreshes the shared condition so the child form receives the current row's key.
            UpdateBrowseRowQueryCondition();
            // Rows with BillCode "1521" open a stock check bill with the caller's state and copy
            // flag, plus the full result table as QueryData.
            if (gridQuery1[gridQuery1.Row, "BillCode"].ToString().Trim() == "1521")
            {
                Qc_StockCheckBill sBill = new Qc_StockCheckBill();
                sBill.Copy = Copy;
                sBill.QueryCondition = BrowseRowQueryCondition;
                sBill.OperationState = OperationState;
                sBill.QueryData = QueryReturnTable;
                if (MdiParent != null)
                {
                    sBill.MdiParent = this.MdiParent;
                    sBill.Show();
                }
                else
                {
                    sBill.ShowDialog();
                }
            }
            else if (gridQuery1[gridQuery1.Row, "BillCode"].ToString().Trim() == "1522")
            {
                // Rows with BillCode "1522" open a repeat-check bill fixed to state 2 without
                // copying, whatever the arguments were. Rows with any other code open nothing.
                Qc_RepeatStockCheckBill sBill = new Qc_RepeatStockCheckBill();
                sBill.Copy = false;
                sBill.QueryCondition = BrowseRowQueryCondition;
                sBill.OperationState = 2;
                if (MdiParent != null)
                {
                    sBill.MdiParent = this.MdiParent;
                    sBill.Show();
                }
                else
                {
                    sBill.ShowDialog();
                }
            }
        }

        /// <summary>
        /// With bShowDialog true it asks for a new condition. With false it reruns the stored
        /// QueryCondition, which is how Refresh works, and does nothing if no query has been set.
        /// The bill count is updated on both paths.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog)
            {
                Qc_StockCheckQc f = new Qc_StockCheckQc();
                f.ShowDialog();
                // A null condition means the dialog returned none, so the previous query and title
                // text are kept.
                if (f.QueryCondition != null)
                {
                    QueryCondition = f.QueryCondition;
                    CommonProcess o = new CommonProcess();
                    // Shows the dialog's readable condition text in the TitleBar's QueryCondition
                    // control.
                    o.BrowseRowData(TitleBar, "QueryCondition", f.TitleCondition);
                    if(QueryCondition != null)
                        QueryOperation();
                }
            }
            else
            {
                if(QueryCondition != null)
                    QueryOperation();
            }

            //赋值单据数
            CommonFunction.FindControl(TitleBar, "BillCount").Text = QueryReturnTable == null ? "0" : QueryReturnTable.Rows.Count.ToString();
        }

        /// <summary>
        /// Asks the server whether the selected check already has a repeat-check bill, then opens
        /// one either as a new copy or as the existing record.
        /// </summary>
        private void RepeatOperation()
        {
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;
            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0") return;

            // The request carries a one-row Name/Value table named QueryCondition that holds the
            // selected row's StockCheckMainID.
            System.Data.DataTable RepeatCheckCondition = new System.Data.DataTable("QueryCondition");
            RepeatCheckCondition.Columns.Add("Name", System.Type.GetType("System.String"));
            RepeatCheckCondition.Columns.Add("Value", System.Type.GetType("System.String"));
            RepeatCheckCondition.Rows.Add(new object[] { "StockCheckMainID", gridQuery1.Rows[gridQuery1.Row]["StockCheckMainID"].ToString(), });

            AccessDataSet o1 = new AccessDataSet();
            // The request DataSet is created for the server operation Qc_StockCheck_RepeatCheck,
            // and the condition table is attached to it.
            DataSet RepeatCheckBrowseRowData = o1.CreatInDataSet("Qc_StockCheck_RepeatCheck");
            RepeatCheckBrowseRowData.Tables.Add(RepeatCheckCondition);

            DataSet Data = new DataSet();
            // Execute fills Data by reference. On false, Data is read for an Exception table
            // holding the server message.
            if (StaticVariable.sZENLEREXWebService.Execute(RepeatCheckBrowseRowData, ref Data))
            {
                // A missing or empty RepeatCheck table opens nothing.
                if (Data.Tables["RepeatCheck"] != null && Data.Tables["RepeatCheck"].Rows.Count > 0)
                {
                    // RepeatFlag "0" opens a new repeat-check bill in state 0 that copies from the
                    // current row's condition.
                    if (Data.Tables["RepeatCheck"].Rows[0]["RepeatFlag"].ToString().Trim() == "0")
                    {
                        UpdateBrowseRowQueryCondition();
                        Qc_RepeatStockCheckBill sBill = new Qc_RepeatStockCheckBill();
                        sBill.Copy = true;
                        sBill.QueryCondition = BrowseRowQueryCondition;
                        sBill.OperationState = 0;
                        if (MdiParent != null)
                        {
                            sBill.MdiParent = this.MdiParent;
                            sBill.Show();
                        }
                        else
                        {
                            sBill.ShowDialog();
                        }

                    }
                    else
                    {
                        // Any other RepeatFlag opens the existing repeat-check bill in state 2.
                        UpdateBrowseRowQueryCondition();
                        Qc_RepeatStockCheckBill sBill = new Qc_RepeatStockCheckBill();
                        sBill.Copy = false;
                        // Replaces the Value of the condition's first row with the returned
                        // StockCheckMainID, so the form loads that bill instead of the selected
                        // one.
                        BrowseRowQueryCondition.Rows[0]["Value"] = Data.Tables["RepeatCheck"].Rows[0]["StockCheckMainID"].ToString().Trim();
                        sBill.QueryCondition = BrowseRowQueryCondition;
                        sBill.OperationState = 2;
                        if (MdiParent != null)
                        {
                            sBill.MdiParent = this.MdiParent;
                            sBill.Show();
                        }
                        else
                        {
                            sBill.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                // Shows the first message of the server's Exception table as an error.
                MessageWindow.Show(Data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                RepeatCheckCondition.Dispose();
                RepeatCheckBrowseRowData.Dispose();
                Data.Dispose();
            }
        }

        /// <summary>
        /// Asks the server for the review state of the selected check, then opens a reject disposal
        /// bill according to the returned IsDispose value.
        /// </summary>
        private void DisposeOperation()
        {
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;
            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0") return;

            System.Data.DataTable DisposeCondition = new System.Data.DataTable("QueryCondition");
            DisposeCondition.Columns.Add("Name", System.Type.GetType("System.String"));
            DisposeCondition.Columns.Add("Value", System.Type.GetType("System.String"));
            DisposeCondition.Rows.Add(new object[] { "StockCheckMainID", gridQuery1.Rows[gridQuery1.Row]["StockCheckMainID"].ToString(), });

            AccessDataSet o1 = new AccessDataSet();
            // Same request shape as the repeat check, sent to the Qc_StockCheck_DisposeCheck
            // operation.
            DataSet DisposeBrowseRowData = o1.CreatInDataSet("Qc_StockCheck_DisposeCheck");
            DisposeBrowseRowData.Tables.Add(DisposeCondition);

            DataSet Data = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(DisposeBrowseRowData, ref Data))
            {
                if (Data.Tables["DisposeCheck"] != null && Data.Tables["DisposeCheck"].Rows.Count > 0)
                {
                    // IsDispose "0" opens a new disposal bill in state 0, copied from the current
                    // row's condition.
                    if (Data.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "0")
                    {
                        UpdateBrowseRowQueryCondition();
                        Qc_RejectDisposalBill sBill = new Qc_RejectDisposalBill();
                        sBill.Copy = true;
                        sBill.QueryCondition = BrowseRowQueryCondition;
                        sBill.OperationState = 0;
                        if (MdiParent != null)
                        {
                            sBill.MdiParent = this.MdiParent;
                            sBill.Show();
                        }
                        else
                        {
                            sBill.ShowDialog();
                        }
                    }
                    // IsDispose "1" opens the returned disposal bill for viewing in state 2
                    // without copying.
                    if (Data.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "1")
                    {
                        UpdateBrowseRowQueryCondition();
                        Qc_RejectDisposalBill sBill = new Qc_RejectDisposalBill();
                        sBill.Copy = false;
                        BrowseRowQueryCondition.Rows[0]["Value"] = Data.Tables["DisposeCheck"].Rows[0]["StockCheckMainID"].ToString().Trim();
                        sBill.QueryCondition = BrowseRowQueryCondition;
                        sBill.OperationState = 2;
                        if (MdiParent != null)
                        {
                            sBill.MdiParent = this.MdiParent;
                            sBill.Show();
                        }
                        else
                        {
                            sBill.ShowDialog();
                        }
                    }

                    // IsDispose "2" opens a new bill in state 0, copied from the returned
                    // StockCheckMainID instead of the selected row.
                    if (Data.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "2")
                    {
                        UpdateBrowseRowQueryCondition();
                        Qc_RejectDisposalBill sBill = new Qc_RejectDisposalBill();
                        sBill.Copy = true;
                        BrowseRowQueryCondition.Rows[0]["Value"] = Data.Tables["DisposeCheck"].Rows[0]["StockCheckMainID"].ToString().Trim();
                        sBill.QueryCondition = BrowseRowQueryCondition;
                        sBill.OperationState = 0;
                        if (MdiParent != null)
                        {
                            sBill.MdiParent = this.MdiParent;
                            sBill.Show();
                        }
                        else
                        {
                            sBill.ShowDialog();
                        }
                    }

                    // IsDispose "3" opens the returned bill in state 2 like "1". The four checks
                    // compare one value, so at most one form opens, and any other value opens
                    // none.
                    if (Data.Tables["DisposeCheck"].Rows[0]["IsDispose"].ToString().Trim() == "3")
                    {
                        UpdateBrowseRowQueryCondition();
                        Qc_RejectDisposalBill sBill = new Qc_RejectDisposalBill();
                        sBill.Copy = false;
                        BrowseRowQueryCondition.Rows[0]["Value"] = Data.Tables["DisposeCheck"].Rows[0]["StockCheckMainID"].ToString().Trim();
                        sBill.QueryCondition = BrowseRowQueryCondition;
                        sBill.OperationState = 2;
                        if (MdiParent != null)
                        {
                            sBill.MdiParent = this.MdiParent;
                            sBill.Show();
                        }
                        else
                        {
                            sBill.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                // Shows the first message of the server's Exception table as an error.
                MessageWindow.Show(Data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DisposeCondition.Dispose();
                DisposeBrowseRowData.Dispose();
                Data.Dispose();
            }
        }

        /// <summary>
        /// Double-clicking a row is the same as the Browse button: view mode, no copy.
        /// </summary>
        private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
        {
            BrowseRowOperation(2, false);
        }

        /// <summary>
        /// Ignores buttons with no Tag, such as separators, and stops when SecurityOperation denies
        /// the Tag before any operation runs.
        /// </summary>
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null) return;
            if (!SecurityOperation(sender, e.Button.Tag.ToString())) return;
            switch (e.Button.Tag.ToString())
            {
                case ("CopyButton"):        //复制
                    BrowseRowOperation(0, true);
                    break;
                case ("AddButton"):        //新增
                    AddRowOperation();
                    break;
                case ("BrowseButton"):        //浏览
                    BrowseRowOperation(2, false);
                    break;
                case ("RefreshButton"):        //刷新
                    QueryButtonOperation(false);
                    break;
                case ("SysHelpButton"):        //帮助
                    // Simulates the F1 key that the Help tooltip names.
                    SendKeys.Send("{F1}");
                    break;
                case ("ExitButton"):        //退出
                    this.Close();
                    break;
                case ("QueryButton"):       //查询
                    QueryButtonOperation(true);
                    break;
                case ("RepeatButton"):
                    RepeatOperation();
                    break;
                case ("DisposeButton"):
                    DisposeOperation();
                    break;

            }
        }

        /// <summary>
        /// F5 adds, Ctrl+F opens the query dialog and Ctrl+C copies. Each shortcut runs only while
        /// its gating button is enabled.
        /// </summary>
        private void Qc_StockCheckList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case (Keys.F5):
                    if (this.AddButton.Enabled)
                    {
                        if (!SecurityOperation(sender, AddButton.Tag.ToString())) return;
                        this.AddRowOperation();
                    }
                    break;
                case (Keys.F):
                    // Control.ModifierKeys reads the modifier state at the moment of the key
                    // press.
                    if (((Control.ModifierKeys & Keys.Control) == Keys.Control) && this.BrowseButton.Enabled)
                    {
                        this.QueryButtonOperation(true);						//进行查询数据
                    }
                    break;
                case (Keys.C):
                    if (((Control.ModifierKeys & Keys.Control) == Keys.Control) && this.CopyButton.Enabled)
                    {
                        if (!SecurityOperation(sender, CopyButton.Tag.ToString())) return;
                        this.BrowseRowOperation(0, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps a button Tag to a permission code. Copy and Add need Qc_StockCheck_Edit, Repeat
        /// needs Qc_RepeatStockCheck_Edit and Dispose needs Qc_RejectDisposal_Edit. An empty string
        /// or any other Tag is allowed without a check.
        /// </summary>
        private bool SecurityOperation(System.Object sender, string KeyString)
        {
            if (KeyString == "") return true;
            string SecurityCode1 = "Qc_StockCheck_Edit";
            string SecurityCode2 = "Qc_RepeatStockCheck_Edit";
            string SecurityCode3 = "Qc_RejectDisposal_Edit";
            
            switch (KeyString)
            {
                case ("CopyButton"):
                    return CommonFunction.Security(SecurityCode1);
                case ("AddButton"):
                    return CommonFunction.Security(SecurityCode1);
                case ("RepeatButton"):
                    return CommonFunction.Security(SecurityCode2);
                case ("DisposeButton"):
                    return CommonFunction.Security(SecurityCode3);
            }
            return true;
        }  
    }
}
