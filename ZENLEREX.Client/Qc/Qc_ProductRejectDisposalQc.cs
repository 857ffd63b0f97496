/*
 * Query-condition dialog opened by the list form. OK closes it only when
 * CreateQueryConditionString succeeds, leaving the built QueryCondition and TitleCondition for the
 * caller to read. Default restores the input controls through InputControlResume.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Qc
{
	public class Qc_ProductRejectDisposalQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{

		private System.ComponentModel.Container components = null;

		#region 构造函数等


		public Qc_ProductRejectDisposalQc()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		#endregion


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
            this.DefaultButton.Visible = true;
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);

			// 
			// Qc_ProductRejectDisposalQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Qc_ProductRejectDisposalQc";
			this.Name = "Qc_ProductRejectDisposalQc";
			this.ResumeLayout(false);
		}
		#endregion

        private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// On failure the dialog stays open so the input can be corrected.
			if (this.CreateQueryConditionString())
				this.Close();
		}
	}
}
