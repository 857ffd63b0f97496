/*
 * Query-condition dialog for outbound write-off lines, laid out by style code Chhs_SinglePriceQc.
 * OK closes only after the base form builds the condition string. Reset restores the inputs
 * without any server call.
 */
using System;

namespace ZENLEREX.Client.Chhs
{
	/// <summary>
	/// 出库核销查询条件:按出库日期、仓库、物料查询出库单行
	/// </summary>
	public class Chhs_SinglePriceQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		public Chhs_SinglePriceQc()
		{
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.ClientSize = new System.Drawing.Size(346, 170);
			this.InputControlsStylesCode = "Chhs_SinglePriceQc";
			this.Name = "Chhs_SinglePriceQc";
			this.Text = "出库核销查询条件";
		}

		//确定按纽
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// A failed build leaves the dialog open for correction.
			if (CreateQueryConditionString())
				this.Close();
		}

		//恢复按纽
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}
	}
}
