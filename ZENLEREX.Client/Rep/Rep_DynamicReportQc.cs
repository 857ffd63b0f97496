/*
 * A report condition dialog built on the base input form, whose controls come from the
 * condition-window code. On OK, the base class first builds its QueryCondition tables. Each
 * QueryItem row then gets its Value looked up by the row's trimmed Name. AllQueryItem is only
 * stored and returned here.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Client.Rep
{
	/// <summary>
	/// 报表取数条件：输入控件来自条件窗口代码(ConSource)的外观；确定后各条件的值写入条件项QueryItem
	/// 同名(Name)行的Value，报表计算时用它替换公式中的参数。
	/// </summary>
	public class Rep_DynamicReportQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private NameValueCollection nvAllQueryItem = null;
		private DataTable dtQueryItem = null;

		/// <summary>
		/// 报表模板编码和条件窗口代码
		/// </summary>
		public Rep_DynamicReportQc(string ReportModelCode, string GroupInputCode)
		{
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.ClientSize = new System.Drawing.Size(500, 300);
			// The input controls are laid out from GroupInputCode; ReportModelCode is not read in
			// this class.
			this.InputControlsStylesCode = GroupInputCode;
			this.Name = "Rep_DynamicReportQc";
			this.Text = "报表取数条件";
		}

		/// <summary>
		/// 全部条件项：编码和对应的名称项
		/// </summary>
		public NameValueCollection AllQueryItem
		{
			get { return nvAllQueryItem; }
			set { nvAllQueryItem = value; }
		}

		/// <summary>
		/// 本报表的条件项(Name、Value、ReplaceContent1..5)
		/// </summary>
		public DataTable QueryItem
		{
			get { return dtQueryItem; }
			set { dtQueryItem = value; }
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// When building the condition string fails, the dialog stays open and QueryItem is
			// left unchanged.
			if (!CreateQueryConditionString()) return;
			// Only the Name column is checked, but each row must also have a Value column to
			// receive the looked-up condition.
			if (dtQueryItem != null && dtQueryItem.Columns.Contains("Name"))
			{
				foreach (DataRow dr in dtQueryItem.Rows)
					dr["Value"] = ZENLEREX.Win.Common.GetQueryConditionValue.GetValue(QueryCondition.Tables["QueryCondition"], dr["Name"].ToString().Trim());
			}
			this.Close();
		}

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			// This restores the base input controls to their defaults; QueryItem values already
			// written stay as they are.
			InputControlResume();
		}
	}
}
