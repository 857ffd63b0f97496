/*
 * A paste-special dialog that only collects choices. The four radio buttons share one group box,
 * so at most one can be checked, and the two check boxes are independent. The caller reads the
 * public controls after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 选择性粘贴：粘贴全部、公式、文字或格式，是否检查区域大小、是否跳过空单元。
	/// </summary>
	public class dialogPaste : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.RadioButton radioButtonAll;
		public System.Windows.Forms.RadioButton radioButtonFormula;
		public System.Windows.Forms.RadioButton radioButtonText;
		public System.Windows.Forms.RadioButton radioButtonFormat;
		public System.Windows.Forms.CheckBox checkBoxSameSize;
		public System.Windows.Forms.CheckBox checkBoxJumpBlank;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;

		public dialogPaste()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonAll = new System.Windows.Forms.RadioButton();
			this.radioButtonFormula = new System.Windows.Forms.RadioButton();
			this.radioButtonText = new System.Windows.Forms.RadioButton();
			this.radioButtonFormat = new System.Windows.Forms.RadioButton();
			this.checkBoxSameSize = new System.Windows.Forms.CheckBox();
			this.checkBoxJumpBlank = new System.Windows.Forms.CheckBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.groupBox1.Text = "粘贴";
			this.groupBox1.SetBounds(8, 8, 150, 118);
			this.radioButtonAll.Text = "全部(&A)";
			this.radioButtonAll.SetBounds(12, 18, 120, 22);
			this.radioButtonFormula.Text = "公式(&F)";
			this.radioButtonFormula.SetBounds(12, 42, 120, 22);
			this.radioButtonText.Text = "文字(&T)";
			this.radioButtonText.SetBounds(12, 66, 120, 22);
			this.radioButtonFormat.Text = "格式(&M)";
			this.radioButtonFormat.SetBounds(12, 90, 120, 22);
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {this.radioButtonAll, this.radioButtonFormula, this.radioButtonText, this.radioButtonFormat});
			this.checkBoxSameSize.Text = "检查区域大小(&S)";
			this.checkBoxSameSize.SetBounds(168, 20, 140, 22);
			this.checkBoxJumpBlank.Text = "跳过空单元(&B)";
			this.checkBoxJumpBlank.SetBounds(168, 46, 140, 22);
			this.btnOK.Text = "确定";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(168, 72, 74, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(168, 100, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(316, 134);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.groupBox1, this.checkBoxSameSize, this.checkBoxJumpBlank, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "选择性粘贴";
		}
	}
}
