/*
 * Runs report generation on the server. Validated input fields are copied into a request for
 * Cwfx_CreateReport_ComputeCost, a "Creating" label is shown while the blocking call runs, and the
 * outcome is reported in a message box.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cwfx
{
	/// <summary>
	/// 生成报表:按输入的会计年度、期间生成分析报表
	/// </summary>
	public partial class Cwfx_CreateReport
	{
		/// <summary>
		/// 生成报表的服务端对象代码
		/// </summary>
		private const string ComputeCostObjectCode = "Cwfx_CreateReport_ComputeCost";

		/// <summary>
		/// 生成报表:检查输入,生成期间显示“Creating”提示,完成后提示结果
		/// </summary>
		private void ComputeCostOperation()
		{
			if (!CommonlyInputDataValidity())
				return;

			Control lblCreating = FindControl("Creating");
			lblCreating.Visible = true;
			// Refresh paints the label at once, because the synchronous call below blocks the UI
			// thread until it returns.
			lblCreating.Refresh();

			DataSet objInDataSet = new AccessDataSet().CreatInDataSet(ComputeCostObjectCode);
			CommonlyInputGetData(objInDataSet);
			DataSet objOutDataSet = null;
			bool blnOK = StaticVariable.sZENLEREXWebService.Execute(objInDataSet, ref objOutDataSet);
			// The label is hidden before either message, whether the call succeeded or not.
			lblCreating.Visible = false;

			if (blnOK)
				MessageWindow.Show("报表生成完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageWindow.Show(objOutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			objInDataSet.Dispose();
		}
	}
}
