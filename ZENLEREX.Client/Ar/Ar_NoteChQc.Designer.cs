using System;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// 票据管理查询条件输入窗口1所有票据查询条件
	/// </summary>
	public class Ar_NoteChQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region 构造函数
		public Ar_NoteChQc()
		{
			// 该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();
		}
		#endregion


		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
			// Ar_NoteChQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					  this.OkButton,
					  this.DefaultButton});
			this.InputControlsStylesCode = "Ar_NoteChQc";
			this.Name = "Ar_NoteChQc";
			this.ResumeLayout(false);

		}
		#endregion

        // 条件还原
        private void DefaultButton_Click( object sender, System.EventArgs e )
        {
            InputControlResume();
        }

		// 确认按钮处理
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if( CreateQueryConditionString() ) this.Close();
		}
	}
}
