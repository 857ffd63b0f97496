/*
 * A selection dialog used when quoting rows into a send-record bill. On OK it validates the grid
 * named by GridName and rejects an empty grid. Otherwise it puts that grid's table into a new
 * SelectData set and closes. Which rows are offered comes from the ServerQueryOperationObjectCode
 * and QueryReturnTableName set in InitializeComponent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// Ft_SendExportDsc 的摘要说明。
	/// </summary>
	public class Ft_SendExportDsc : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Ft_SendExportDsc()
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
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
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.OkButton.Visible = true;
			//
			// AllSelectButton
			//
			this.AllSelectButton.Visible = true;
			//
			// AllClearButton
			//
			this.AllClearButton.Visible = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 325);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.AllClearButton,
				this.AllSelectButton,
				this.CancelOperationButton,
				this.OkButton});
			this.InputTextStylesCode = "Ft_SendExportDsc";
			this.Name = "Ft_SendExportDsc";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Ft_SendRecord_ExportTaskQuery";
			this.ResumeLayout(false);
		}

		#endregion

		/// 确定
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// GridName must be set before the dialog is shown, because the cast here uses it to
			// find the grid. If the grid's own validation fails, the dialog stays open and
			// SelectData is left unchanged.
			if(!((ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridName)).DataValidity())
				return; 
			System.Data.DataTable dataSource=((ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridName)).GridDataSource;
			// An empty grid shows an error and keeps the dialog open, so the caller never gets an
			// empty table back.
			if(dataSource.Rows.Count==0)
			{ 
				MessageWindow.Show("请选定一条作业单分录！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			} 
			this.SelectData=new DataSet(); 
			// The table from GridDataSource is added as it is, with no Copy call.
			this.SelectData.Tables.Add(dataSource);
			this.Close();
		}
	}
}
