/*
 * Query-condition dialog built on FrmQueryConditionInput that adds no controls of its own beyond
 * the base OK and Default buttons. Default hands restoring the inputs to the base form, and OK
 * closes only once the base form reports success building the condition string.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Qc
{
    public class Qc_MatCheckTargetQc : FrmQueryConditionInput
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// 构造器
        /// </summary>
        public Qc_MatCheckTargetQc()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            } 
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Both buttons come from the base form; this method only makes them visible and attaches
		/// the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Visible = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // DefaultButton
            // 
            this.DefaultButton.Visible = true;
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // Qc_MatCheckTargetQc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.OkButton,
                                                                          this.DefaultButton});
            this.InputControlsStylesCode = "Qc_MatCheckTargetQc";
            this.Name = "Qc_MatCheckTargetQc";
            this.ResumeLayout(false);
		}
		#endregion
        #region 事件函数
        /// <summary>
        /// 设定默认值
        /// </summary>
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            // Restoring inputs is left entirely to the base form.
            base.InputControlResume();
        }

        /// <summary>
        /// 确认操作
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // A false result keeps the dialog open so the user can correct the inputs.
            if (this.CreateQueryConditionString()==true)             
                this.Close();
        }
        #endregion
    }
}
