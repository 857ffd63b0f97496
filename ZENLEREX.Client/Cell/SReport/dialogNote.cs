/*
 * A modal text-entry dialog whose label and multi-line box are public so the caller can set the
 * prompt and read the text, with OK and Cancel closing it by DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 索引、注释的输入框：调用者设置标题和提示，读取输入的文字。
	/// </summary>
	public class dialogNote : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.RichTextBox richTextBox1;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;

		public dialogNote()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "请输入单元索引";
			this.label1.SetBounds(8, 8, 300, 18);
			this.richTextBox1.SetBounds(8, 28, 300, 110);
			this.btnOK.Text = "确定";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(154, 146, 74, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(234, 146, 74, 23);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(316, 178);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.richTextBox1, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "索引";
		}
	}
}
