/*
 * Collects query conditions for the approval list. OK closes the dialog only when
 * CreateQueryConditionString succeeds, so invalid input keeps it open. Default calls
 * InputControlResume on the inputs. The caller reads QueryCondition after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ft
{
	public class Ft_ApproveQc : FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Ft_ApproveQc()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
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
            // Ft_ApproveQc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.OkButton,
        this.DefaultButton});
            this.InputControlsStylesCode = "Ft_ApproveQc";
            this.Name = "Ft_ApproveQc";
            this.ResumeLayout(false);

		}
		#endregion

        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            this.InputControlResume();
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            if (this.CreateQueryConditionString())
                this.Close();
        }
    }
}
