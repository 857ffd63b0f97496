/*
 * A dialog for a row height, and through the protected constructor for similar sizes such as
 * column width. The caller passes the current value in both units, and choosing a unit in the
 * combo box shows that unit's value. OK closes the dialog only after a non-negative integer is
 * typed, leaving the value in the public textBox1 and the unit in comboBox1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 设置行高：下拉框的序号是行高的单位(0、1)，切换单位时显示该单位的当前行高。列宽对话框dialogWidth同此。
	/// </summary>
	public class dialogHeight : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.ComboBox comboBox1;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;
		/// <summary>
		/// 各单位的当前行高，按单位序号
		/// </summary>
		private int[] iValues;
		/// <summary>
		/// 设置项的名称：行高或列宽
		/// </summary>
		private string sItem;

		/// <summary>
		/// 单位1和单位0的当前行高
		/// </summary>
		public dialogHeight(int iValue1, int iValue0) : this(iValue1, iValue0, "行高")
		{
		}

		protected dialogHeight(int iValue1, int iValue0, string sItemName)
		{
			sItem = sItemName;
			// sItem is set first because InitializeComponent uses it for the label and the title.
			InitializeComponent();
			// Values are stored in combo order, index 0 for pixels and 1 for 0.1 mm, which
			// reverses the argument order: dialogHeight(50, 20) stores {20, 50}, and choosing
			// index 1 shows 50.
			iValues = new int[] {iValue0, iValue1};
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = sItem + "：";
			this.label1.SetBounds(8, 12, 50, 18);
			this.textBox1.SetBounds(60, 10, 70, 21);
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {"像素", "0.1毫米"});
			this.comboBox1.SetBounds(134, 10, 80, 21);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			this.btnOK.Text = "确定";
			this.btnOK.SetBounds(60, 40, 74, 23);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(140, 40, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(222, 72);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.textBox1, this.comboBox1, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = sItem;
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBox1.SelectedIndex >= 0) textBox1.Text = iValues[comboBox1.SelectedIndex].ToString();
		}

		/// <summary>
		/// 行高(列宽)必须是不小于0的整数
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int iValue;
			// Non-numeric or negative text keeps the dialog open, and only a valid value sets
			// DialogResult to OK, which closes it.
			if (!int.TryParse(textBox1.Text.Trim(), out iValue) || iValue < 0)
			{
				ZENLEREX.Win.Common.MessageWindow.Show(sItem + "必须是不小于0的整数！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
