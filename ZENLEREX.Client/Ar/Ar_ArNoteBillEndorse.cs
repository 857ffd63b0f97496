/*
 * Manages a single-bill form on FrmBill that inserts a new bill through the configured server
 * insert operation, shows an existing one through the query operation, or fills the form from a
 * row picked in a reference dialog. Load sets the toolbar, loads the bill when browsing or
 * copying, and then presets the company. Save, from the toolbar or F6, validates and inserts, then
 * moves OperationState to browse. The state-change handler reruns ToolState and, on entering New,
 * fetches a fresh bill ID and code. After a reference pick, EndorseCusCode and AccRate are locked
 * or unlocked from the picked data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using System.Data;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// Ar_ArNoteBillEndorse 的摘要说明。
    /// 
    /// 图形ID:0243
    /// 
	/// </summary>
    public class Ar_ArNoteBillEndorse : FrmBill
    {
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary>
        /// ReferButton and its separator toolBarButton1 are toggled by ToolState together with
        /// Save.
        /// </summary>
        private System.Windows.Forms.ToolBarButton ReferButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Company chosen by the caller; Load assigns it to the CompanyID combo after any data
        /// binding, so it overrides the company of a loaded bill.
        /// </summary>
        public string sCompanyID = "";

        /// <summary>
        /// Read through QueryState. In browse state, 0 (the default) disables Save and Refer; any
        /// other value hides Save, Refer and both separators.
        /// </summary>
        private int iQueryState = 0;

        public Ar_ArNoteBillEndorse()
        {
            InitializeComponent();
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_ArNoteBillEndorse));
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ReferButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.SaveButton,
            this.toolBarButton2,
            this.ReferButton,
            this.toolBarButton1,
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
            // ReferButton
            // 
            this.ReferButton.ImageIndex = 17;
            this.ReferButton.Tag = "ReferButton";
            this.ReferButton.Text = "引用";
            this.ReferButton.Visible = false;
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton1.Tag = "toolBarButton1";
            this.toolBarButton1.Visible = false;
            // 
            // Ar_ArNoteBillEndorse
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "NoteCloseCode";
            this.BillIDObjectCode = "NoteCloseID";
            this.BillIdNumberCode = "0243";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Ar_ArNoteBillEndorse";
            this.Name = "Ar_ArNoteBillEndorse";
            this.ServerInsertOperationObjectCode = "Ar_NoteEndorse_Insert";
            this.ServerQueryOperationObjectCode = "Ar_Note_QueryOne";
            this.Text = "FrmBill---新增";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_ArNoteBillEndorse_KeyDown);
            this.OperationStateChange += new System.EventHandler(this.Ar_ArNoteBillEndorse_OperationStateChange);
            this.Load += new System.EventHandler(this.Ar_ArNoteBillEndorse_Load);

        }
        #endregion
          #region 工具
                  
        public int QueryState
        {
            get
            {
                return iQueryState;
            }
            set
            {
                this.iQueryState = value;
            }
        }
        /// <summary>
        /// 工具条的状态设定
        /// </summary>
        private void ToolState()
        {
            // Only New and browse are handled; any other state leaves every button as it was.
            switch (this.OperationState)
            {
                case StaticVariable.Operation_New:
                    this.SaveButton.Enabled = true;
                    this.ReferButton.Enabled = true;
                    break;
                case StaticVariable.Operation_Brower:
                    {
                        if (QueryState == 0)
                        {
                            this.SaveButton.Enabled = false;
                            this.ReferButton.Enabled = false;
                        }
                        else
                        {
                            this.SaveButton.Visible = false;
                            this.ReferButton.Visible = false;
                            this.toolBarButton1.Visible = false;
                            this.toolBarButton2.Visible = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void BrowseOperation()
        {
            DataSet dataSet;

            // The query result is bound before ControlAccRate runs, because that method reads
            // StandardFlag from the bound controls when the form is a copy.
            if (QueryOperation(this.ServerQueryOperationObjectCode, out dataSet))
            {
                this.BillBrowseData(dataSet, false);
                if (((FrmBill)this).Copy == true)
                    ControlAccRate();
            }
            else
            {
                // No dataset means no message; otherwise the text comes from the first row of the
                // Exception table.
                if (dataSet != null)
                    MessageWindow.Show(dataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        private void SaveButtonOperation()
        {
            if (!this.BillDataValidity())
                return;
            DataSet dataSet;

            DataSet tmp = GetBillData;
            // Inserting happens only in New state; after a successful save the state is browse, so
            // another save does nothing.
            switch (this.OperationState)
            {
                case StaticVariable.Operation_New://增加状态下
                    {
                        if (this.SaveOperation(this.ServerInsertOperationObjectCode, tmp, out dataSet))
                        {
                            this.OperationState = StaticVariable.Operation_Brower;
                        }
                        else
                        {
                            // The first row of the first returned table holds the server message;
                            // the state stays New so the bill can be corrected and saved again.
                            MessageWindow.Show(dataSet.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }


                    }
                    break;
            }
        }
        /// <summary>
        /// OperationState 单据状态改变事件处理程式
        /// 增加，保存,返回编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ar_ArNoteBillEndorse_OperationStateChange(object sender, System.EventArgs e)
        {
            this.ToolState();
            if (this.OperationState == StaticVariable.Operation_New)
            {
                GetBillIdCodeOperation();
            }
        }
        /// <summary>
        /// 获得新单号
        /// </summary>
        private void GetBillIdCodeOperation()
        {
            string idValue;
            string codeValue;

            // The number is requested with the number code and the BillDate text present when New
            // is entered; on failure the ID and code fields keep their previous text.
            if (this.GetBillIdCode(this.BillIdNumberCode, this.FindControl(this.GetKyYearPeriodDateObjectCode).Text, "", false, out idValue, out codeValue))
            {
                this.FindControl(this.BillIDObjectCode).Text = idValue;
                this.FindControl(this.BillCodeObjectCode).Text = codeValue;
            }
        }
        #endregion
      

        #region ToolBar
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null)
                return;
            // Routing is by Tag string; the untagged separator returns early, and toolBarButton1's
            // Tag matches no case, so clicking it does nothing.
            switch (e.Button.Tag.ToString())
            {
                case "SaveButton":
                    {
                        this.SaveButtonOperation(); 
                    }
                    break;
                case "ReferButton":
                    {
                        this.ReferButtonOperation();
                    }
                    break;
                case "SysHelpButton":
                    {
                        //调用F1
                        System.Windows.Forms.SendKeys.Send("{F1}");
                    }
                    break;
                case "ExitButton":
                    {
                        this.Close();
                    }
                    break;
            }
        }
        #endregion
        #region 引用
        private void ReferButtonOperation()
        {
            // The picker opens modally with the grid name "gridQuery1", so the code below runs
            // only after it closes.
            Ar_NoteBillRefer fm = new Ar_NoteBillRefer();
            fm.GridName = "gridQuery1";
            fm.ShowDialog();
            // When SelectData is null, the form is left unchanged.
            if (fm.SelectData != null)
            {
                // The first table is renamed to MainTableName before binding, so BillBrowseData
                // receives it under the bill's main table name; the lock states are then
                // recomputed from the newly bound values.
                fm.SelectData.Tables[0].TableName = this.MainTableName;
                this.BillBrowseData(fm.SelectData, true);
                UptateInputControlStateData();
                
            }
        }
        #endregion
        #region 其它事件
        /// <summary>
        /// 窗体载入事件处理程式
        /// corpid必须放在StateChange事件前执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ar_ArNoteBillEndorse_Load(object sender, System.EventArgs e)
        {
            this.ToolState();
            // The toolbar is set before loading so a form that opens without a state change still
            // shows correct buttons. Copy is reset afterwards, so copy handling runs only on this
            // first load.
            if (this.OperationState == StaticVariable.Operation_Brower || ((FrmBill)this).Copy == true)
            {
                BrowseOperation();
                ((FrmBill)this).Copy = false;
            }
            ((InputComboBox)this.FindControl("CompanyID")).SelectedValue = sCompanyID;

            
        }

        /// <summary>
        /// 窗体中按键事件处理程式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ar_ArNoteBillEndorse_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.F6:
                    {
                        // F6 obeys Save's Enabled flag, blocking the shortcut whenever the toolbar
                        // button is disabled.
                        if (this.SaveButton.Enabled)
                            this.SaveButtonOperation();
                    }
                    break;
            }
        }
        #endregion
      
        #region 定制代码
        private void UptateInputControlStateData()
        {
            // EndorseCusCode is locked when PayApplyCode holds real text: for example "" or the
            // literal text "null" leaves it editable, while any other code makes it read-only.
            // AccRate is then reapplied from StandardFlag.
            if (((MyInputText)this.FindControl("PayApplyCode")).Text != "" && ((MyInputText)this.FindControl("PayApplyCode")).Text != "null")
                ((MyInputText)this.FindControl("EndorseCusCode")).ReadOnly = true;
            else
                ((MyInputText)this.FindControl("EndorseCusCode")).ReadOnly = false;

            ControlAccRate();
        }
        //控制复选框
        private void ControlAccRate()
        {
            // StandardFlag text must be an integer, as int.Parse throws otherwise; 1 makes AccRate
            // read-only, and any other number keeps it editable.
            if (int.Parse(this.FindControl("StandardFlag").Text) == 1)
                ((MyInputText)this.FindControl("AccRate")).ReadOnly = true;
            else
                ((MyInputText)this.FindControl("AccRate")).ReadOnly = false;
        }
        #endregion


      
      
       
    }
}
