/*
 * A query-condition dialog built on FrmQueryConditionInput. On load, RefreshGrid asks the web
 * service for warehouse rows and the current accounting year and period, binds the rows to a grid
 * with a "Select" check column, and fills the period fields. The load handler then fills
 * SystemDate. The OK button needs a non-empty KjYearPeriod and closes only when
 * CreateQueryConditionString succeeds. The Default button restores the inputs and reloads the
 * grid, and the select-all and clear-all buttons set the check column on editable rows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;


namespace ZENLEREX.Client.Chhs
{
	/// <summary>
	/// Chhs_EvalDealResQc 的摘要说明。
	/// </summary>
	public class Chhs_EvalDealResQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private ZENLEREX.Win.UserControl.XPButton AllClearButton;
		private ZENLEREX.Win.UserControl.XPButton AllSelectButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Chhs_EvalDealResQc()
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
			// Chhs_EvalDealResQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.Add(this.AllSelectButton);
			this.Controls.Add(this.AllClearButton);
			this.InputControlsStylesCode = "Chhs_EvalDealResQc";
			this.Name = "Chhs_EvalDealResQc";
			this.StateExplain = false;
			this.Text = "批量暂估查询条件";
			this.Load += new System.EventHandler(this.Chhs_EvalDealRes_Load);
			this.Controls.SetChildIndex(this.AllClearButton, 0);
			this.Controls.SetChildIndex(this.AllSelectButton, 0);
			this.Controls.SetChildIndex(this.DefaultButton, 0);
			this.Controls.SetChildIndex(this.OkButton, 0);
			this.ResumeLayout(false);

		}
		#endregion

		
		/// <summary>
		/// RefreshGrid runs after InputControlResume, so the year and period fields are filled
		/// again from the server after the inputs are reset.
		/// </summary>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
			this.RefreshGrid();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// KjYearPeriod is empty when the server returns no period row, so OK is blocked until
			// a period exists.
			if(FindControl("KjYearPeriod").Text == "")
				MessageBox.Show("\"当前会计期间\"不能为空,请在会计日历表中设置本公司的开帐日期或设置新的会计期间！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				// The dialog stays open when CreateQueryConditionString returns false.
				if(CreateQueryConditionString())
					Close();
			}
		}

		private void Chhs_EvalDealRes_Load(object sender, System.EventArgs e)
		{
			this.RefreshGrid();
			FindControl("SystemDate").Text = StaticVariable.NewDateTime.ToString();
		}

		private void RefreshGrid()
		{
			GridInput GridTemp = (GridInput)FindControl("Grid");
			AccessDataSet AccessDataSetTemp = new AccessDataSet();	
			DataSet InDataSetTemp = AccessDataSetTemp.CreatInDataSet("Chhs_EvalDealRes_WareHouse");
			DataSet QueryDataSetTemp;
			// On success the grid gets ReturnTable. On failure the output set has an Exception
			// table, and the message from its first row is shown.
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSetTemp,out QueryDataSetTemp))
			{
				if(FindControl("Grid") != null)
				{
					GridTemp.SelectColumnName = "Select";
					GridTemp.ShowSelectColumn = true;
					GridTemp.GridDataSource = QueryDataSetTemp.Tables["ReturnTable"];
					// Only the first row of the period table is used. If it has no rows, all three
					// period fields are blanked.
					if(QueryDataSetTemp.Tables["ReturnTableKjYearPeriod"].Rows.Count != 0)
					{
						FindControl("KjYear").Text = QueryDataSetTemp.Tables["ReturnTableKjYearPeriod"].Rows[0]["KjYear"].ToString();
						FindControl("Period").Text = QueryDataSetTemp.Tables["ReturnTableKjYearPeriod"].Rows[0]["Period"].ToString();
						FindControl("KjYearPeriod").Text = QueryDataSetTemp.Tables["ReturnTableKjYearPeriod"].Rows[0]["KjYearPeriod"].ToString();
					}
					else
					{
						FindControl("KjYear").Text = "";
						FindControl("Period").Text = "";
						FindControl("KjYearPeriod").Text = "";
					}
				}
			}
			else
			{
				InDataSetTemp.Dispose();
				MessageWindow.Show(QueryDataSetTemp.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void AllClearButton_Click(object sender, System.EventArgs e)
		{
			GridInput GridTemp = (GridInput)FindControl("Grid");
			// This assignment works because GridInput is a C1FlexGrid, which gives the indexer by
			// row and column name used below.
			C1FlexGrid FlexGridTemp = GridTemp;
			int iRowCount = GridTemp.Rows.Count;
			// Scanning starts below the fixed header rows and skips each row whose AllowEditing
			// is false, so only editable rows are changed.
			for(int i = GridTemp.Rows.Fixed;i < iRowCount;i++)
			{
				if(GridTemp.Rows[i].AllowEditing == false)
				{
					continue;
				}
				else
				{
					FlexGridTemp[i,"Select"] = false;
				}
			}
		}

		/// <summary>
		/// Works like clear all but sets the check to true.
		/// </summary>
		private void AllSelectButton_Click(object sender, System.EventArgs e)
		{
			GridInput GridTemp = (GridInput)FindControl("Grid");
			C1FlexGrid FlexGridTemp = GridTemp;
			int iRowCount = GridTemp.Rows.Count;
			// The same rule as clear all applies: a non-editable row is skipped and keeps its
			// current selection.
			for(int i = GridTemp.Rows.Fixed;i < iRowCount;i++)
			{
				if(GridTemp.Rows[i].AllowEditing == false)
				{
					continue;
				}
				else
				{
					FlexGridTemp[i,"Select"] = true;
				}
			}
		}

	}
}
