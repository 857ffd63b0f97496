/*
 * Query-condition dialog for the card list, whose inputs are laid out from the Gdzc_CardQc style
 * code. OK builds the condition through the inherited CreateQueryConditionString and closes the
 * dialog only when that succeeds. Default restores the inputs through InputControlResume. The card
 * list reads QueryCondition after the dialog closes and treats null as no new query.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl.InputBox;
using ZENLEREX.Win.UserControl.InputText;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// 资产卡片列表查询条件。
	/// </summary>
	public class Gdzc_CardQc : FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

        public Gdzc_CardQc()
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
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// DefaultButton
			// 
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// Gdzc_CardQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Gdzc_CardQc";
			this.Name = "Gdzc_CardQc";
			this.StateExplain = false;
			this.Text = "资产卡片列表查询条件";

		}
		#endregion
        
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            this.InputControlResume();
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // If building the condition fails, the dialog stays open so the inputs can be
            // corrected.
            if (!this.CreateQueryConditionString()) return;

            this.Close();
        }
	}
}
