/*
 * Query-condition window for accounting subjects whose inputs come from the Cwzz_AccCodeQc style
 * set on the FrmQueryConditionInput base. The restore button resets the inputs through
 * InputControlResume. The OK button closes the window only when CreateQueryConditionString returns
 * true, so when it returns false the window stays open for correction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 会计科目查询条件输入设置窗口
	/// </summary>
	public class Cwzz_AccCodeQc : FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;

		#region 构造器、析构器
		/// <summary>
		/// 构造器
		/// </summary>
		public Cwzz_AccCodeQc()
		{
			// Windows 窗体设计器支持所必需的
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
		#endregion

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// Cwzz_AccCodeQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Cwzz_AccCodeQc";
			this.Name = "Cwzz_AccCodeQc";
			this.StateExplain = false;
			this.ResumeLayout(false);
		}
		#endregion

		#region 事件响应
		/// <summary>
		/// 当点击恢复按钮时
		/// </summary>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}

		/// <summary>
		/// 当点击确定按钮时
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if(CreateQueryConditionString())
				this.Close();
		}
		#endregion
	}
}
