/*
 * Asks twice for a sheet password, masking both boxes. It does not compare them, so the caller
 * reads textBox1 and textBox2 after OK and checks that they match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 表页保护：密码和确认密码。
	/// </summary>
	public class dialogSheetProtect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.TextBox textBox2;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;

		public dialogSheetProtect()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "密码：";
			this.label1.SetBounds(8, 12, 70, 18);
			this.textBox1.SetBounds(80, 10, 134, 21);
			this.textBox1.PasswordChar = '*';
			this.label2.Text = "确认密码：";
			this.label2.SetBounds(8, 40, 70, 18);
			this.textBox2.SetBounds(80, 38, 134, 21);
			this.textBox2.PasswordChar = '*';
			this.btnOK.Text = "确定";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(60, 68, 74, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(140, 68, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(222, 100);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.textBox1, this.label2, this.textBox2, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "表页保护";
		}
	}
}
