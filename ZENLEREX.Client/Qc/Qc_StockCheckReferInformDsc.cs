/*
 * Lets the user pick rows from a server query and hands them back to the calling form.
 * InitializeComponent names the server query object and the return table name, and hooks up the OK
 * and Load handlers. On load, an account setting decides whether supplier and notice details are
 * blocked from input and hidden in the grid. The OK handler checks the grid, requires at least one
 * row, wraps the grid's data table in a new DataSet as SelectData and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using System.Data;
using System.Data.SqlClient;
using ZENLEREX.Win.UserControl;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// 通知单选择界面
	/// </summary>
	public class Qc_StockCheckReferInformDsc : FrmBillDataSourceConsult
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the account setting read on load. Only the value "1" hides the fields; the default
		/// "0" leaves them visible.
		/// </summary>
		private string sIsSerectControl = "0";//保密标记

		public Qc_StockCheckReferInformDsc()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法。不能使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.AllSelectButton.Name = "AllSelectButton";
			this.AllClearButton.Name = "AllClearButton";
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.QueryButton.Name = "QueryButton";
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(602, 325);
			this.InputTextStylesCode = "Qc_StockCheckReferInformDsc";
			this.Name = "Qc_StockCheckReferInformDsc";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Qc_StockCheck_ReferInformQuery";
			this.Load += new System.EventHandler(this.Qc_StockCheckReferInformDsc_Load);

		}
		#endregion

		#region 输入信息确认按钮
		/// <summary>
		/// 输入信息确认按钮
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{	
			// If the grid's own validation fails, the form stays open and SelectData is left
			// untouched.
			if(!((GridInput)FindControl(GridName)).DataValidity())
				return;

			DataTable dtSelectTable = ((GridInput)FindControl(GridName)).GridDataSource;

			if(dtSelectTable.Rows.Count == 0)
				ZENLEREX.Win.Common.MessageWindow.Show("请选定一条分录！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
				// A new DataSet is built on each confirm, so the caller sees only this one table.
				// When the table is empty, SelectData is not assigned.
				SelectData = new DataSet();
				SelectData.Tables.Add(dtSelectTable);

				this.Close();
			}
		}
		#endregion

		#region 加载界面控件状态
		/// <summary>
		/// 加载界面控件状态
		/// </summary>
		private void Qc_StockCheckReferInformDsc_Load(object sender, System.EventArgs e)
		{
			// Any value other than "1", including an empty one, leaves the inputs and columns as
			// designed.
			sIsSerectControl = ZENLEREX.Win.Common.StaticVariable.GetAccInformation("Qc_StockCheckIsSecret");
			GridInput gridInput = (GridInput)FindControl(GridName);
			if(sIsSerectControl == "1")
			{
                FindControl("SupplierCode").Enabled = false;
                FindControl("InformCode").Enabled = false;
             	gridInput.Cols["SupplierName"].Visible = false;
                gridInput.Cols["InformCode"].Visible = false;
                gridInput.Cols["NumberPlate"].Visible = false;
			}
		}
		#endregion
	}
}
