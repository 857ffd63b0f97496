/*
 * Dialog where the user enters query conditions, with its inputs laid out from the Prj_ProjectQc
 * style code. Default restores the inputs through the inherited InputControlResume.
 */
using System;
using System.Drawing;
using System.ComponentModel; 
using System.Windows.Forms;
 using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Prj
{
	/// <summary>
	/// 项目物料配套查询器
	/// </summary>
	public class Prj_ProjectQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{ 		
		private System.ComponentModel.Container components = null;
		public Prj_ProjectQc()
		{		
			InitializeComponent();     
		}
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
		#region 部件设计器生成的代码 

		private void InitializeComponent()
		{
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Text = "默认(&D)";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.OkButton.Name = "OkButton";
			this.OkButton.Text = "确认(&O)";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Prj_ProjectQc";
			this.Name = "Prj_ProjectQc";
			this.StateExplain = false;
			this.Text = "项目管理查询条件";
		}
		#endregion
        
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// The dialog closes only when CreateQueryConditionString returns true; otherwise it
			// stays open so the input can be corrected.
			if(CreateQueryConditionString())
			{
				this.Close();
			}
		}
	}
}
