/*
 * Query-condition dialog: Default restores the inputs through InputControlResume. OK closes the
 * dialog only when CreateQueryConditionString returns true, so a condition that cannot be built
 * keeps the dialog open for correction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
namespace ZENLEREX.Client.Ar
{
    public class Ar_NoteQc :ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
        private System.ComponentModel.Container components = null;

		public Ar_NoteQc()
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

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.OkButton.Visible = true;
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Visible = true;
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Ar_NoteQc";
			this.Name = "Ar_NoteQc";
			this.ResumeLayout(false);

		}

        #region 默认查询按钮处理
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            InputControlResume();
        }
        #endregion
        #region 确定查询按钮处理
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            if(this.CreateQueryConditionString())
                this.Close();
        }
        #endregion
	}
}
