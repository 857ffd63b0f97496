/*
 * Modal dialog for editing a formula text. The caller sets FormulaString, shows the form, then
 * reads DialogOK, which becomes 1 only through the OK button. Cancel or closing the window leaves
 * it at 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Dzbb
{
	/// <summary>
	/// 取数公式输入：编辑公式文字，确定时DialogOK为1。
	/// </summary>
	public class Dzbb_Formula : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFormula;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;
		/// <summary>
		/// 1 确定，0 取消
		/// </summary>
		public int DialogOK = 0;

		public Dzbb_Formula()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 公式
		/// </summary>
		public string FormulaString
		{
			get { return txtFormula.Text; }
			set { txtFormula.Text = value; }
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtFormula = new System.Windows.Forms.TextBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "取数公式：";
			this.label1.SetBounds(8, 8, 300, 18);
			this.txtFormula.Multiline = true;
			this.txtFormula.SetBounds(8, 28, 380, 80);
			this.btnOK.Text = "确定";
			this.btnOK.SetBounds(234, 116, 74, 23);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(314, 116, 74, 23);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(396, 148);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.txtFormula, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "取数公式";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Set before closing, so the caller reads 1 once the dialog returns.
			DialogOK = 1;
			this.Close();
		}
	}
}
