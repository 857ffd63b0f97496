/*
 * Lets the user pick check items for a material and returns them to the calling form. The caller
 * sets MaterialCode before the form loads. On load that code is copied into the MaterialCode
 * input, and the query button is disabled if the code is blank. On OK, the grid is validated and
 * must have rows. Any repeated CheckItemCode is rejected. Otherwise the table is wrapped in
 * SelectData and the form closes.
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
	/// 工序选择界面
	/// </summary>
	public class Qc_StockCheckReferStockCheckOperateDsc : FrmBillDataSourceConsult
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Filled only through the MaterialCode property. The Load handler reads it once, so it
		/// must be set before the form is shown.
		/// </summary>
		private string sMaterialCode =  string.Empty;	//物料代码
		public Qc_StockCheckReferStockCheckOperateDsc()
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
            this.InputTextStylesCode = "Qc_StockCheckReferStockCheckOperateDsc";
			this.Name = "Qc_StockCheckReferStockCheckOperateDsc";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Qc_StockCheck_ReferCheckOperation";
			this.Load += new System.EventHandler(this.Qc_StockCheckReferStockCheckOperateDsc_Load);
		}
		#endregion

		#region 输入信息确认按钮
		/// <summary>
		/// 输入信息确认按钮
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
            string sOperateCode = "";
			if(!((GridInput)FindControl(GridName)).DataValidity())
				return;

			DataTable dtSelectTable = ((GridInput)FindControl(GridName)).GridDataSource;

			if(dtSelectTable.Rows.Count == 0)
				ZENLEREX.Win.Common.MessageWindow.Show("请选定一条分录！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
                // Each row's trimmed code is counted across the whole table. For example, with
                // codes A, B, A, row 0 finds two matches. The form then shows an error and
                // returns, and nothing is handed back.
                for (int i = 0; i < dtSelectTable.Rows.Count; i++)
                {
                    sOperateCode = dtSelectTable.Rows[i]["CheckItemCode"].ToString().Trim();
                    DataRow[] drTrayCode;
                    // Single quotes are doubled so that a code containing ' cannot break the
                    // Select filter expression.
                    drTrayCode = dtSelectTable.Select("CheckItemCode='" + sOperateCode.Replace("'", "''") + "'");
                    if (drTrayCode.Length > 1)
                    {
                        ZENLEREX.Win.Common.MessageWindow.Show("检验项目不能重复！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }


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
		private void Qc_StockCheckReferStockCheckOperateDsc_Load(object sender, System.EventArgs e)
		{
			// A blank or whitespace-only code disables querying, because the item list depends on
			// a material.
			FindControl("MaterialCode").Text = sMaterialCode;
			if(sMaterialCode.Trim() == string.Empty)
				FindControl("QueryButton").Enabled =false;
		}
		#endregion

		#region ============== 属性 ==============
		/// <summary>
		/// Setting this after Load has run updates only the field, not the text box or the query
		/// button state.
		/// </summary>
		public string MaterialCode
		{
			set
			{
				sMaterialCode = value;
			}
			get
			{
				return sMaterialCode;
			}
		}
		#endregion
	}
}
