/*
 * A customer query-condition dialog on FrmQueryConditionInput, with input controls styled by the
 * Gy_CustomerQC code. OK closes the form only when CreateQueryConditionString returns true.
 * Default calls InputControlResume. Gy_CustomerList reads QueryCondition and TitleCondition after
 * the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLEREX.Win.Frm;


namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// Gy_CustomerQc 的摘要说明。
	/// </summary>
	public class Gy_CustomerQC : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		public Gy_CustomerQC()
		{
			//
			// Windows 窗体设计支持所必需的
			//
			InitializeComponent();

		}

		private System.ComponentModel.Container components = null;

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
			// Gy_CustomerQC
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Gy_CustomerQC";
			this.Name = "Gy_CustomerQc";
			this.ResumeLayout(false);

		}
		#endregion

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			//默认按钮事件
			InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if(CreateQueryConditionString())
				this.Close();
		}
	}
}
