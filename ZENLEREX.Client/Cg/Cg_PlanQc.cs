/*
 * Query-condition dialog for purchase plans, built on the shared condition-input form, which lays
 * out its inputs from the "Cg_PlanQc" style code. The default button restores the inputs. OK
 * closes the dialog only after a condition string has been built successfully, so a failed build
 * leaves the dialog open for correction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cg
{
    /// <summary>
    /// Cg_PlanQc 的摘要说明。
    /// </summary>
    public class Cg_PlanQc : FrmQueryConditionInput
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Cg_PlanQc()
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
            // Designer components are released only on an explicit dispose, and before the base
            // form cleans up.
            if (disposing && components != null)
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
            this.SuspendLayout();
            // 
            // DefaultButton
            // 
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // Cg_PlanQc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.InputControlsStylesCode = "Cg_PlanQc";
            this.Name = "Cg_PlanQc";
            this.StateExplain = false;
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// State code the caller can set before showing the dialog; it starts as "01".
        /// </summary>
        private string _sPlanQcState = "01";

        public string sPlanQcState
        {
            get { return _sPlanQcState; }
            set { _sPlanQcState = value; }
        }
        
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            InputControlResume();
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            if (CreateQueryConditionString())
                this.Close();
        }
    }
}
