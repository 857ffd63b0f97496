/*
 * Query-condition dialog for the sales return list. OK asks the base class to build the condition
 * string and closes only when that succeeds, while Default restores the input controls to their
 * initial state without closing. The list reads QueryCondition after ShowDialog returns and runs a
 * query only when it is non-null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;


namespace ZENLEREX.Client.Kf 
{
	public class Kf_SellExitBillQc : FrmQueryConditionInput
	{
		#region 组件设计器产生的成员变量
		private System.ComponentModel.Container components = null;
		#endregion

		#region 构造和析构函数
		public Kf_SellExitBillQc()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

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
			// Kf_SellExitBillQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Kf_SellExitBillQc";
			this.Name = "Kf_SellExitBillQc";
			this.ResumeLayout(false);

		}
		#endregion

		#region 系统操作
		/// <summary>
		/// 默认按钮操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{	
			//恢复控件为默认状态
			this.InputControlResume();
		}
		#endregion

		#region 事件响应
		/// <summary>
		/// OK按钮操作，按条件合成为SQL语句
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			//通过基类方法生成SQL条件语句
			if (this.CreateQueryConditionString()) Close();
		}


		#endregion

	}
}
