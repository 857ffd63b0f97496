/*
 * Query-condition form for manual balancing, built on FrmQueryConditionInput with its inputs
 * styled by "Kf_HandbalanceQuery". On OK it stores "1" or "0" in supplierboxName, depending on
 * whether the invoice-supplier checkbox is ticked, and requires a supplier code when it is. The
 * form closes only once the base class builds the query string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using System.Data.OleDb;

namespace ZENLEREX.Client.Kf
{
	/// <summary>
	/// 手工平衡查询条件界面
	/// </summary>
	public class Kf_HandBalanceQc : FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;
		//供应商编码ctrl
		private string _supplierboxName = string.Empty;
		public Kf_HandBalanceQc()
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
			// Kf_HandBalanceQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Kf_HandbalanceQuery";
			this.Name = "Kf_HandBalanceQc";
			this.ResumeLayout(false);

		}
		#endregion
		#region 参数
	/// <summary>
	/// 供应商编码ctrl
	/// </summary>
	[CategoryAttribute("新增"),DescriptionAttribute("查询返回表名")]
	public string supplierboxName
	{
		get{return _supplierboxName;}
		set{_supplierboxName=value;}
	}
		#endregion
		#region 事件定义
		//清空查询条件输入框输入的值，并设置焦点
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			//调用清空查询条件输入框输入的值方法
			InputControlResume();
		}
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			#region 发票供应商
			//如果查询发票供应商查询框勾选
			if(((InputCheckBox)this.FindControl("SupplierCheckBox")).Checked == true)
			{
				// "1" is set before the empty-code check, so it stays "1" even when that check
				// returns early and the form stays open.
				_supplierboxName="1";
				//如果查询条件发票供应商为空
				if(this.FindControl("InSupplierCode").Text.Trim() == "")
				{
					Win.Common.MessageWindow.Show("\"发票供应商\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.FindControl("InSupplierCode").Focus();
					return;
				}
		
			}
			else
				_supplierboxName="0";
			
			#endregion


			// If building the condition string returns false, the form stays open so the user can
			// correct the input.
			if(this.CreateQueryConditionString() == true)
			{
				this.Close();
			}
		
		}
		#endregion

	}
}
