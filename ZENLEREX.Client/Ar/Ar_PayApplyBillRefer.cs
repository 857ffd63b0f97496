/*
 * Ar_NoteBillRefer is a selection dialog, registered as Ar_PayApplyBillRefer, that lists candidate
 * lines from the server query Ar_NoteCh_BillReferQuery. OK validates the input grid and requires
 * at least one row. It then places the grid's data table in a new SelectData DataSet and closes,
 * so the caller reads the chosen lines from SelectData.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// Ar_NoteBillRefer 的摘要说明。
	/// </summary>
	public class Ar_NoteBillRefer : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Ar_NoteBillRefer()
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
            // 
            // AllSelectButton
            // 
            this.AllSelectButton.Name = "AllSelectButton";
            // 
            // AllClearButton
            // 
            this.AllClearButton.Name = "AllClearButton";
            // 
            // OkButton
            // 
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelOperationButton
            // 
            this.CancelOperationButton.Name = "CancelOperationButton";
            // 
            // QueryButton
            // 
            this.QueryButton.Name = "QueryButton";
            // 
            // Ar_PayApplyBillRefer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 325);
            this.InputTextStylesCode = "Ar_PayApplyBillRefer";
            this.Name = "Ar_PayApplyBillRefer";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ar_NoteCh_BillReferQuery";

        }
		#endregion

        /// <summary>
        /// Invalid grid data returns without a message here. An empty table shows an error and
        /// keeps the dialog open, and SelectData is set only when rows exist.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            //数据合理性检查
            if (!((GridInput)FindControl(this.GridName)).DataValidity()) return;
            //数据源
            DataTable dt = ((GridInput)FindControl(this.GridName)).GridDataSource;

            if (dt.Rows.Count == 0)
                MessageWindow.Show("请选定一条付款申请单分录！", StaticVariable.MessageBoxTitle,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            else
            {
                SelectData = new System.Data.DataSet();
                SelectData.Tables.Add(dt);
                this.Close();
            }
        }
    }
}
