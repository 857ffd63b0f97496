/*
 * Collects a 1-based first and last sheet number for deleting a range of sheets. The caller reads
 * both public NumericUpDown values after OK, since the buttons only set DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 删除表页：从第几页到第几页(从1开始)。
	/// </summary>
	public class dialogSheetDelete : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.NumericUpDown numericUpDown1;
		public System.Windows.Forms.NumericUpDown numericUpDown2;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;

		public dialogSheetDelete()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "从第";
			this.label1.SetBounds(8, 12, 40, 18);
			this.numericUpDown1.SetBounds(50, 10, 60, 21);
			this.numericUpDown1.Minimum = 1;
			this.numericUpDown1.Maximum = 999;
			this.label2.Text = "页到第";
			this.label2.SetBounds(114, 12, 46, 18);
			this.numericUpDown2.SetBounds(162, 10, 60, 21);
			this.numericUpDown2.Minimum = 1;
			this.numericUpDown2.Maximum = 999;
			this.btnOK.Text = "确定";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(68, 40, 74, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(148, 40, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(230, 72);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.numericUpDown1, this.label2, this.numericUpDown2, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "删除表页";
		}
	}
}
