/*
 * Collects search conditions under the Xs_ConsignFreightQC input style. OK builds the condition
 * string and closes only when that succeeds, otherwise the form stays open. Default restores the
 * inputs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Xs
{
	public class Xs_ConsignFreightQC : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		//
        private System.ComponentModel.Container components = null;
		//
		public Xs_ConsignFreightQC()
		{
			InitializeComponent();
		}

		//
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
        //
		#region Windows 窗体设计器生成的代码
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
			// Xs_ConsignFreightQC
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Xs_ConsignFreightQC";
			this.Name = "Xs_ConsignFreightQC";
			this.ResumeLayout(false);

		}
		#endregion
		//
		#region 条件恢复与查询处理方法		
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}
		//
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if(CreateQueryConditionString())Close();
		}
		#endregion
	}
}
