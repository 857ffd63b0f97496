/*
 * Lists notes and launches bill forms from the list. The grid is filled by the server query
 * Ar_Note_ConditionQuery. Add opens Ar_ArNoteBill in state 0, Browse opens it in state 2, and Copy
 * opens it in state 0 with Copy set. Toolbar clicks and the F5, Ctrl+F and Ctrl+C shortcuts all
 * route to the same methods. Add and Copy first pass the Ar_ArNote_Edit permission check. Query
 * opens the Ar_ArNoteQc dialog and stores its condition, and Refresh re-runs the stored condition.
 * A bill form becomes an MDI child when the list has an MdiParent and is shown modally otherwise.
 */
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ar
{
    /// <summary>
    /// Ar_ArNoteList 的摘要说明。
    /// </summary>
    public class Ar_ArNoteList : ZENLEREX.Win.Frm.FrmList
    {
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary>
        /// toolBarButton5 and toolBarButton4 are separators without a Tag, so the click handler
        /// ignores them.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton BrowseButton;
        private System.Windows.Forms.ToolBarButton QueryButton;   //查询按钮
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Ar_ArNoteList()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_ArNoteList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            this.gridQuery1.Size = new System.Drawing.Size(536, 219);
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1120, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(536, 48);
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
            // Ar_ArNoteList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "NoteID";
            this.ClientSize = new System.Drawing.Size(536, 309);
            this.InputControlsStylesCode = "Ar_ArNoteList";
            this.Name = "Ar_ArNoteList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ar_Note_ConditionQuery";
            this.ShowFormQuery = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_ArNoteList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
        #endregion
        #region 新增

        /// <summary>
        /// Refreshes BrowseRowQueryCondition before passing it, together with the current result
        /// table, to the new bill form. The new form therefore works from the current selection and
        /// data.
        /// </summary>
        private void AddRowOperation()
        {
            UpdateBrowseRowQueryCondition();
            Ar_ArNoteBill frmAdd = new Ar_ArNoteBill();
            frmAdd.QueryCondition = this.BrowseRowQueryCondition;
            frmAdd.QueryData = this.QueryReturnTable;
            frmAdd.OperationState = 0;
            // As an MDI child the form opens without blocking. With no MDI parent, ShowDialog
            // blocks the list until the bill form closes.
            if (this.MdiParent != null)
            {
                frmAdd.MdiParent = this.MdiParent;
                frmAdd.Show();
            }
            else
            {
                frmAdd.ShowDialog();
            }

        }
        #endregion

        #region 浏览/复制
        /// <summary>
        /// 根据操作状态浏览详细内容
        /// </summary>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // Returns when the grid holds only fixed rows or the cursor is on the last fixed row.
            // For example, with Fixed = 1, a Count of 1 means there is no data, and Row 0 is the
            // header.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;

            // A selected row without a NoteID value cannot identify a bill, so nothing opens.
            if (this.gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode] == null ||
                this.gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode].ToString().Trim() == "") return;
            //产生编码条件

            UpdateBrowseRowQueryCondition();
            Ar_ArNoteBill frmInput = new Ar_ArNoteBill();
            // Copy set with state 0 makes the bill form load the selected bill on Load and then
            // treat it as a new bill.
            frmInput.Copy = Copy;
            frmInput.QueryCondition = BrowseRowQueryCondition;
            frmInput.OperationState = OperationState;
            frmInput.QueryData = QueryReturnTable;
            if (this.MdiParent != null)
            {
                frmInput.MdiParent = this.MdiParent;
                frmInput.Show();
            }
            else
            {
                frmInput.ShowDialog();
            }
        }

        #endregion

        #region 查询操作
        /// <summary>
        /// With true, opens the condition dialog and queries only if the dialog produced a
        /// condition. With false (Refresh), re-queries only when a previous condition exists.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog == true) //打开查询窗口查询
            {
                Ar_ArNoteQc QueryCondition = new Ar_ArNoteQc();
                QueryCondition.ShowDialog();
                if (QueryCondition.QueryCondition != null)
                {
                    this.QueryCondition = QueryCondition.QueryCondition;

                    ZENLEREX.Win.Frm.CommonProcess cp = new ZENLEREX.Win.Frm.CommonProcess();
                    // Passes the dialog's readable TitleCondition to the title bar under the name
                    // QueryCondition.
                    cp.BrowseRowData(this.TitleBar, "QueryCondition", QueryCondition.TitleCondition);
                    this.QueryOperation();
                }
            }
            else if (this.QueryCondition != null)
            {
                this.QueryOperation();
            }
        }
        #endregion

        #region 双击表格
        /// <summary>
        /// Double-clicking a row browses it, the same as the Browse button.
        /// </summary>
        private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
        {
            this.BrowseRowOperation(2, false);
        }
        #endregion

        #region BaseSet工具栏
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null) return;
            // Permission is checked before any action. A denied check stops the click.
            if (!this.SecurityOperation(sender, e.Button.Tag.ToString())) return;
            switch (e.Button.Tag.ToString())
            {
                case "CopyButton":
                    this.BrowseRowOperation(0, true);
                    break;
                case "AddButton":
                    this.AddRowOperation();
                    break;
                case "BrowseButton":
                    this.BrowseRowOperation(2, false);
                    break;
                case "RefreshButton":
                    this.QueryButtonOperation(false);
                    break;
                case "SysHelpButton":
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "QueryButton":
                    this.QueryButtonOperation(true);
                    break;
            }

        }
        #endregion

        /// <summary>
        /// Ctrl is detected through Control.ModifierKeys masked with Keys.Control. Ctrl+F is gated
        /// on BrowseButton.Enabled, while Ctrl+C and F5 are gated on their own buttons and the
        /// permission check.
        /// </summary>
        private void Ar_ArNoteList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.F5:
                    //快速增加
                    if (AddButton.Enabled)
                    {
                        if (!this.SecurityOperation(sender, AddButton.Tag.ToString())) return;
                        this.AddRowOperation();
                    }
                    break;
                case System.Windows.Forms.Keys.F:
                    //快速查询
                    if ((((System.Windows.Forms.Control.ModifierKeys) & (System.Windows.Forms.Keys.Control))) == System.Windows.Forms.Keys.Control && BrowseButton.Enabled)
                        this.QueryButtonOperation(true);
                    break;
                case System.Windows.Forms.Keys.C:
                    //快速复制
                    if ((((System.Windows.Forms.Control.ModifierKeys) & (System.Windows.Forms.Keys.Control))) == System.Windows.Forms.Keys.Control && CopyButton.Enabled)
                    {
                        if (!this.SecurityOperation(sender, CopyButton.Tag.ToString())) return;
                        this.BrowseRowOperation(0, true);//复制
                    }
                    break;
            }
        }

        /// <summary>
        /// An empty key passes. The CopyButton and AddButton tags require the Ar_ArNote_Edit
        /// permission through CommonFunction.Security, and every other tag passes.
        /// </summary>
        private bool SecurityOperation(object sender, string KeyString)
        {
            if (KeyString == "")
            {
                return true;
            }
            string AuthdentyName = "Ar_ArNote_Edit";

            switch (KeyString)
            {
                case "CopyButton":
                    return CommonFunction.Security(AuthdentyName);
                case "AddButton":
                    return CommonFunction.Security(AuthdentyName);
            }

            return true;
        }
    
    }
}
