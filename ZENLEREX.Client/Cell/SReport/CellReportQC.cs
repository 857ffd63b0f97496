/*
 * A dialog for choosing which saved report of a template to open. The caller sets ReportModelCode
 * before showing it, and the load handler fills the ReportTime combo box from the server. OK
 * closes the dialog only when CreateQueryConditionString accepts the input, and the default button
 * restores the input controls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 打开报表：从该模板已保存的报表中选择报表期间，条件ReportTime。
	/// </summary>
	public class CellReportQC : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// 报表模板编码
		/// </summary>
		public string ReportModelCode = "";

		public CellReportQC()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.ClientSize = new System.Drawing.Size(300, 90);
			this.InputControlsStylesCode = "CellReportQC";
			this.Name = "CellReportQC";
			this.Text = "打开报表";
			this.Load += new System.EventHandler(this.CellReportQC_Load);
		}

		/// <summary>
		/// 报表期间列表：XML_QueryReport_QueryReport 查询该模板的报表
		/// </summary>
		private void CellReportQC_Load(object sender, System.EventArgs e)
		{
			InputComboBox cbReportTime = (InputComboBox)FindControl("ReportTime");
			DataSet dsIn = new AccessDataSet().CreatInDataSet("XML_QueryReport_QueryReport");
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			dt.Rows.Add(new object[] {"ReportModelCode", ReportModelCode});
			dsIn.Tables.Add(dt);
			DataSet dsOut = new DataSet();
			// On failure the message comes from the first row of the response's Exception table,
			// and the list stays empty.
			if (!StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsOut))
			{
				MessageWindow.Show(dsOut.Tables["Exception"].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Each saved report adds its trimmed ReportTime as both the item's text and its value.
			foreach (DataRow dr in dsOut.Tables["ReturnTable"].Rows)
				cbReportTime.AddItem(dr["ReportTime"].ToString().Trim(), dr["ReportTime"].ToString().Trim());
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// The dialog stays open whenever CreateQueryConditionString returns false.
			if (CreateQueryConditionString()) this.Close();
		}

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}
	}
}
