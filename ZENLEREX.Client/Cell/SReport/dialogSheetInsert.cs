/*
 * Collects how many sheets to insert or append (1..99) and where they come from: a blank sheet, a
 * copy of the current sheet, or sheets from a report file. The caller reads the public radio
 * buttons, the count and m_strFileName once the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 插入、追加表页：页数，插入空白页、当前页的复制或文件中的表页(m_strFileName)。
	/// </summary>
	public class dialogSheetInsert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.NumericUpDown numericUpDown1;
		public System.Windows.Forms.RadioButton radioButtonBlank;
		public System.Windows.Forms.RadioButton radioButtonCurrent;
		public System.Windows.Forms.RadioButton radioButtonFile;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;
		/// <summary>
		/// 选择的报表文件
		/// </summary>
		public string m_strFileName = "";

		public dialogSheetInsert()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.radioButtonBlank = new System.Windows.Forms.RadioButton();
			this.radioButtonCurrent = new System.Windows.Forms.RadioButton();
			this.radioButtonFile = new System.Windows.Forms.RadioButton();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "页数：";
			this.label1.SetBounds(8, 12, 50, 18);
			this.numericUpDown1.SetBounds(60, 10, 60, 21);
			this.numericUpDown1.Minimum = 1;
			this.numericUpDown1.Maximum = 99;
			this.radioButtonBlank.Text = "空白页(&B)";
			this.radioButtonBlank.SetBounds(8, 38, 140, 22);
			this.radioButtonCurrent.Text = "当前页的复制(&C)";
			this.radioButtonCurrent.SetBounds(8, 62, 140, 22);
			this.radioButtonFile.Text = "文件中的表页(&F)...";
			this.radioButtonFile.SetBounds(8, 86, 140, 22);
			this.btnOK.Text = "确定";
			this.btnOK.SetBounds(156, 8, 74, 23);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(156, 36, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(238, 116);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.numericUpDown1, this.radioButtonBlank, this.radioButtonCurrent, this.radioButtonFile, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "插入表页";
		}

		/// <summary>
		/// 选“文件中的表页”时先选择文件，不选文件不能确定
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (radioButtonFile.Checked)
			{
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Filter = "报表文件 (*.cll;*.mod;*.rep)|*.cll;*.mod;*.rep|所有文件 (*.*)|*.*";
				// Cancelling the file chooser returns without setting DialogResult, so this dialog
				// stays open and the choice can still be changed.
				if (dlg.ShowDialog() != DialogResult.OK) return;
				m_strFileName = dlg.FileName;
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
