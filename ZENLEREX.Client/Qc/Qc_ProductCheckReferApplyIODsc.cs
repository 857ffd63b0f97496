/*
 * Configures an inherited data-source picker to query with operation
 * Qc_ProductCheck_ReferApplyIOQuery into ReturnTable and to hand back the grid's rows as
 * SelectData. The OK click is the only event handled here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// Summary description for Qc_ProductCheckReferApplyIODsc.
	/// </summary>
	public class Qc_ProductCheckReferApplyIODsc : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		private System.ComponentModel.Container components = null;

		public Qc_ProductCheckReferApplyIODsc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.QueryButton.Name = "QueryButton";
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.AllSelectButton.Name = "AllSelectButton";
            this.AllClearButton.Name = "AllClearButton";
            // 
            // Qc_ProductCheckReferApplyIODsc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(602, 325);
            this.InputTextStylesCode = "Qc_ProductCheckReferApplyIODsc";
            this.Name = "Qc_ProductCheckReferApplyIODsc";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Qc_ProductCheck_ReferApplyIOQuery";

        }
		#endregion

		/// <summary>
		/// Lets the grid validate itself and refuses an empty grid with a message. It then wraps
		/// the grid's table in a new DataSet as SelectData and closes. SelectData is left unchanged
		/// when either check fails.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			//显示类单元，对当前表格（在父类的BillBase中已有定义），检查表格数据是否合法
			if (!((ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridName)).DataValidity()) return; 

			System.Data.DataTable SelectTable = ((ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridName)).GridDataSource;

			if (SelectTable.Rows.Count == 0)
			{
				ZENLEREX.Win.Common.MessageWindow.Show("请选定一条分录！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			SelectData = new System.Data.DataSet();

			SelectData.Tables.Add(SelectTable);
			this.Close();
		
		}
	}
}
