/*
 * A query-condition dialog for batch estimation. On load it asks the web service for a warehouse
 * list and the current accounting year and period. It binds the warehouses to a grid with a Select
 * column and fills the period fields. The select-all and clear-all buttons set Select on editable
 * rows only. The default button calls InputControlResume and then reloads from the server. OK
 * stops while the period field is empty; otherwise it closes once CreateQueryConditionString
 * succeeds.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Chhs
{
	public class Chhs_EvalDealQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		//XP 风格按纽	
		private ZENLEREX.Win.UserControl.XPButton AllClearButton;
		private ZENLEREX.Win.UserControl.XPButton AllSelectButton;
		private System.ComponentModel.Container components = null;

		public Chhs_EvalDealQc()
		{//构造函数
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.AllClearButton = new ZENLEREX.Win.UserControl.XPButton();
			this.AllSelectButton = new ZENLEREX.Win.UserControl.XPButton();
			this.SuspendLayout();
			// 
			// DefaultButton
			// 
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// OkButton
			// 
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// AllClearButton
			// 
			this.AllClearButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
			this.AllClearButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.AllClearButton.Location = new System.Drawing.Point(88, 88);
			this.AllClearButton.Name = "AllClearButton";
			this.AllClearButton.OperationState = 0;
			this.AllClearButton.StateAdd = false;
			this.AllClearButton.StateBrowse = false;
			this.AllClearButton.StateUpdate = false;
			this.AllClearButton.TabIndex = 12;
			this.AllClearButton.Text = "全清";
			this.AllClearButton.Click += new System.EventHandler(this.AllClearButton_Click);
			// 
			// AllSelectButton
			// 
			this.AllSelectButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
			this.AllSelectButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.AllSelectButton.Location = new System.Drawing.Point(176, 56);
			this.AllSelectButton.Name = "AllSelectButton";
			this.AllSelectButton.OperationState = 0;
			this.AllSelectButton.StateAdd = false;
			this.AllSelectButton.StateBrowse = false;
			this.AllSelectButton.StateUpdate = false;
			this.AllSelectButton.TabIndex = 13;
			this.AllSelectButton.Text = "全选";
			this.AllSelectButton.Click += new System.EventHandler(this.AllSelectButton_Click);
			// 
			// Chhs_EvalDealQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.Add(this.AllSelectButton);
			this.Controls.Add(this.AllClearButton);
			this.InputControlsStylesCode = "Chhs_EvalDealQc";
			this.Name = "Chhs_EvalDealQc";
			this.StateExplain = false;
			this.Text = "批量暂估查询条件";
			this.Load += new System.EventHandler(this.Chhs_EvalDeal_Load);
			this.Controls.SetChildIndex(this.AllClearButton, 0);
			this.Controls.SetChildIndex(this.AllSelectButton, 0);
			this.Controls.SetChildIndex(this.DefaultButton, 0);
			this.Controls.SetChildIndex(this.OkButton, 0);
			this.ResumeLayout(false);

		}

		//恢复按纽
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
			// Reloading after InputControlResume fills the grid and the period fields again from
			// the server.
			RefreshGrid();
		}

		//确定按纽
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// RefreshGrid fills this field from the server's period row, so an empty value means
			// that row was missing or the refresh failed.
			if (FindControl("KjYearPeriod").Text=="")
				MessageBox.Show("\"当前会计期间\"不能为空,请在会计日历表中设置本公司的开帐日期或设置新的会计期间！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);				//跳出临时弹出消息窗口
			else if (CreateQueryConditionString())//语法正确,生成查询条件
				this.Close();
		}

		private void Chhs_EvalDeal_Load(object sender, System.EventArgs e)
		{
			RefreshGrid();			
			//系统时间
			FindControl("SystemDate").Text=StaticVariable.NewDateTime.ToString();
		}

		//刷新仓库列表及会计期间
		private void RefreshGrid()
		{
			//声明
			GridInput myGrid=(GridInput)FindControl("Grid");
			AccessDataSet myAccessDataSet=new AccessDataSet();
			// The request is named "Chhs_EvalDeal_WareHouse". The reply must hold "ReturnTable"
			// for the grid and "ReturnTableKjYearPeriod" for the period.
			DataSet myDataSet=myAccessDataSet.CreatInDataSet("Chhs_EvalDeal_WareHouse");
			DataSet myReturnDataSet=null;
			if (StaticVariable.sZENLEREXWebService.Execute(myDataSet,ref myReturnDataSet))//访问服务器
			{
				if (FindControl("Grid")!=null)
				{	
					//设置选择列			
					myGrid.SelectColumnName="Select";
					//是否显示选择列
					myGrid.ShowSelectColumn=true;
					//数据绑定
					myGrid.GridDataSource=myReturnDataSet.Tables["ReturnTable"];
					//会计年,会计期间,会计年会计期间
					if (myReturnDataSet.Tables["ReturnTableKjYearPeriod"].Rows.Count!=0)
					{
						// Only the first period row is read.
						FindControl("KjYear").Text=myReturnDataSet.Tables["ReturnTableKjYearPeriod"].Rows[0]["KjYear"].ToString();
						FindControl("Period").Text=myReturnDataSet.Tables["ReturnTableKjYearPeriod"].Rows[0]["Period"].ToString();
						FindControl("KjYearPeriod").Text=myReturnDataSet.Tables["ReturnTableKjYearPeriod"].Rows[0]["KjYearPeriod"].ToString();
					}
					else
					{
						// Clearing all three fields stops values from an earlier refresh from
						// surviving, and makes OK refuse to proceed.
						FindControl("KjYear").Text="";
						FindControl("Period").Text="";
						FindControl("KjYearPeriod").Text="";
					}
				}
			}
			else
			{
				myDataSet.Dispose();
				// On failure, the message shown is read from the first row of the reply's
				// "Exception" table.
				MessageWindow.Show(myReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);				//跳出临时弹出消息窗口
			}
		}

		//全清
		private void AllClearButton_Click(object sender, System.EventArgs e)
		{	
			GridInput grid=(GridInput)FindControl("Grid");
			int RowsCount = grid.Rows.Count;
			int RowsFixed=grid.Rows.Fixed;

			// Starting at Rows.Fixed skips header rows. For example, with 1 fixed row and a count
			// of 5, rows 1 to 4 are visited.
			for(int i=RowsFixed;i<RowsCount ; i++)
			{
				//参照”是否可输入“属性逐行判断每一行是否可输入			
				if(grid.Rows[i].AllowEditing==false)
				{
					// This skips only this row, so rows after a non-editable one are still
					// cleared.
					continue;
				}
				grid[i,"Select"]=false;
			}
		}

		//全选
		private void AllSelectButton_Click(object sender, System.EventArgs e)
		{
			GridInput grid=(GridInput)FindControl("Grid");
			int RowsCount = grid.Rows.Count;
			int RowsFixed=grid.Rows.Fixed;

			for(int i=RowsFixed;i<RowsCount ; i++)
			{
				//参照”是否可输入“属性逐行判断每一行是否可输入			
				if(grid.Rows[i].AllowEditing==false)
				{
					// This skips only this row, so rows after a non-editable one are still
					// selected.
					continue;
				}
				grid[i,"Select"]=true;
			}
		}		
	}
}
