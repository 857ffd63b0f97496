/*
 * Pick-list dialog for sales outbound entries: the base consult form runs the server query object
 * Kf_SellExitBill_QuoteQueryOut into its grid, and OK returns the grid's table to the caller as
 * SelectData. Callers set Maker and the customer and warehouse properties before the form loads,
 * and the load handler copies them into the matching filter controls so the query starts narrowed
 * to them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Data.SqlTypes;


using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Kf
{
	public class Kf_SellExitBillOutDsc : FrmBillDataSourceConsult
	{
		#region 组件设计器产生的成员变量
		private System.ComponentModel.Container components = null;
		private string sMaker = string.Empty;
		private string sCusCode = string.Empty;
		private string sCusName = string.Empty;
		private string sWareHouseCode = string.Empty;
		private string sWareHouseName = string.Empty;
		#endregion
		public Kf_SellExitBillOutDsc()
		{
			InitializeComponent();
		}

		#region 清理所有正在使用的资源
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
		#endregion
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
			//Kf_SellExitBillOutDsc
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 325);
			this.InputTextStylesCode = "Kf_SellExitBillOutDsc";
			this.Name = "Kf_SellExitBillOutDsc";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Kf_SellExitBill_QuoteQueryOut";
			this.Load += new System.EventHandler(this.Kf_SellExitBillOutDsc_Load);
		}
		#endregion

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// Validation failure or an empty table keeps the dialog open; only a non-empty table
			// becomes SelectData, wrapped in a new DataSet as its only table before the form
			// closes.
			if (!((GridInput)FindControl(GridName)).DataValidity()) return;	
			//获得当前数据源
			DataTable dt = ((GridInput)FindControl(GridName)).GridDataSource;
			if (dt.Rows.Count ==0)
			{
				MessageWindow.Show("请选定一条销售出库单分录！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			SelectData = new DataSet();
			SelectData.Tables.Add(dt);
			Close();
		
		}

		private void Kf_SellExitBillOutDsc_Load(object sender, System.EventArgs e)
		{
			// The customer code alone decides the prefill: unless it is the literal text "null",
			// all five values are copied, including the empty defaults of any property the caller
			// left unset.
			if (sCusCode.ToString()!="null")
				{
					FindControl("Maker").Text=sMaker.ToString();
					FindControl("CusCode").Text=sCusCode.ToString();
					FindControl("CusName").Text=sCusName.ToString();
					FindControl("WareHouseCode").Text=sWareHouseCode.ToString();
					FindControl("WareHouseName").Text=sWareHouseName.ToString();
				}
		}
		#region 外部参数
		public string Maker
		{
			set
			{
				sMaker =value;
			}
			get
			{
				return sMaker;
			}
		}		
		public string CusCode
		{
			set
			{
				sCusCode =value;
			}
			get
			{
				return sCusCode;
			}
		}
		public string CusName
		{
			set
			{
				sCusName =value;
			}
			get
			{
				return sCusName;
			}
		}
		public string WareHouseCode
		{
			set
			{
				sWareHouseCode =value;
			}
			get
			{
				return sWareHouseCode;
			}
		}
		public string WareHouseName
		{
			set
			{
				sWareHouseName =value;
			}
			get
			{
				return sWareHouseName;
			}
		}
		#endregion
	}
}
