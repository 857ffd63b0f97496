/*
 * Picks purchase approval entries as a bill data source: the inherited consult form queries
 * Cg_Order_QuoteConfirmQuery and shows the result in the grid named by GridName. OK first runs the
 * grid's DataValidity check and refuses an empty grid with an error message. Otherwise it hands
 * the grid's whole data table back in a new SelectData DataSet and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Model;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_OrderReferConfirmDsc 的摘要说明。
	/// </summary>
	public class Cg_OrderReferConfirmDsc : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Cg_OrderReferConfirmDsc()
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
				if (components != null) 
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
			this.SuspendLayout();
			// 
			// QueryButton
			// 
			this.QueryButton.Visible = true;
			// 
			// CancelOperationButton
			// 
			this.CancelOperationButton.Visible = true;
			// 
			// OkButton
			// 
			this.OkButton.Visible = true;
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// AllSelectButton
			// 
			this.AllSelectButton.Visible = true;
			// 
			// AllClearButton
			// 
			this.AllClearButton.Visible = true;
			// 
			// Cg_OrderReferConfirmDsc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 325);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.AllClearButton,
																		  this.AllSelectButton,
																		  this.CancelOperationButton,
																		  this.OkButton});
			this.InputTextStylesCode = "Cg_OrderReferConfirm";
			this.Name = "Cg_OrderReferConfirmDsc";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Cg_Order_QuoteConfirmQuery";
			this.ResumeLayout(false);

		}
		#endregion

		#region 事件

		#region 确定按钮事件
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if(!((ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridName)).DataValidity()) return;
			DataTable dt= ((GridInput)this.FindControl(this.GridName)).GridDataSource;
			if(dt.Rows.Count==0)
			{
				MessageWindow.Show("请选定一条采购审批单分录！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK, MessageBoxIcon.Error); 
				return;
			}
			// A fresh DataSet is created on each confirm, so an earlier selection is replaced, not
			// added to.
			this.SelectData = new DataSet();
			this.SelectData.Tables.Add(dt);

			this.Close();
		}
		#endregion


		#endregion
	}
}
