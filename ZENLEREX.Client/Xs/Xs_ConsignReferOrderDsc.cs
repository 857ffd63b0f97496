/*
 * Lets the user pick sales order lines to refer to, from a grid filled by the inherited query
 * under Xs_ConsignReferOrder_Query. OK checks the grid, requires at least one row, and hands the
 * rows back through SelectData before closing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 销售发货参照销售订单
	/// </summary>
	public class Xs_ConsignReferOrderDsc : FrmBillDataSourceConsult
	{
		/// <summary>
		/// 设计器变量
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Xs_ConsignReferOrderDsc()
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
            this.AllSelectButton.Name = "AllSelectButton";
            this.AllClearButton.Name = "AllClearButton";
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.QueryButton.Name = "QueryButton";
            // 
            // Xs_ConsignReferOrderDsc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 325);
            this.InputTextStylesCode = "Xs_ConsignReferOrderDsc";
            this.Name = "Xs_ConsignReferOrderDsc";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Xs_ConsignReferOrder_Query";
        }
        #endregion

        /// <summary>
        /// 确定按钮
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // The control named GridName must be a GridInput. If its DataValidity check fails, the
            // dialog stays open.
            if (!((ZENLEREX.Win.UserControl.GridInput)FindControl(GridName)).DataValidity())
                return;
            DataTable dt = ((ZENLEREX.Win.UserControl.GridInput)FindControl(GridName)).GridDataSource;
            // An empty grid table is refused with a message instead of returning an empty
            // selection.
            if (dt.Rows.Count == 0)
            {
                MessageWindow.Show("请选定一条销售订单分录！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A new DataSet is built on each confirm, and the grid's own table is added to it, not
            // copied. The table must therefore not already belong to another DataSet, or Add
            // throws.
            SelectData = new System.Data.DataSet();
            SelectData.Tables.Add(dt);
            this.Close();
        }
	}
}
