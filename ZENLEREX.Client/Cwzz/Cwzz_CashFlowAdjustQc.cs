/*
 * Query-condition dialog that shows the inherited OK and Default buttons, takes its input control
 * styles under its own name, and closes only after a query condition string is built.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cwzz
{
	public class Cwzz_CashFlowAdjustQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;

		public Cwzz_CashFlowAdjustQc()
		{
			InitializeComponent();
		}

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

		#region 窗体设计器生成的代码
		/// <summary>
		/// The inherited OK and Default buttons are shown and wired here.
		/// </summary>
		private void InitializeComponent()
		{
			base.SuspendLayout();

			OkButton.Visible = true;
			OkButton.Click += new System.EventHandler(OkButton_Click);

			DefaultButton.Visible = true;
			DefaultButton.Click += new System.EventHandler(DefaultButton_Click);

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  OkButton,
                                                                                  DefaultButton});  
			this.InputControlsStylesCode="Cwzz_CashFlowAdjustQc";																							
			this.Name = "Cwzz_CashFlowAdjustQc";

			this.ResumeLayout(false);
		}
		#endregion



		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();  //默认，恢复默认值
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// The dialog stays open when this returns false.
			if(this.CreateQueryConditionString())  //确定
			{				
				this.Close();
			}
		}
	}
}
