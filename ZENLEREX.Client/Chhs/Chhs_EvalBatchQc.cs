/*
 * Query-condition dialog for batch valuation. On load, and again on reset, it asks the server
 * object Chhs_EvalBatch_WareHouse for the warehouse list and binds the result to the grid input
 * named "Grid". OK hands the inputs to the base form's CreateQueryConditionString and closes only
 * when that succeeds.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Chhs
{
	/// <summary>
	/// 批量估价查询条件:勾选的仓库作为表Table1返回,是否显示包装、等级、批号作为条件IsPackage、IsGrade、IsProductNumber(1是 0否)
	/// </summary>
	public class Chhs_EvalBatchQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		public Chhs_EvalBatchQc()
		{
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Chhs_EvalBatchQc";
			this.Name = "Chhs_EvalBatchQc";
			this.Text = "批量估价查询条件";
			this.Load += new System.EventHandler(this.Chhs_EvalBatchQc_Load);
		}

		//恢复按纽
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
			// Reloads the warehouse list after restoring the inputs, the same way the load event
			// fills it.
			RefreshGrid();
		}

		//确定按纽
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// The dialog stays open when the condition cannot be built, so the user can correct
			// the input.
			if (CreateQueryConditionString())
				this.Close();
		}

		private void Chhs_EvalBatchQc_Load(object sender, System.EventArgs e)
		{
			RefreshGrid();
		}

		/// <summary>
		/// 刷新仓库列表
		/// </summary>
		private void RefreshGrid()
		{
			DataSet myDataSet = new AccessDataSet().CreatInDataSet("Chhs_EvalBatch_WareHouse");
			DataSet myReturnDataSet = null;
			// On failure the message from the first Exception row is shown, and the grid keeps
			// whatever source it had before.
			if (StaticVariable.sZENLEREXWebService.Execute(myDataSet, ref myReturnDataSet))
				((GridInput)FindControl("Grid")).GridDataSource = myReturnDataSet.Tables["ReturnTable"];
			else
				MessageWindow.Show(myReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
