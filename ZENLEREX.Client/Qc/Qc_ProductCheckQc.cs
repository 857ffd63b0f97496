using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// Summary description for Qc_ProductCheckQc.
	/// </summary>
	public class Qc_ProductCheckQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Query-condition input dialog; the caller reads QueryCondition afterwards and treats null
		/// as cancelled.
		/// </summary>
		public Qc_ProductCheckQc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            // Qc_ProductCheckQc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.OkButton,
            this.DefaultButton});
            this.InputControlsStylesCode = "Qc_ProductCheckQc";
            this.Name = "Qc_ProductCheckQc";
            this.ResumeLayout(false);

        }
		#endregion


		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			//恢复查询条件
			InputControlResume();
		}

		/// <summary>
		/// Closes only when the entered conditions pass the input rules, so an invalid entry keeps
		/// the dialog open.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			//生成并检查输入框中的内容是否符合录入规则
			if (CreateQueryConditionString()) 
				this.Close();
		
		}
	}
}
