/*
 * Edits a single note turn-out bill. In the new state (OperationState 0) the form fetches a fresh
 * bill ID and code and enables Save. In the browse state (2) it loads the bill through the server
 * query operation and fills the customer fields. When it opens, Load sets the toolbar and loads
 * data for browse or copy. Save validates the input, sends the bill through the insert operation
 * and, if that succeeds, moves the form to state 2. The OperationStateChange handler then re-runs
 * the toolbar logic. Callers set QueryState, Copy and sCompanyID before showing the form.
 */
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using System.Data;

namespace ZENLEREX.Client.Ar
{
    /// <summary>
    /// Ar_ArNoteBillTurnOut 的摘要说明。
    /// </summary>
    public class Ar_ArNoteBillTurnOut : ZENLEREX.Win.Frm.FrmBill
    {
        /// <summary>
        /// Enabled in state 0. In state 2 ToolState disables or hides it, and the F6 shortcut
        /// checks its Enabled flag before saving.
        /// </summary>
        private System.Windows.Forms.ToolBarButton SaveButton;
        /// <summary>
        /// Separator beside Save. It is hidden together with Save when the bill is browsed with a
        /// nonzero QueryState.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Ar_ArNoteBillTurnOut()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_ArNoteBillTurnOut));
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.SaveButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(678, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // SaveButton
            // 
            this.SaveButton.ImageIndex = 2;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.ToolTipText = "保存单据(F6)";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Pushed = true;
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 13;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 12;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // Ar_ArNoteBillTurnOut
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "NoteCloseCode";
            this.BillIdNumberCode = "0241";
            this.BillIDObjectCode = "NoteCloseID";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Ar_ArNoteBillTurnOut";
            this.Name = "Ar_ArNoteBillTurnOut";
            this.QueryConditionComObjectCode = "";
            this.QueryConditionObjectCode = "";
            this.ServerInsertOperationObjectCode = "Ar_NoteTurnOut_Insert";
            this.ServerQueryOperationObjectCode = "Ar_Note_QueryOne";
            this.Text = "FrmBill---新增";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_ArNoteBillTurnOut_KeyDown);
            this.OperationStateChange += new System.EventHandler(this.Ar_ArNoteBillTurnOut_OperationStateChange);
            this.Load += new System.EventHandler(this.Ar_ArNoteBillTurnOut_Load);

        }
        #endregion

        #region 作废单据
        /// <summary>
        /// Read only by ToolState in state 2. With 0, Save stays visible but disabled. Any other
        /// value hides Save and its separator, which the region label ties to voided bills.
        /// </summary>
        public int QueryState { get; set; }

        #endregion

        #region 单据工具栏状态变迁

        /// <summary>
        /// Only states 0 and 2 change the toolbar. Any other OperationState leaves both buttons as
        /// they were.
        /// </summary>
        private void ToolState()
        {
            switch (this.OperationState)
            {
                case 0:
                    SaveButton.Enabled = true;
                    break;
                case 2:
                    if (QueryState == 0)
                        SaveButton.Enabled = false; //浏览时保存按钮不可用
                    else//作废单据时
                    {
                        SaveButton.Visible = false;
                        toolBarButton2.Visible = false;
                    }
                    break;
            }
        }
        #endregion

        #region 浏览操作
        private void BrowseOperation()
        {
            DataSet BrowseReturnDataSet;
            // If the query fails and returns a DataSet, the first row of its Exception table holds
            // the error text. If it returns a null DataSet, nothing is shown.
            if (this.QueryOperation(ServerQueryOperationObjectCode, out BrowseReturnDataSet))
            {
                BillBrowseData(BrowseReturnDataSet, false);
                // Reads row 0 of BillMainDataTable, so the query must return at least one main
                // row.
                FindControl("CusCode").Text = BrowseReturnDataSet.Tables["BillMainDataTable"].Rows[0]["CusCode"].ToString().Trim();
                FindControl("CusName").Text = BrowseReturnDataSet.Tables["BillMainDataTable"].Rows[0]["CusName"].ToString().Trim();

                // Only a copied bill gets its AccRate editability recomputed from StandardFlag.
                if (Copy == true)
                    this.ControlAccRate();
            }
            else if (BrowseReturnDataSet != null)
                MessageWindow.Show(BrowseReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        #endregion

        #region 单据保存操作
        private void SaveButtonOperation()
        {
            // Failed validation stops here, before any server call.
            if (!BillDataValidity()) return;//数据合理性检查
            DataSet revDataSetResult;
            DataSet myDataSet = this.GetBillData;
            // Only state 0 saves. In every other state the save request does nothing.
            switch (OperationState)
            {
                case 0: //单据新增
                    if (this.SaveOperation(ServerInsertOperationObjectCode, myDataSet, out revDataSetResult))
                    {
                        // After a successful insert the bill becomes browse-only, so it cannot be
                        // inserted a second time.
                        OperationState = 2;
                    }
                    else
                    {
                        // On failure the message comes from the first table, first row, Message
                        // column of the returned DataSet.
                        MessageWindow.Show(revDataSetResult.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    break;
            }
        }
        #endregion

        #region 单据工具栏状态变迁
        /// <summary>
        /// Runs ToolState first, then, for a new bill, asks for a fresh ID and code, so each new
        /// bill gets its own numbers.
        /// </summary>
        private void Ar_ArNoteBillTurnOut_OperationStateChange(object sender, System.EventArgs e)
        {
            ToolState();
            if (this.OperationState == 0)
                GetBillIdCodeOperation();
        }
        #endregion

        #region 编码操作
        /// <summary>
        /// 产生单据号码和编码
        /// </summary>
        private void GetBillIdCodeOperation()
        {
            string out_BillID;
            string out_BillCode;
            // Uses number code "0241" and the text of the BillDate control. On success the ID goes
            // into NoteCloseID and the code into NoteCloseCode. On failure both fields keep their
            // old text.
            if (GetBillIdCode(BillIdNumberCode, FindControl(GetKyYearPeriodDateObjectCode).Text, "", false, out out_BillID, out out_BillCode))
            {
                FindControl(BillIDObjectCode).Text = out_BillID;
                FindControl(BillCodeObjectCode).Text = out_BillCode;
            }
        }
        #endregion

        #region toolbar按钮处理
        /// <summary>
        /// toolbar的按钮
        /// </summary>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The separator has no Tag, so clicks on it end here.
            if (e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString())
            {
                case "SaveButton": //保存
                    SaveButtonOperation();//保存单据内容
                    break;
                case "SysHelpButton":
                    // Help is delegated by sending an F1 keystroke to the form.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    Close();
                    break;
            }
        }

        #endregion

        #region 装载事件
        private void Ar_ArNoteBillTurnOut_Load(object sender, System.EventArgs e)
        {
            ToolState();
            // Both browsing and copying load the stored bill. Copy is then cleared so that later
            // work on this form is not treated as a copy.
            if (this.OperationState == 2 || this.Copy == true)//浏览状态和复制状态
            {
                this.BrowseOperation();
                this.Copy = false;//复制操作完成后设回false
            }
            ((InputComboBox)FindControl("CompanyID")).SelectedValue = sCompanyID;
        }
        #endregion

        /// <summary>
        /// 得到单位
        /// </summary>
        public string sCompanyID = "";

        /// <summary>
        /// F6 saves only while the Save button is enabled, so the shortcut has no effect in the
        /// browse state.
        /// </summary>
        private void Ar_ArNoteBillTurnOut_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.F6: //保存操作，F6为快捷键
                    if (SaveButton.Enabled)//工具栏上保存按钮可用
                        this.SaveButtonOperation();
                    break;
            }
        }
        /// <summary>
        /// A StandardFlag of 1 makes AccRate read-only, and any other integer makes it editable.
        /// int.Parse throws on text that is not a number, such as an empty field.
        /// </summary>
        private void ControlAccRate()
        {
            //标准利率，控制企业利率可写与否
            if (int.Parse(FindControl("StandardFlag").Text) == 1)
                ((MyInputText)FindControl("AccRate")).ReadOnly = true;
            else
                ((MyInputText)FindControl("AccRate")).ReadOnly = false;
        }
    
    }
}
