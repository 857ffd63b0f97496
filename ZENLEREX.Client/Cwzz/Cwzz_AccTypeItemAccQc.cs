/*
 * Collects filter or entry input for account types mapped to accounts, on top of the
 * FrmQueryConditionInput base form. The caller sets state and the s… flag fields before the form
 * loads. The Load handler then sets the title from state, blanks the text inputs, makes the
 * start/end pairs whose flag is "1" editable, and copies state into the "state" control. The OK
 * handler checks the required account and each start/end code range in a fixed order and stops at
 * the first failure. Only when every check passes does it build the condition string through the
 * base class and close.
 */
using System;

using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cwzz
{
    /// <summary>
    /// 科目类型对应科目查询页面
    /// </summary>
    public class Cwzz_AccTypeItemAccQc : FrmQueryConditionInput
    {
        /// <summary>
        /// Mode flag: "1" gives the add title and makes AccCode mandatory on OK; any other value
        /// gives the query title and skips that check. Load calls Trim on it, so it must be
        /// assigned before the form is shown.
        /// </summary>
        private string _state;

        /// <summary>
        /// Plain wrapper over _state. Both the Load and OK handlers read it, so it has to be set
        /// before the form loads.
        /// </summary>
        public string state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Each of these public flags is compared only with "1". A value of "1" makes the matching
        /// input controls editable in InitText. Any other value, including the default empty
        /// string, leaves those controls as they are. They must be set before the form loads.
        /// </summary>
        public string sDeptCode = string.Empty;
        public string sPersonCode = string.Empty;
        public string sSupplierCode = string.Empty;
        public string sCusCode = string.Empty;
        public string sProjectCode = string.Empty;
        public string sBankCode = string.Empty;
        public string sSSCode = string.Empty;
        public string sForeignCurrCode = string.Empty;
        public string sMaterialCode = string.Empty;
        public string sMaterialGroupItemCode = string.Empty;
        public string sInOperationTypeCode = string.Empty;
        public string sOutOperationTypeCode = string.Empty;
        public string sObjectCode = string.Empty;
        public string sFeeItemCode = string.Empty;
        public string sAssItemCode = string.Empty;
        public string sSortCode = string.Empty;
        public string sWareHouseCode = string.Empty;
        /// <summary>
        /// Unlike the other flags, this one unlocks the single "TaxRate" control rather than a
        /// start/end pair, and OK has no range check for it.
        /// </summary>
        public string sTaxRateCode = string.Empty;
        public string sMaker = string.Empty;
        public string sArCloseBillTypeCode = string.Empty;
        public string sCloseBillTypeCode = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Cwzz_AccTypeItemAccQc()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container. A finalizer call
            // (disposing false) skips straight to the base class. The null check covers forms
            // where no container was created.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs in both paths so that the base form releases its own controls and handle.
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

            // 
            // DefaultButton
            // 
            DefaultButton.Name = "DefaultButton";
            DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // OkButton
            // 
            OkButton.Name = "OkButton";
            OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // Cwzz_AccTypeItemAccQc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.InputControlsStylesCode = "Cwzz_AccTypeItemAccEdit";
            this.Name = "Cwzz_AccTypeItemAccQc";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Cwzz_AccTypeItemAccQc_Load);

        }
        #endregion

        private void DefaultButton_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary> 确认 </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // Checks run top to bottom, and only the first failing one shows its message; the form
            // then stays open. A range fails only when its End box is non-empty and the trimmed
            // Start text sorts after the trimmed End text under string.CompareTo, which is
            // culture-aware text ordering, not numeric. Example: Start "B02", End "B01" gives a
            // positive result, so the message appears. Start "10", End "9" passes, because "1"
            // sorts before "9". An empty Start always sorts first and passes. An empty End skips
            // the check entirely.
            if (_state == "1" && this.FindControl("AccCode").Text.ToString().Trim() == "")
                MessageWindow.Show("会计科目不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("DeptCodeEnd").Text.ToString().Trim() != "" && this.FindControl("DeptCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("DeptCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("部门编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("PersonCodeEnd").Text.ToString().Trim() != "" && this.FindControl("PersonCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("PersonCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("人员编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("SupplierCodeEnd").Text.ToString().Trim() != "" && this.FindControl("SupplierCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("SupplierCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("供应商编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("CusCodeEnd").Text.ToString().Trim() != "" && this.FindControl("CusCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("CusCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("客户编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("ProjectCodeEnd").Text.ToString().Trim() != "" && this.FindControl("ProjectCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("ProjectCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("工程编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("BankCodeEnd").Text.ToString().Trim() != "" && this.FindControl("BankCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("BankCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("银行帐户编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("SSCodeEnd").Text.ToString().Trim() != "" && this.FindControl("SSCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("SSCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("结算方式编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("ForeignCurrCodeEnd").Text.ToString().Trim() != "" && this.FindControl("ForeignCurrCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("ForeignCurrCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("币别编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("MaterialCodeEnd").Text.ToString().Trim() != "" && this.FindControl("MaterialCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("MaterialCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("物料编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("MaterialGroupItemCodeEnd").Text.ToString().Trim() != "" && this.FindControl("MaterialGroupItemCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("MaterialGroupItemCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("物料分类编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("InOperationTypeCodeEnd").Text.ToString().Trim() != "" && this.FindControl("InOperationTypeCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("InOperationTypeCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("入库类型编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("OutOperationTypeCodeEnd").Text.ToString().Trim() != "" && this.FindControl("OutOperationTypeCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("OutOperationTypeCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("出库类型编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("ObjectCodeEnd").Text.ToString().Trim() != "" && this.FindControl("ObjectCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("ObjectCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("成本对象编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("FeeItemCodeEnd").Text.ToString().Trim() != "" && this.FindControl("FeeItemCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("FeeItemCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("费用要素编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("SortCodeEnd").Text.ToString().Trim() != "" && this.FindControl("SortCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("SortCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("资产类别编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("WareHouseCodeEnd").Text.ToString().Trim() != "" && this.FindControl("WareHouseCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("WareHouseCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("仓库编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("MakerEnd").Text.ToString().Trim() != "" && this.FindControl("MakerStart").Text.ToString().Trim().CompareTo(this.FindControl("MakerEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("制单人编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("ArCloseBillTypeCodeEnd").Text.ToString().Trim() != "" && this.FindControl("ArCloseBillTypeCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("ArCloseBillTypeCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("收款类型编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (this.FindControl("CloseBillTypeCodeEnd").Text.ToString().Trim() != "" && this.FindControl("CloseBillTypeCodeStart").Text.ToString().Trim().CompareTo(this.FindControl("CloseBillTypeCodeEnd").Text.ToString().Trim()) > 0)
                MessageWindow.Show("付款类型编码应从小到大！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                // The base class turns the inputs into the query condition. When it reports false,
                // the form stays open so the user can correct the input.
                if (!this.CreateQueryConditionString())
                    return;
                // Closing happens only after a successful build, so a caller reading the condition
                // after the dialog returns sees a completed one.
                this.Close();
            }
        }

        /// <summary>
        /// 加载时触发的函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cwzz_AccTypeItemAccQc_Load(object sender, EventArgs e)
        {
            // Only the exact string "1" selects the add title. Values such as " 1" fall to the
            // query title even though the "state" control later receives the trimmed text.
            if (_state == "1")
                this.Text = "科目类型对应科目---增加";
            else
                this.Text = "科目类型对应科目---查询";
            // Clearing runs before the state copy below. If the "state" control is itself a
            // MyInputText, writing it first would have it blanked by the clearing loop.
            InitText();
            // Hands the mode to the input controls by name, so it travels with the other control
            // values the base class reads.
            this.FindControl("state").Text = _state.Trim();
        }

        /// <summary>
        /// Resets the text inputs and then unlocks the fields the caller's flags allow. Every
        /// flagged control is looked up by name and cast to MyInputText, so a layout without that
        /// name or type makes the cast fail.
        /// </summary>
        private void InitText()
        {
            // this.Controls holds only the form's direct children, so text inputs nested inside
            // panels or group boxes are not cleared here.
            foreach (Control ctl in this.Controls)
            {
                // The exact-type comparison excludes subclasses of MyInputText; an "is" test would
                // include them.
                if (ctl.GetType() == typeof(ZENLEREX.Win.UserControl.MyInputText))
                {
                    ((ZENLEREX.Win.UserControl.MyInputText)ctl).Text = string.Empty;
                }
            }

            // Both ends of a range are opened together so the OK handler's Start/End comparison
            // always has both values available to the user.
            if (sDeptCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("DeptCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("DeptCodeEnd"))).ReadOnly = false;
            }

            // Each flag is tested on its own, so any combination of pairs can be opened; the order
            // of these blocks has no effect.
            if (sCusCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("CusCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("CusCodeEnd"))).ReadOnly = false;
            }
            if (sPersonCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("PersonCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("PersonCodeEnd"))).ReadOnly = false;
            }
            if (sSupplierCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("SupplierCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("SupplierCodeEnd"))).ReadOnly = false;
            }
            // The project pair opened here is the one the OK handler validates under the
            // ProjectCodeStart/ProjectCodeEnd names.
            if (sProjectCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ProjectCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ProjectCodeEnd"))).ReadOnly = false;
            }
            if (sBankCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("BankCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("BankCodeEnd"))).ReadOnly = false;
            }
            if (sSSCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("SSCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("SSCodeEnd"))).ReadOnly = false;
            }
            // Material codes and material group codes are separate flags. Opening one pair does
            // not open the other.
            if (sMaterialCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("MaterialCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("MaterialCodeEnd"))).ReadOnly = false;
            }
            if (sMaterialGroupItemCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("MaterialGroupItemCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("MaterialGroupItemCodeEnd"))).ReadOnly = false;
            }
            // Inbound and outbound operation types have independent flags and independent range
            // checks on OK.
            if (sInOperationTypeCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("InOperationTypeCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("InOperationTypeCodeEnd"))).ReadOnly = false;
            }
            if (sOutOperationTypeCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("OutOperationTypeCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("OutOperationTypeCodeEnd"))).ReadOnly = false;
            }
            // The currency pair sits in a different position here than in the OK chain. That only
            // changes the order of unlocking, not which message appears first.
            if (sForeignCurrCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ForeignCurrCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ForeignCurrCodeEnd"))).ReadOnly = false;
            }
            if (sObjectCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ObjectCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ObjectCodeEnd"))).ReadOnly = false;
            }
            if (sFeeItemCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("FeeItemCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("FeeItemCodeEnd"))).ReadOnly = false;
            }
            // The sort-code pair matches the asset-category range check on OK.
            if (sSortCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("SortCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("SortCodeEnd"))).ReadOnly = false;
            }
            if (sWareHouseCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("WareHouseCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("WareHouseCodeEnd"))).ReadOnly = false;
            }
            // A single control is unlocked because TaxRate has no Start/End variant.
            if (sTaxRateCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("TaxRate"))).ReadOnly = false;
            }
            // The maker range uses MakerStart/MakerEnd without a "Code" suffix, matching the names
            // the OK handler compares.
            if (sMaker == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("MakerStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("MakerEnd"))).ReadOnly = false;
            }
            // The receipt-type pair, checked on OK just before the payment-type pair below.
            if (sArCloseBillTypeCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ArCloseBillTypeCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("ArCloseBillTypeCodeEnd"))).ReadOnly = false;
            }
            // The last pair to be unlocked. Its range is also the last check in the OK handler
            // before the condition string is built.
            if (sCloseBillTypeCode == "1")
            {
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("CloseBillTypeCodeStart"))).ReadOnly = false;
                ((ZENLEREX.Win.UserControl.MyInputText)(this.FindControl("CloseBillTypeCodeEnd"))).ReadOnly = false;
            }
        }
    }
}
