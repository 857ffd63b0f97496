/*
 * Collects query conditions for the stock check list and returns them through QueryCondition. OK
 * closes the dialog only when CreateQueryConditionString succeeds, and Default resets the inputs.
 * When the account setting Qc_StockCheckIsSecret is "1" and the Checker radio group's value is not
 * "IS NOT NULL", the supplier code and inform code inputs are disabled. Load reads that setting
 * into sIsSerectControl, and the radio handler reads it on every change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Qc
{
    /// <summary>
    /// 二次检验条件查询
    /// </summary>
    public class Qc_StockCheckQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
    {
        //【 Private Member Variables 】
        private System.ComponentModel.Container components = null;     //用于释放对像
        /// <summary>
        /// Stays "0" until Load reads the account setting, so a radio change before Load leaves the
        /// inputs enabled.
        /// </summary>
        private string sIsSerectControl = "0";

        public Qc_StockCheckQc()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 重写确定按钮
            OkButton.Visible = true;
            OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 重写复原按钮
            DefaultButton.Visible = true;
            DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // Qc_StockCheckQc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.OkButton, this.DefaultButton });
            this.Load += new System.EventHandler(this.Qc_StockCheckQc_Load);
            this.RadioButtonCheckedChanged += new System.EventHandler(this.Qc_StockCheckQc_RadioButtonCheckedChanged);
            this.InputControlsStylesCode = "Qc_StockCheckQc";
            this.Name = "Qc_StockCheckQc";
            this.ResumeLayout(false);

        }
        #endregion

 
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            //返回缺省值
            this.InputControlResume();
        }

        /// <summary>
        /// A failed condition build keeps the dialog open so the input can be corrected.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            //检验当前输入是否正确,并将与当前条件相关的输入结果返回[控件的Property->QueryCondition]
            if (this.CreateQueryConditionString())                   
                this.Close();
        }

        private void Qc_StockCheckQc_Load(object sender, System.EventArgs e)
        {
            GroupRadioButton c_Checker = (GroupRadioButton)this.FindControl("Checker");
            MyInputText c_SupplierCode = (MyInputText)this.FindControl("SupplierCode");
            MyInputText c_InformCode = (MyInputText)this.FindControl("InformCode");

            sIsSerectControl = StaticVariable.GetAccInformation("Qc_StockCheckIsSecret");
            // Only disables the inputs here and leaves their values in place.
            if (sIsSerectControl == "1" && c_Checker.value != "IS NOT NULL")
            {
                c_SupplierCode.Enabled = false;
                c_InformCode.Enabled = false;
            }
        }

        private void Qc_StockCheckQc_RadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            GroupRadioButton c_Checker = (GroupRadioButton)this.FindControl("Checker");
            MyInputText c_SupplierCode = (MyInputText)this.FindControl("SupplierCode");
            MyInputText c_InformCode = (MyInputText)this.FindControl("InformCode");
            MyInputText c_SupplierName = (MyInputText)this.FindControl("SupplierName");
            // When restricted, also resets supplier name, supplier code and inform code to their
            // defaults, so a hidden value cannot stay in the condition. The other branch
            // re-enables only code and inform code.
            if (sIsSerectControl == "1" && c_Checker.value != "IS NOT NULL")
            {
                c_SupplierCode.Enabled = false;
                c_InformCode.Enabled = false;
                c_InformCode.ResumeDefaultValue();
                c_SupplierName.ResumeDefaultValue();
                c_SupplierCode.ResumeDefaultValue();
            }
            else
            {
                c_SupplierCode.Enabled = true;
                c_InformCode.Enabled = true;
            }
        }
    }
}
