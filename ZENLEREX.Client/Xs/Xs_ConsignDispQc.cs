/*
 * Collects search conditions for the dispatch list. On OK it sets two extra condition fields, then
 * builds the query string, and it closes only when building succeeds. Default restores the inputs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Xs
{
	public class Xs_ConsignDispQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		//
        private System.ComponentModel.Container components = null;
		//
		public Xs_ConsignDispQc()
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
			// Xs_ConsignDispQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Xs_ConsignDispQc";
			this.Name = "Xs_ConsignDispQc";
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
            // These values are written on every OK and replace anything typed, so each condition
            // string is built with KdFlag as "1" and Checker as "IS NOT NULL".
            FindControl("KdFlag").Text = "1";
            FindControl("Checker").Text = "IS NOT NULL";
			if(CreateQueryConditionString())Close();
		}
		#endregion
	}
}
