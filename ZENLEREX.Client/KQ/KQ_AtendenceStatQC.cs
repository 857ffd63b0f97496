/*
 * Condition dialog opened by the attendance list's query action. OK calls the base
 * CreateQueryConditionString and closes only when that returns true; otherwise the dialog stays
 * open. The list then reads QueryCondition, and the default button calls the base
 * InputControlResume.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.KQ
{
	/// <summary>
	/// KQ_AtendenceStatQC 的摘要说明。
	/// </summary>
	public class KQ_AtendenceStatQC : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;


		public KQ_AtendenceStatQC()
		{
			// 该调用是 Windows 窗体设计器所必需的。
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
			// KQ_AtendenceStatQC
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "KQ_AtendenceStatQC";
			this.Name = "KQ_AtendenceStatQC";
			this.ResumeLayout(false);

		}
		#endregion

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			base.InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if(this.CreateQueryConditionString())
			{
				this.Close();
			}
		}

	}
}
