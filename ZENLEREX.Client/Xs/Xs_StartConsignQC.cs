/*
 * Collects query conditions for Xs_StartConsignList in a modal dialog whose OK and Default buttons
 * come from the base input form. OK builds the condition through CreateQueryConditionString and
 * closes only when that returns true, so a failed build keeps the dialog open; Default restores
 * the input controls. The list reads QueryCondition after ShowDialog returns and queries only when
 * it is non-null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// Xs_StartConsignQC 的摘要说明。
	/// </summary>
	public class Xs_StartConsignQC : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Xs_StartConsignQC()
		{
			//初始化界面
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
			// Xs_StartConsignQC
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Xs_StartConsignQC";
			this.Name = "Xs_StartConsignQC";
			this.ResumeLayout(false);

		}
		#endregion
		#region 按钮事件
		//当按下默认按钮
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			//恢复控件
			this.InputControlResume();
		}

		//当按下确定按钮
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			//创建查询条件
			if(this.CreateQueryConditionString()) 
                this.Close();
		}


		#endregion
	}
}
