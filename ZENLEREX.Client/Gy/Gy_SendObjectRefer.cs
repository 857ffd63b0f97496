/*
 * Shows the base consult form's grid for the server query code Gy_SendObjectRefer_GyQuery and, on
 * OK, hands the grid's table back through SelectData.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// Gy_SendObjectRefer 的摘要说明。
	/// </summary>
	public class Gy_SendObjectRefer : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Gy_SendObjectRefer()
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
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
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
            this.QueryButton.Click += new System.EventHandler(this.QueryButton_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 325);
            this.InputTextStylesCode = "Gy_SendObjectRefer";
            this.Name = "Gy_SendObjectRefer";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Gy_SendObjectRefer_GyQuery";
            this.Load += new System.EventHandler(this.Gy_SendObjectRefer_Load);
		}
		#endregion
		//-----------------------------------------

		private void Gy_SendObjectRefer_Load(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Stops when grid validation fails; an empty grid keeps the dialog open with an error, and
		/// otherwise the whole grid table becomes the only table of a new SelectData DataSet before
		/// the dialog closes.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if (((ZENLEREX.Win.UserControl.GridInput)(FindControl(GridName))).DataValidity() == false)
				return;
			System.Data.DataTable ReturnTable = ((ZENLEREX.Win.UserControl.GridInput)FindControl(GridName)).GridDataSource;
			if (ReturnTable.Rows.Count == 0)
			{
				MessageWindow.Show("请选定一条计划单号！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				SelectData = new DataSet();
				SelectData.Tables.Add(ReturnTable);
				Close();
			}
		}

		private void QueryButton_Click(object sender, System.EventArgs e)
		{
		}
	}
}
