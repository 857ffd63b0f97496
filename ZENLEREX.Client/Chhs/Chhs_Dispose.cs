/*
 * Runs the warehouse month-end close and its reversal. Two grids on a tab control list the
 * warehouses not yet closed and those already closed, and rows are ticked in a Select column.
 * RefreshGrid makes one web-service call that reloads both grids and the accounting year and
 * period. It stores them in fields that the close and reopen handlers send back with the ticked
 * warehouse codes. TabSelect must be set before RefreshGrid is called, because it decides which
 * period table fills those fields and the label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using System.Data;
using ZENLEREX.Win.UserControl;   

namespace ZENLEREX.Client.Chhs
{
	/// <summary>
	/// 月末结帐处理界面
	/// </summary>
	 
	 
	public class Chhs_Dispose : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
 
		
	 
		/// <summary>
		/// Filled only by RefreshGrid and sent as the Kjyear and Period rows; 0 when the service
		/// returns no usable period or the call fails.
		/// </summary>
		private int iKjyear=0;			//会计年
		private int iPeriod=0;			//会计期间
		/// <summary>
		/// Label text for the first tab; kept from an earlier refresh when a later one finds no
		/// NowKjQj rows.
		/// </summary>
		private string sKjYearPeriod="";//会计年期间
		/// <summary>
		/// Label text for the second tab; unchanged when RefreshGrid returns early.
		/// </summary>
		private string sCKjYearPeriod="";//会计年期间(已结帐)
		/// <summary>
		/// 0 means the unclosed tab and 1 the closed tab; RefreshGrid reads it to pick CheckKjQj or
		/// NowKjQj.
		/// </summary>
		private int TabSelect=0;		//选择的TAB
 
		
 
		private System.Windows.Forms.LinkLabel linkLook;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Both buttons act on whichever grid belongs to the selected tab.
        /// </summary>
        private XPButton AllSelectButton;
        private XPButton AllClearButton; 
        public Chhs_Dispose()
		{
		 	InitializeComponent();
		}

		   
		
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region 设计代码
		/// <summary>
		/// OkButton and DefaultButton come from the base form and are only relabelled and wired
		/// here; the SetChildIndex(…, 0) calls run in order, so OkButton ends at index 0.
		/// </summary>
		private void InitializeComponent()
		{
            this.linkLook = new System.Windows.Forms.LinkLabel();
            this.AllSelectButton = new ZENLEREX.Win.UserControl.XPButton();
            this.AllClearButton = new ZENLEREX.Win.UserControl.XPButton();
            this.SuspendLayout();
            // 
            // DefaultButton
            // 
            this.DefaultButton.Location = new System.Drawing.Point(296, 304);
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Text = "恢复结帐";
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(200, 304);
            this.OkButton.Name = "OkButton";
            this.OkButton.Text = "月末结帐";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // linkLook
            // 
            this.linkLook.Location = new System.Drawing.Point(56, 16);
            this.linkLook.Name = "linkLook";
            this.linkLook.TabIndex = 14;
            this.linkLook.Visible = false; 
            // 
            // AllSelectButton
            // 
            this.AllSelectButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rect;
            this.AllSelectButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
            this.AllSelectButton.Location = new System.Drawing.Point(40, 304);
            this.AllSelectButton.Name = "AllSelectButton";
            this.AllSelectButton.OperationState = 0;
            this.AllSelectButton.StateAdd = false;
            this.AllSelectButton.StateBrowse = false;
            this.AllSelectButton.StateUpdate = false;
            this.AllSelectButton.TabIndex = 13;
            this.AllSelectButton.Text = "全选";
            this.AllSelectButton.Click += new System.EventHandler(this.AllSelectButton_Click);
            // 
            // AllClearButton
            // 
            this.AllClearButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rect;
            this.AllClearButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
            this.AllClearButton.Location = new System.Drawing.Point(120, 304);
            this.AllClearButton.Name = "AllClearButton";
            this.AllClearButton.OperationState = 0;
            this.AllClearButton.StateAdd = false;
            this.AllClearButton.StateBrowse = false;
            this.AllClearButton.StateUpdate = false;
            this.AllClearButton.TabIndex = 12;
            this.AllClearButton.Text = "全清";
            this.AllClearButton.Click += new System.EventHandler(this.AllClearButton_Click);
            // 
            // Chhs_Dispose
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(426, 335);
            this.Controls.Add(this.AllClearButton);
            this.Controls.Add(this.AllSelectButton);
            this.Controls.Add(this.linkLook);
            this.InputControlsStylesCode = "Chhs_Dispose";
            this.Name = "Chhs_Dispose";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Chhs_Dispose_Load);
            this.Controls.SetChildIndex(this.linkLook, 0);
            this.Controls.SetChildIndex(this.AllSelectButton, 0);
            this.Controls.SetChildIndex(this.AllClearButton, 0);
            this.Controls.SetChildIndex(this.DefaultButton, 0);
            this.Controls.SetChildIndex(this.OkButton, 0);
            this.ResumeLayout(false);

		}
		#endregion
		 

		/// <summary>
		/// Reopens the ticked warehouses in the closed grid, using the year and period loaded by
		/// the last refresh.
		/// </summary>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			string sCKwCode = string.Empty;
			//得到已选择的仓库
			GridInput dg3 = (GridInput)FindControl("DisposeWareHouseYes"); //'结帐仓库
			// A grid holding only fixed rows makes the handler return with no message.
			if(dg3.Rows.Count!=dg3.Rows.Fixed)//判断是否有数据
			{
				// With one fixed row and Count 4, i runs 1 to 3, the three data rows.
				for (int i = dg3.Rows.Fixed; i <= dg3.Rows.Count-dg3.Rows.Fixed; i++)
				{
					// A null Select cell counts as unticked; bool.Parse throws on text other than
					// true or false.
					if (dg3.Rows[i]["Select"] != null && bool.Parse(dg3.Rows[i]["Select"].ToString()))
						sCKwCode += dg3.Rows[i]["WareHouseCode"].ToString() + ",";
				}
				if(sCKwCode != string.Empty)
				{
					// Drops the trailing comma, so "A01,B02," becomes "A01,B02".
					sCKwCode = sCKwCode.Substring(0,sCKwCode.Length - 1);
				}
				else 
				{
					MessageWindow.Show("至少选定一个仓库！" , StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				return;
			}

			#region 构造DataSet――DisposeWareHouse
			// Each parameter travels as one Name/Value row, with all values as strings.
			DataTable dt3 = new DataTable("DisposeWareHouse");
			dt3.Columns.Add("Name" , Type.GetType("System.String"));
			dt3.Columns.Add("Value" , Type.GetType("System.String"));
			dt3.Rows.Add(new string[] {"WareHouse" , sCKwCode}); 
			dt3.Rows.Add(new string[] {"Kjyear" , iKjyear.ToString()}); 
			dt3.Rows.Add(new string[] {"Period" , iPeriod.ToString()});
			#endregion
			AccessDataSet myds = new ZENLEREX.Win.Common.AccessDataSet();
			// Only this request name and the missing operator rows set this request apart from the
			// one built in OkButton_Click.
			DataSet InData = myds.CreatInDataSet("Chhs_Dispose_NoCheck");
			InData.Tables.Add(dt3);
			DataSet OutData = null;
			//通过 WebService 传输 DataSet 
			if(StaticVariable.sZENLEREXWebService.Execute(InData,ref OutData))
			{
				MessageWindow.Show("恢复月末结帐完毕！" , StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Information);
				// Both outcomes set the closed tab and refresh, so the grids and label show the
				// result either way.
				TabSelect =1;
				RefreshGrid();
			}
			else
			{
				MessageWindow.Show(OutData.Tables["Exception"].Rows[0]["Message"].ToString().Trim() , StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Error);
				TabSelect =1;
				RefreshGrid();
			}
			if(dt3 != null)
			{
				dt3.Dispose();
			}
			if(InData != null)
			{
				InData.Dispose();
			}
			if(OutData != null)
			{
				OutData.Dispose();
			}
		}

		/// <summary>
		/// Closes the ticked warehouses in the unclosed grid for the current period, also sending
		/// the operator code and date.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			string sCKwCode = string.Empty;
			//得到已选择的仓库
			GridInput dg3 = (GridInput)FindControl("DisposeWareHouseNo"); //'未结帐仓库
			if(dg3.Rows.Count!=dg3.Rows.Fixed)//判断是否有数据
			{
				for (int i = dg3.Rows.Fixed; i <= dg3.Rows.Count-dg3.Rows.Fixed; i++)
				{
					if (dg3.Rows[i]["Select"] != null && bool.Parse(dg3.Rows[i]["Select"].ToString()))
						sCKwCode += dg3.Rows[i]["WareHouseCode"].ToString() + ",";
				}
				if(sCKwCode != string.Empty)
				{
					sCKwCode = sCKwCode.Substring(0,sCKwCode.Length - 1);
				}
				else 
				{
					MessageWindow.Show("至少选定一个仓库！" , StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				return;
			}
 
			#region 构造DataSet――DisposeWareHouse
			DataTable dt3 = new DataTable("DisposeWareHouse");
			dt3.Columns.Add("Name" , Type.GetType("System.String"));
			dt3.Columns.Add("Value" , Type.GetType("System.String"));
			dt3.Rows.Add(new string[] {"WareHouse" , sCKwCode});
			dt3.Rows.Add(new string[] { "ChalkItUpMan", ZENLEREX.Win.Common.StaticVariable.OperationUserCode });
			// The invariant culture keeps the yyyy-MM-dd text independent of the client's regional
			// settings.
			dt3.Rows.Add(new string[] { "ChalkItUpMandate", StaticVariable.NewDateTime.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) }); 
			dt3.Rows.Add(new string[] {"Kjyear" , iKjyear.ToString()}); 
			dt3.Rows.Add(new string[] {"Period" , iPeriod.ToString()});
			#endregion
			AccessDataSet myds = new ZENLEREX.Win.Common.AccessDataSet();
			DataSet InData = myds.CreatInDataSet("Chhs_Dispose_Check");
			// A copy is added, so disposing dt3 below leaves the table inside InData untouched
			// until InData itself is disposed.
			InData.Tables.Add(dt3.Copy());
			DataSet OutData = null;
			//通过 WebService 传输 DataSet 
			 
			if(StaticVariable.sZENLEREXWebService.Execute(InData,ref OutData))
			{
				MessageWindow.Show("月末结帐完毕！" , StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Information);
				TabSelect =0;
				RefreshGrid();
			}
			else
			{
				MessageWindow.Show(OutData.Tables["Exception"].Rows[0]["Message"].ToString().Trim() , StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Error);
				TabSelect =0;
				RefreshGrid();
			}
			if(dt3 != null)
			{
				dt3.Dispose();
			}
			if(InData != null)
			{
				InData.Dispose();
			}
			if(OutData != null)
			{
				OutData.Dispose();
			}
		}

		/// <summary>
		/// Starts on the close tab, with only OkButton visible.
		/// </summary>
		private void Chhs_Dispose_Load(object sender, System.EventArgs e)
		{
			//设置默认按钮为不可见
			this.DefaultButton.Visible = false;
			GridInput dg1 = (GridInput)FindControl("DisposeWareHouseNo");		//仓库列表1
			GridInput dg2 = (GridInput)FindControl("DisposeWareHouseYes");		//仓库列表2

			// Both grids share one toggle handler, which reads the grid from sender.
			dg1.DoubleClick += new System.EventHandler(Select_WareHouse);
			dg2.DoubleClick += new System.EventHandler(Select_WareHouse);

			// The handler is attached before the control is removed and re-added, so it stays
			// attached.
			Crownwood.Magic.Controls.TabControl tbctl = (Crownwood.Magic.Controls.TabControl)FindControl("Dispose_Tab");
			tbctl.SelectionChanged += new System.EventHandler(this._TabControl_SelectionChanged); 
			this.Controls.Remove(tbctl);//先清除，再加载，将其放到最高层 
			this.Controls.Add(tbctl);
			// The first refresh runs with TabSelect still 0, loading the current period.
			RefreshGrid();
		}

		/// <summary>
		/// Matches tabs by name; a tab with any other name changes neither the buttons nor the
		/// grids.
		/// </summary>
		private void _TabControl_SelectionChanged(object sender, EventArgs e)
		{
			Crownwood.Magic.Controls.TabControl tbc = (Crownwood.Magic.Controls.TabControl)sender;
			if(tbc.SelectedTab.Name=="Dispose_TabPage1")
			{
				this.OkButton.Visible = true;
				this.DefaultButton.Visible = false;
				TabSelect =0;
				RefreshGrid();
			}
			if (tbc.SelectedTab.Name == "Dispose_TabPage2")
			{
				this.OkButton.Visible = false;
				this.DefaultButton.Visible = true; 
				TabSelect =1;
				RefreshGrid();
			}
			
		}
		  
		
		/// <summary>
		/// Toggles the Select cell of the clicked row, but only in the Select column, on a
		/// non-empty grid and outside the header row at index Fixed−1.
		/// </summary>
		private void Select_WareHouse(object sender, System.EventArgs e)
		{
			GridInput dg1 = (GridInput)sender;
			if(dg1.Cols[dg1.Col].Name != "Select") return;
			if(dg1.Rows.Count==dg1.Rows.Fixed) return;
			if(dg1.Row==dg1.Rows.Fixed-1) return;
			//判断原是否有选定
			if(dg1.Rows[dg1.Row]["Select"] != null && bool.Parse(dg1.Rows[dg1.Row]["Select"].ToString()))
				dg1.Rows[dg1.Row]["Select"] = false;
			else
				dg1.Rows[dg1.Row]["Select"] = true;
			
		}

		/// <summary>
		/// Both grids are reloaded on every call whatever the tab; TabSelect only decides which
		/// period goes into iKjyear, iPeriod and the label.
		/// </summary>
		private void RefreshGrid()
		{
			GridInput dg1 = (GridInput)FindControl("DisposeWareHouseNo");		//仓库列表1
			GridInput dg2 = (GridInput)FindControl("DisposeWareHouseYes");		//仓库列表2
			// Hides each grid's first column.
			dg1.Cols[0].Visible = false;
			dg2.Cols[0].Visible = false; 
			AccessDataSet myds = new ZENLEREX.Win.Common.AccessDataSet();
			DataSet InData = myds.CreatInDataSet("Chhs_Dispose_WareHouse");
			DataSet OutData = null;
			if(StaticVariable.sZENLEREXWebService.Execute(InData,ref OutData))
			{
				// A missing table leaves that grid's previous data source in place.
				if(OutData.Tables["DisposeWareHouseNo"] != null)
					dg1.GridDataSource = OutData.Tables["DisposeWareHouseNo"];
				if(OutData.Tables["DisposeWareHouseYes"] != null)
					dg2.GridDataSource = OutData.Tables["DisposeWareHouseYes"];
				if(TabSelect==0)
				{
					if(OutData.Tables["NowKjQj"] == null)
					{
						iKjyear = 0;
						iPeriod = 0;
					}
					else if(OutData.Tables["NowKjQj"].Rows.Count > 0)
					{
						// The label joins the first row's Kjyear and Period with a dot; only that
						// first row is read.
						this.sKjYearPeriod = "会计期间: " + OutData.Tables["NowKjQj"].Rows[0]["Kjyear"].ToString() + "." + OutData.Tables["NowKjQj"].Rows[0]["Period"].ToString();
						iKjyear = System.Int32.Parse(OutData.Tables["NowKjQj"].Rows[0]["Kjyear"].ToString());
						iPeriod = System.Int32.Parse(OutData.Tables["NowKjQj"].Rows[0]["Period"].ToString());
					}
					else
					{
						iKjyear = 0;
						iPeriod = 0;
					}
				}
				else
				{
					// When both period tables are missing or empty, it returns before the label is
					// set, leaving the fields as they were.
					if((OutData.Tables["CheckKjQj"] == null)||(OutData.Tables["CheckKjQj"].Rows.Count == 0))
						 if((OutData.Tables["NowKjQj"] == null)||(OutData.Tables["NowKjQj"].Rows.Count == 0))
						return;
					// The closed period wins; the current period is the fallback when CheckKjQj
					// has no rows.
					if(OutData.Tables["CheckKjQj"] != null && OutData.Tables["CheckKjQj"].Rows.Count > 0)
					{
						this.sCKjYearPeriod = "会计期间: " + OutData.Tables["CheckKjQj"].Rows[0]["Kjyear"].ToString() + "." + OutData.Tables["CheckKjQj"].Rows[0]["Period"].ToString();
						iKjyear = System.Int32.Parse(OutData.Tables["CheckKjQj"].Rows[0]["Kjyear"].ToString());
						iPeriod = System.Int32.Parse(OutData.Tables["CheckKjQj"].Rows[0]["Period"].ToString());
 
					}
					else
					{	//取消到默认的会计期间
						this.sCKjYearPeriod = "会计期间: " + OutData.Tables["NowKjQj"].Rows[0]["Kjyear"].ToString() + "." + OutData.Tables["NowKjQj"].Rows[0]["Period"].ToString();
						iKjyear = System.Int32.Parse(OutData.Tables["NowKjQj"].Rows[0]["Kjyear"].ToString());
						iPeriod = System.Int32.Parse(OutData.Tables["NowKjQj"].Rows[0]["Period"].ToString());
 
					}
				}
				// Shows the period string that matches the current tab.
				if (TabSelect == 0) 
					this.FindControl("lblkjqj").Text = this.sKjYearPeriod;
				else 
					this.FindControl("lblkjqj").Text = this.sCKjYearPeriod;
			}
			else
			{
				// On failure the grids keep their old data and the period fields are zeroed.
				InData.Dispose();
				MessageWindow.Show(OutData.Tables["Exception"].Rows[0]["Message"].ToString().Trim() , StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Error);
				iKjyear = 0;
				iPeriod = 0; 
			}
		}
		 

		/// <summary>
		/// Ticks every data row of the selected tab's grid, with the same row bounds as the close
		/// and reopen handlers.
		/// </summary>
		private void AllSelectButton_Click(object sender, EventArgs e)
		{
			Crownwood.Magic.Controls.TabControl tb = (Crownwood.Magic.Controls.TabControl)FindControl("Dispose_Tab");
			if (tb.SelectedTab.Name == "Dispose_TabPage1")
			{
				GridInput dg1 = (GridInput)FindControl("DisposeWareHouseNo");		//仓库列表1
				for (int i = dg1.Rows.Fixed; i <= dg1.Rows.Count- dg1.Rows.Fixed; i++)
				{
					dg1.Rows[i]["Select"] = true;
				}
			}
			if (tb.SelectedTab.Name == "Dispose_TabPage2")
			{
				GridInput dg2 = (GridInput)FindControl("DisposeWareHouseYes");		//仓库列表2
				for (int i = dg2.Rows.Fixed; i <= dg2.Rows.Count- dg2.Rows.Fixed; i++)
				{
					dg2.Rows[i]["Select"] = true;
				}
			}
		}

		/// <summary>
		/// Mirrors AllSelectButton_Click, clearing Select on every data row instead.
		/// </summary>
		private void AllClearButton_Click(object sender, EventArgs e)
		{
			Crownwood.Magic.Controls.TabControl tb = (Crownwood.Magic.Controls.TabControl)FindControl("Dispose_Tab");
			if (tb.SelectedTab.Name == "Dispose_TabPage1")
			{
				GridInput dg1 = (GridInput)FindControl("DisposeWareHouseNo");		//仓库列表1
				for (int i = dg1.Rows.Fixed; i <= dg1.Rows.Count - dg1.Rows.Fixed; i++)
				{
					dg1.Rows[i]["Select"] = false;
				}
			}
			if (tb.SelectedTab.Name == "Dispose_TabPage2")
			{
				GridInput dg2 = (GridInput)FindControl("DisposeWareHouseYes");		//仓库列表2
				for (int i = dg2.Rows.Fixed; i <= dg2.Rows.Count- dg2.Rows.Fixed; i++)
				{
					dg2.Rows[i]["Select"] = false;
				}
			}
		}

	}
}
