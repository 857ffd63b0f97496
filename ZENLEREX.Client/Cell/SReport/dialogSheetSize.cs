/*
 * Holds a column count (1..9999) and a row count (1..99999) for one sheet. The caller loads both
 * public NumericUpDown values, shows the dialog and reads them back on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 表页尺寸：列数和行数。
	/// </summary>
	public class dialogSheetSize : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.NumericUpDown numericUpDownCol;
		public System.Windows.Forms.NumericUpDown numericUpDownRow;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;

		public dialogSheetSize()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownCol = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownRow = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "列数：";
			this.label1.SetBounds(8, 12, 50, 18);
			this.numericUpDownCol.SetBounds(60, 10, 80, 21);
			this.numericUpDownCol.Minimum = 1;
			this.numericUpDownCol.Maximum = 9999;
			this.label2.Text = "行数：";
			this.label2.SetBounds(8, 40, 50, 18);
			this.numericUpDownRow.SetBounds(60, 38, 80, 21);
			this.numericUpDownRow.Minimum = 1;
			this.numericUpDownRow.Maximum = 99999;
			this.btnOK.Text = "确定";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(150, 8, 74, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(150, 36, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(232, 68);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.numericUpDownCol, this.label2, this.numericUpDownRow, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "表页尺寸";
		}
	}
}
