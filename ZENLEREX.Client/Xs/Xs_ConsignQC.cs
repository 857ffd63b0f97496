/*
 * Collects sales consignment query conditions for Xs_ConsignList, which reads the result from
 * QueryCondition after this dialog closes. Default restores the input controls, and OK builds the
 * condition string and closes only on success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 销售发货单查询条件界面
	/// </summary>
	public class Xs_ConsignQC : FrmQueryConditionInput
	{
		/// <summary>
		/// 设计器变量
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Xs_ConsignQC()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
            // Xs_ConsignQC
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.OkButton,
                                                                           this.DefaultButton});
            this.InputControlsStylesCode = "Xs_ConsignQC";
            this.Name = "Xs_ConsignQC";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 控件恢复
        /// </summary>
        private void  DefaultButton_Click(object sender, System.EventArgs e)
        {
            this.InputControlResume();
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // On every OK, the BillCode control is given this fixed text before the condition
            // string is built, replacing anything entered. FindControl must find a control with
            // that name.
            this.FindControl("BillCode").Text = "1450";
            // On failure the dialog stays open so the input can be corrected.
            if (this.CreateQueryConditionString())
            {
                this.Close();
            }

        }
    }
}
