/*
 * Runs a bill form on the FrmBill base that creates one bill through the server insert operation
 * named in InitializeComponent, or shows an existing bill through the named query operation. On
 * Load the toolbar is set from OperationState, the bill is loaded when browsing or copying, and
 * the company combo is then set from sCompanyID. Saving, from the toolbar or F6, validates and
 * inserts, and on success moves OperationState to browse. The OperationStateChange handler reruns
 * ToolState and, on entering New, fills the ID and code fields with a fresh bill number.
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
	/// Ar_ArNoteBillDiscount 的摘要说明。
    /// 
    /// 图形ID:0242
    /// 
	/// </summary>
    public class Ar_ArNoteBillDiscount : FrmBill
    {
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Company to preselect, assigned by the caller before the form loads; Load writes it to
        /// the CompanyID combo after any bill data is bound, so it replaces whatever company the
        /// browse step put there.
        /// </summary>
        public string sCompanyID = "";

        /// <summary>
        /// Backs QueryState. In browse state, 0 (the default) keeps Save on the toolbar but
        /// disabled; any other value hides Save and its separator.
        /// </summary>
        private int iQueryState = 0;

        public Ar_ArNoteBillDiscount()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_ArNoteBillDiscount));
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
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
            // Ar_ArNoteBillDiscount
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "NoteCloseCode";
            this.BillIDObjectCode = "NoteCloseID";
            this.BillIdNumberCode = "0242";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Ar_NoteBillDiscount";
            this.Name = "Ar_NoteBillDiscount";
            this.QueryConditionComObjectCode = "";
            this.QueryConditionObjectCode = "";
            this.ServerInsertOperationObjectCode = "Ar_NoteDiscount_Insert";
            this.ServerQueryOperationObjectCode = "Ar_Note_QueryOne";
            this.Text = "FrmBill---新增";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ar_ArNoteBillDiscount_KeyDown);
            this.OperationStateChange += new System.EventHandler(this.Ar_ArNoteBillDiscount_OperationStateChange);
            this.Load += new System.EventHandler(this.Ar_ArNoteBillDiscount_Load);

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
            switch (this.OperationState)
            {
                case StaticVariable.Operation_New:
                    this.SaveButton.Enabled = true;
                    break;
                case StaticVariable.Operation_Brower:
                    {
                        if (QueryState == 0)
                            this.SaveButton.Enabled = false;
                        else
                        {
                            this.SaveButton.Visible = false;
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

            // The result is bound to the controls first, and only then is the AccRate lock
            // reapplied for a copy, because ControlAccRate reads StandardFlag from those bound
            // controls.
            if (QueryOperation(this.ServerQueryOperationObjectCode, out dataSet))
            {
                this.BillBrowseData(dataSet, false);
                if (((FrmBill)this).Copy == true)
                    ControlAccRate();
            }
            else
            {
                // A failed query with no dataset shows nothing; otherwise the message comes from
                // the first row of the Exception table.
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
            // Only New state inserts; in browse state the switch matches nothing, so a repeated
            // save after a successful one does nothing.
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
                            // The message is read from the first row of the first returned table,
                            // and the form stays in New state so the bill can be corrected and
                            // saved again.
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
        private void Ar_ArNoteBillDiscount_OperationStateChange(object sender, System.EventArgs e)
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

            // The number is requested with this form's number code and the BillDate text shown
            // when New state is entered; if the request fails, the ID and code fields keep their
            // old text.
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
            // Buttons are dispatched by Tag string, so a Tag changed in InitializeComponent must
            // change here too; the untagged separator returns early.
            if (e.Button.Tag == null)
                return;
            switch (e.Button.Tag.ToString())
            {
                case "SaveButton":
                    {
                        this.SaveButtonOperation(); 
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

        #region 其它事件
        /// <summary>
        /// 窗体载入事件处理程式
        /// corpid必须放在StateChange事件前执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ar_ArNoteBillDiscount_Load(object sender, System.EventArgs e)
        {
            // ToolState runs first so the buttons match the starting state even when no state
            // change fires. Copy is cleared after the load so it shapes only this first load.
            this.ToolState();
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
        private void Ar_ArNoteBillDiscount_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.F6:
                    {
                        // F6 checks Save's Enabled flag, so the shortcut is blocked exactly when
                        // the toolbar button is disabled.
                        if (this.SaveButton.Enabled)
                            this.SaveButtonOperation();
                    }
                    break;
            }
        }
        #endregion

        #region 定制代码
        //控制复选框
        private void ControlAccRate()
        {
            // StandardFlag must hold integer text, since int.Parse throws on empty or non-numeric
            // text; "1" makes AccRate read-only, and any other number, such as "0", leaves it
            // editable.
            if (int.Parse(this.FindControl("StandardFlag").Text) == 1)
                ((MyInputText)this.FindControl("AccRate")).ReadOnly = true;
            else
                ((MyInputText)this.FindControl("AccRate")).ReadOnly = false;
        }
        #endregion

    
    }
}
