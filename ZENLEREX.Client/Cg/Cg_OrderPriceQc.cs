/*
 * Query-condition dialog for the order price list, which shows it modally and then reads its
 * QueryCondition and TitleCondition. OK closes the dialog only when the inherited
 * CreateQueryConditionString returns true, so a failed build keeps it open. The default button
 * calls InputControlResume, and the inputs come from the Cg_OrderPriceQc style code.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using ZENLEREX.Win.Common ;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Model;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// OrderPriceQc 的摘要说明。
	/// </summary>
	public class Cg_OrderPriceQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Cg_OrderPriceQc()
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
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Cg_OrderPriceQc";
			this.Name = "Cg_OrderPriceQc";
			this.StateExplain = false;
		}
		#endregion

		#region 事件
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if(CreateQueryConditionString())  Close();
		}
		#endregion
	}
}
