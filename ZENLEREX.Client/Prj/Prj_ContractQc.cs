/*
 * Dialog for entering project contract query conditions, built on the base query-condition input
 * form: it shows the OK and default buttons and restores default inputs or builds the condition
 * string.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
 

namespace ZENLEREX.Client.Prj
{
	public class Prj_ContractQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Prj_ContractQc()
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
				if(components != null)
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
            this.OkButton.Visible = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.DefaultButton.Visible = true;
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// 此 Frm 
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.OkButton, this.DefaultButton });
            this.InputControlsStylesCode = "Prj_ContractQc";
            this.Name = "Prj_ContractQc";
			this.ResumeLayout(false);
		}
		#endregion

        private void DefaultButton_Click(object sender, EventArgs e) {
            // Resets the inputs through the base form and leaves the dialog open.
            base.InputControlResume();
        }

        private void OkButton_Click(object sender, EventArgs e) {
            // When building fails, the form stays open so the input can be corrected.
            if (base.CreateQueryConditionString()) {
                this.Close();
            }
        }

	}
}
