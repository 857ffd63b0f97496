/*
 * Works like the apply-IO picker but queries Qc_ProductCheck_ReferOperateQuery and is tied to one
 * material. The caller sets MaterialCode, the Load handler writes it into the MaterialCode input,
 * and OK also rejects a selection that repeats a check item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// Summary description for Qc_ProductCheckReferOperateDsc.
	/// </summary>
	public class Qc_ProductCheckReferOperateDsc : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		private System.ComponentModel.Container components = null;

		//物料编码
		private string  sMaterialCode=string.Empty;
	
		public Qc_ProductCheckReferOperateDsc()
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
            this.AllSelectButton.Name = "AllSelectButton";
            this.AllClearButton.Name = "AllClearButton";
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.QueryButton.Name = "QueryButton";
            // 
            // Qc_ProductCheckReferOperateDsc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(602, 325);
            this.InputTextStylesCode = "Qc_ProductCheckReferOperateDsc";
            this.Name = "Qc_ProductCheckReferOperateDsc";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Qc_ProductCheck_ReferOperateQuery";
            this.Load += new System.EventHandler(this.Qc_ProductCheckReferOperateDsc_Load);

		}
		#endregion

		private void OkButton_Click(object sender, System.EventArgs e)
		{
            string CheckItemCode = "";
			//显示类单元，对当前表格（在父类的BillBase中已有定义），检查表格数据是否合法
			if (!((ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridName)).DataValidity()) return; 

			System.Data.DataTable SelectTable = ((ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridName)).GridDataSource;

			if (SelectTable.Rows.Count == 0)
			{
				ZENLEREX.Win.Common.MessageWindow.Show("请选定一条分录！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            // Each row counts the rows that share its trimmed CheckItemCode, with single quotes
            // doubled for the Select filter. For example, codes A, B, A make row 0 match two rows,
            // so the error shows and nothing is returned.
            for (int i = 0; i < SelectTable.Rows.Count; i++)
            {
                CheckItemCode = SelectTable.Rows[i]["CheckItemCode"].ToString().Trim();
                System.Data.DataRow[] findrows = SelectTable.Select("CheckItemCode='" + CheckItemCode.Replace("'", "''") +"'");
                if (findrows.Length > 1)
                {
                    ZENLEREX.Win.Common.MessageWindow.Show("检验项目不能重复！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;

                }
            
            }
			SelectData = new System.Data.DataSet();

			SelectData.Tables.Add(SelectTable);
			this.Close();
			
		}

		private void Qc_ProductCheckReferOperateDsc_Load(object sender, System.EventArgs e)
		{
			// MaterialCode must be set before the form loads, because it is read only here. An
			// empty code disables QueryButton, so no query can run without a material.
			FindControl("MaterialCode").Text=MaterialCode;//物料编码
			
			if(MaterialCode ==string.Empty)
			{
				FindControl("QueryButton").Enabled=false;
			}
		}
		#region 物料编码
		public string MaterialCode
		{
			get
			{
				return sMaterialCode;
			}
			set
			{
				sMaterialCode =value;
			}
		}
		#endregion

	
	}
}
