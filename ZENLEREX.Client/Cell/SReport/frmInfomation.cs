/*
 * Shows a ModelReport for confirmation before saving. The Load handler copies its fields into the
 * text boxes, and the OK handler checks the edits and writes them back into the same object.
 * InModelReport must be set before the form is shown, because Load reads it without a null check.
 * Callers test OKFlag rather than DialogResult, since the OK button closes the form itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 保存报表前确认报表信息：模板、报表名称(ReportNameEn时可改)、会计年度、会计期间和报表日期。
	/// 确定后信息写回InModelReport，OKFlag为1；取消时OKFlag为0。
	/// </summary>
	public class frmInfomation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtModel;
		private System.Windows.Forms.TextBox txtReportTime;
		private System.Windows.Forms.TextBox txtKjYear;
		private System.Windows.Forms.TextBox txtPeriod;
		private System.Windows.Forms.TextBox txtReportDate;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;
		/// <summary>
		/// 报表信息
		/// </summary>
		public ModelReport InModelReport = null;
		/// <summary>
		/// 报表名称可否修改
		/// </summary>
		public bool ReportNameEn = true;
		/// <summary>
		/// 1 确定，0 取消
		/// </summary>
		public int OKFlag = 0;

		public frmInfomation()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtModel = new System.Windows.Forms.TextBox();
			this.txtReportTime = new System.Windows.Forms.TextBox();
			this.txtKjYear = new System.Windows.Forms.TextBox();
			this.txtPeriod = new System.Windows.Forms.TextBox();
			this.txtReportDate = new System.Windows.Forms.TextBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.label1.Text = "报表模板：";
			this.label1.SetBounds(8, 12, 70, 18);
			this.txtModel.SetBounds(80, 10, 200, 21);
			this.txtModel.ReadOnly = true;
			this.label2.Text = "报表名称：";
			this.label2.SetBounds(8, 40, 70, 18);
			this.txtReportTime.Name = "txtReportTime";
			this.txtReportTime.SetBounds(80, 38, 200, 21);
			this.label3.Text = "会计年度：";
			this.label3.SetBounds(8, 68, 70, 18);
			this.txtKjYear.Name = "txtKjYear";
			this.txtKjYear.SetBounds(80, 66, 70, 21);
			this.label4.Text = "会计期间：";
			this.label4.SetBounds(156, 68, 70, 18);
			this.txtPeriod.Name = "txtPeriod";
			this.txtPeriod.SetBounds(230, 66, 50, 21);
			this.label5.Text = "报表日期：";
			this.label5.SetBounds(8, 96, 70, 18);
			this.txtReportDate.Name = "txtReportDate";
			this.txtReportDate.SetBounds(80, 94, 200, 21);
			this.btnOK.Text = "确定";
			this.btnOK.SetBounds(126, 126, 74, 23);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(206, 126, 74, 23);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(290, 158);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.txtModel, this.label2, this.txtReportTime,
				this.label3, this.txtKjYear, this.label4, this.txtPeriod, this.label5, this.txtReportDate, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "报表信息";
			this.Load += new System.EventHandler(this.frmInfomation_Load);
		}

		/// <summary>
		/// Runs on every load, so showing the same instance again refills the boxes from the
		/// object's current values.
		/// </summary>
		private void frmInfomation_Load(object sender, System.EventArgs e)
		{
			// Reset here so that a form shown again counts as cancelled until OK succeeds.
			OKFlag = 0;
			txtModel.Text = InModelReport.ModelCode + " " + InModelReport.ModelName;
			txtReportTime.Text = InModelReport.ReportTime;
			txtReportTime.ReadOnly = !ReportNameEn;
			txtKjYear.Text = InModelReport.KjYear.ToString();
			txtPeriod.Text = InModelReport.Period.ToString();
			txtReportDate.Text = InModelReport.ReportDate;
		}

		/// <summary>
		/// 报表名称不能为空，会计年度和会计期间必须是整数
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int iKjYear, iPeriod;
			string sMessage = null;
			// The checks run in order and stop at the first failure, so a blank name is reported
			// before the year and period are parsed.
			if (txtReportTime.Text.Trim() == "")
				sMessage = "报表名称不能为空！";
			else if (!int.TryParse(txtKjYear.Text.Trim(), out iKjYear) || !int.TryParse(txtPeriod.Text.Trim(), out iPeriod))
				sMessage = "会计年度和会计期间必须是整数！";
			else
			{
				InModelReport.ReportTime = txtReportTime.Text.Trim();
				InModelReport.KjYear = iKjYear;
				InModelReport.Period = iPeriod;
				// The report date is copied as trimmed text without any format check.
				InModelReport.ReportDate = txtReportDate.Text.Trim();
				OKFlag = 1;
				// Close sets no DialogResult here, and a modal form closed this way returns
				// Cancel, which is why OKFlag carries the outcome.
				this.Close();
				return;
			}
			// On any failure the warning is shown, the form stays open and nothing is written
			// back.
			MessageWindow.Show(sMessage, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
