/*
 * Opens the report editor for the one report model whose code is held in MenuIndex.
 * ReportManagement first calls GetReportModelInfo, which queries "CR_ReportModel_QueryOne" with
 * that code and keeps the reply in BaseSetDataTable. Only when exactly one row comes back does it
 * fill a CommonReport from that row and show it. Otherwise it shows an error message.
 */
using System;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Client.CR
{
	/// <summary>
	/// 报表管理。
	/// </summary>
	public class ReportManagementOnMenu: IMenuIndex
	{
		/// <summary>
		/// Set by GetReportModelInfo and read by ReportManagement from row 0, which is only reached
		/// after a one-row check.
		/// </summary>
		private DataTable BaseSetDataTable;
		private object _MenuIndex;
		public ReportManagementOnMenu()
		{

		}

		#region IMenuIndex 接口
		/// <summary>
		/// 菜单的变量
		/// </summary>
		public object MenuIndex
		{
			get
			{
				return this._MenuIndex;
			}
			set
			{
				this._MenuIndex=value;
			}
		}
		#endregion

		#region 报表管理

		public void ReportManagement()
		{
			if(GetReportModelInfo())
			{
				CommonReport oCommonReport	                    = new CommonReport();
				oCommonReport.bFromMenu							= true;
				oCommonReport.EditType			                = ReportCommon.ReportEditState.InugurationEdit;
				oCommonReport.OperationState	                = ReportCommon.TableOperationState.Edit;
				oCommonReport.ModelCode		                    = BaseSetDataTable.Rows[0]["ReportModelCode"].ToString().Trim();
				oCommonReport.ModelName                         = BaseSetDataTable.Rows[0]["ReportModelName"].ToString().Trim();
				oCommonReport.ReportModelTypeCode               = BaseSetDataTable.Rows[0]["ReportModelTypeCode"].ToString().Trim();
				oCommonReport.CompanyID							= StaticVariable.OperationCompanyID;
				// Show is non-modal, so this method returns at once and does nothing after the
				// editor closes.
				oCommonReport.Show();
			}
			else
			{
				MessageWindow.Show("配置信息不正确,请与管理员联系！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private bool GetReportModelInfo()
		{
			DataSet oSendDataSet, oReceiveDataSet = null;
			try
			{
				oSendDataSet								= new AccessDataSet().CreatInDataSet("CR_ReportModel_QueryOne");
				DataTable oQueryConditionTable              = new CreatorQueryConditionTable().Creator();
				DataRow oQCRow								= oQueryConditionTable.NewRow();
				oQCRow["Name"]								= "ReportModelCode";
				// MenuIndex must hold a string; any other type makes the cast throw, which the
				// catch below turns into false.
				oQCRow["Value"]								= (string)_MenuIndex;
				oQueryConditionTable.Rows.Add(oQCRow);
				oSendDataSet.Tables.Add(oQueryConditionTable);
				if(StaticVariable.sZENLEREXWebService.Execute(oSendDataSet, ref oReceiveDataSet))
				{
					BaseSetDataTable			= oReceiveDataSet.Tables["BaseSetDataTable"];
					// Zero rows or several rows both count as bad configuration.
					if(BaseSetDataTable!= null && BaseSetDataTable.Rows.Count==1)
					{
						return true;
					}

					return false;
				}
				
				return false;
			}
			catch
			{
				// Any exception, from the cast or from the service call, is reported to
				// ReportManagement as a plain false.
				return false;
			}
		}
		#endregion
	}
}
