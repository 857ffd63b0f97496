/*
 * Keeps the auxiliary-accounting detail inputs of the account-code form in line with their flag
 * checkboxes, using the flag/field pairs listed in AssItems.
 */
using System;
using System.Windows.Forms;

using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 会计科目单表输入窗口:辅助核算标识
	/// </summary>
	public partial class Cwzz_AccCodeEdit
	{
		/// <summary>
		/// 辅助核算标识和随它录入的内容:项目核算的项目大类、数量核算的计量单位、外币核算的币种
		/// </summary>
		private static readonly string[,] AssItems = {
			{"ItemFlag","ItemClassCode"},
			{"QuantityFlag","MeasureUnit"},
			{"ForeignFlag","ForeignCurrCode"}};

		/// <summary>
		/// 获取辅助核算信息:选中标识的内容可以录入,未选中的清空并只读
		/// </summary>
		private void AssCheck()
		{
			for(int i = 0; i < AssItems.GetLength(0); i++)
			{
				InputCheckBox objFlag = FindControl(AssItems[i,0]) as InputCheckBox;
				MyInputText objItem = FindControl(AssItems[i,1]) as MyInputText;
				// Pairs whose controls are missing, or are not of the expected type, are skipped
				// instead of failing.
				if(objFlag == null || objItem == null)
					continue;
				// For example, when ForeignFlag is unchecked, ForeignCurrCode is emptied and made
				// read-only, so a stale currency is not saved with the flag off.
				if(!objFlag.Checked)
					objItem.Text = "";
				objItem.ReadOnly = !objFlag.Checked;
			}
		}
	}
}
