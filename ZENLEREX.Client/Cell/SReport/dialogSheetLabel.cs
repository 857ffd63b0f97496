/*
 * Edits one sheet label. The caller fills textBox1 beforehand and reads it back when OK closes the
 * dialog, and the text is not checked here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 设置页签：表页的名称。
	/// </summary>
	public class dialogSheetLabel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox1;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;

		public dialogSheetLabel()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "页签：";
			this.label1.SetBounds(8, 12, 50, 18);
			this.textBox1.SetBounds(60, 10, 154, 21);
			this.btnOK.Text = "确定";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(60, 40, 74, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(140, 40, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(222, 72);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.textBox1, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "设置页签";
		}
	}
}
