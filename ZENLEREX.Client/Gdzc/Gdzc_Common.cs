/*
 * Reads a company's current fixed-asset accounting period once, in the constructor, through
 * Gdzc_Common_QueryCurrent, and keeps only the first returned row. Each property then returns one
 * column of that row as trimmed text. If the call fails, an error box is shown. If the call fails
 * or returns no rows, every property returns an empty string and both flag methods return false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// 固定资产当前会计期间:按公司从服务器读取当前年度、期间、期间起止日期、
	/// 最后业务日期、本期是否已计提折旧和本位币
	/// </summary>
	public class Gdzc_Common
	{
		/// <summary>
		/// Stays null when the query fails or returns no rows; Value checks for that.
		/// </summary>
		private DataRow drCurrent = null;

		/// <summary>
		/// 读取公司的当前会计期间,读取失败时显示服务器的提示
		/// </summary>
		public Gdzc_Common(string sCompanyID)
		{
			DataTable dtCondition = new DataTable("QueryCondition");
			dtCondition.Columns.Add("Name");
			dtCondition.Columns.Add("Value");
			dtCondition.Rows.Add(new object[] { "CompanyID", sCompanyID });
			DataSet dsIn = new AccessDataSet().CreatInDataSet("Gdzc_Common_QueryCurrent");
			dsIn.Tables.Add(dtCondition);
			DataSet dsOut;
			// Only Rows[0] of ReturnTable is kept, and any further rows are ignored.
			if (StaticVariable.sZENLEREXWebService.Execute(dsIn, out dsOut))
			{
				if (dsOut.Tables["ReturnTable"].Rows.Count > 0)
					drCurrent = dsOut.Tables["ReturnTable"].Rows[0];
			}
			else
				MessageWindow.Show(dsOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// 当前期间的某项值,没有时为空
		/// </summary>
		private string Value(string sName)
		{
			// A missing column also yields an empty string, so an absent AccRate or DeprFlag
			// column does not throw.
			if (drCurrent == null || !drCurrent.Table.Columns.Contains(sName))
				return string.Empty;
			return drCurrent[sName].ToString().Trim();
		}

		/// <summary>
		/// 当前会计年度
		/// </summary>
		public string CurrentYear
		{
			get { return Value("KjYear"); }
		}
		/// <summary>
		/// 当前会计期间
		/// </summary>
		public string CurrentPeriod
		{
			get { return Value("Period"); }
		}
		/// <summary>
		/// 当前期间的开始日期
		/// </summary>
		public string CurrentBeginDate
		{
			get { return Value("BeginDate"); }
		}
		/// <summary>
		/// 当前期间的结束日期
		/// </summary>
		public string CurrentEndDate
		{
			get { return Value("EndDate"); }
		}
		/// <summary>
		/// 当前期间最后的业务日期(计提折旧日期),变动和减少日期不能早于此日期
		/// </summary>
		public string CurrentMaxDateTime
		{
			get { return Value("MaxDateTime"); }
		}
		/// <summary>
		/// 本位币编码、名称和汇率
		/// </summary>
		public string ForeignCurrCode
		{
			get { return Value("ForeignCurrCode"); }
		}
		public string ForeignCurrName
		{
			get { return Value("ForeignCurrName"); }
		}
		public string AccRate
		{
			get { return Value("AccRate"); }
		}

		/// <summary>
		/// 当前期间是否已计提折旧
		/// </summary>
		public bool CurrentDeprFlag()
		{
			// The comparison ignores case: "True" gives true, while "1" or an empty value gives
			// false.
			return Value("DeprFlag").ToLower() == "true";
		}

		/// <summary>
		/// 是否设置了本位币
		/// </summary>
		public bool StandForeign()
		{
			// True whenever the trimmed ForeignCurrCode is non-empty, so it is false when the
			// period could not be read.
			return ForeignCurrCode != string.Empty;
		}
	}
}
