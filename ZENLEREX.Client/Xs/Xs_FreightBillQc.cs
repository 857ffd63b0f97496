/*
 * A query-condition dialog for freight bills, built on FrmQueryConditionInput and opened modally
 * by the list page's Query action. The Default button calls InputControlResume. The OK button
 * closes the dialog only if CreateQueryConditionString returns true. After the dialog closes, the
 * list page reads QueryCondition and runs a query only when it is not null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// Xs_FreightBill的查询条件输入部分。
	/// </summary>
	public class Xs_FreightBillQc : FrmQueryConditionInput
	{

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Xs_FreightBillQc()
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
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// OkButton
			// 
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// QcForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Xs_FreightBillQc";
			this.Name = "Xs_FreightBillQc";
			this.StateExplain = false;
		}
		#endregion
		#region 按钮操作
		/// <summary>
		/// 默认按钮操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}
		/// <summary>
		/// 确定按钮操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// If CreateQueryConditionString returns false, the dialog stays open, so the user can
			// correct the input.
			if(CreateQueryConditionString()) this.Close();
		}
		#endregion
	}
}
