/*
 * Sets the inherited consult form's style code, query object code and return table name, and
 * handles OK. The grid is validated, and only a non-empty grid table is handed back through
 * SelectData before the form closes.
 */
namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 名称：Xs_ConsignReferQuotationDsc.cs
	/// 摘要：销售代销单参照报价单明细页面。
	/// 创建日期：2007-01-30
	/// 生成器版本：V1.6.046
	/// </summary>
	public class Xs_ConsignReferQuotationDsc : Win.Frm.FrmBillDataSourceConsult
	{
		/// <summary>
		/// 设计器变量
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 构造函数
		/// </summary>
		public Xs_ConsignReferQuotationDsc()
		{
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

        /// <summary>
        /// 构造器使用的方法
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
            // Xs_ConsignReferQuotationDsc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 325);
            this.ConsignGridName = "";
            this.InputTextStylesCode = "Xs_ConsignReferQuotationDsc";
            this.Name = "Xs_ConsignReferQuotationDsc";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Xs_ConsignReferQuotation_Query";

        }
        #region 自定义方法
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            Win.UserControl.GridInput gridInput = (Win.UserControl.GridInput)this.FindControl(this.GridName);
            // Failed validation returns early, leaving the form open and SelectData untouched.
            if (!gridInput.DataValidity())
                return;
            System.Data.DataTable MasterTable = gridInput.GridDataSource;

            // An empty grid shows an error message instead of closing the form.
            if (MasterTable.Rows.Count == 0)
                Win.Common.MessageWindow.Show("请选定一条销售报价单分录！",
                    Win.Common.StaticVariable.MessageBoxTitle,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            else
            {
                // A new DataSet is created with the grid's source table as its only table.
                this.SelectData = new System.Data.DataSet();
                this.SelectData.Tables.Add(MasterTable);
                // The form closes only after SelectData has been set.
                this.Close();
            }
        }
        #endregion
	}
}
