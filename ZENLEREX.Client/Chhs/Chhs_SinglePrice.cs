/*
 * Lets the user match one outbound line against the inbound rows listed in the grid, then saves
 * the match. The outbound quantity arrives in dtQueryConditionTable. Load copies the passed
 * name/value pairs into controls and seeds dRowOutQuantity with the outbound quantity. Each tick
 * or untick in the grid's SelectID column moves quantity between that remainder and the row's
 * BcQuantity, and keeps dMoney (the sum of BcQuantity times FactPrice) in step; QueryButton_Click
 * rebuilds both after a requery. OkButton_Click refuses until the remainder is zero, derives a
 * unit price from dMoney, sends the choice to the server as Chhs_SinglePrice_Save and leaves the
 * grid table in SelectData for the caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;


namespace ZENLEREX.Client.Chhs
{
	public class Chhs_SinglePrice : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		/// <summary>
		/// Name/Value rows handed in by the opening form; it must be set before the form loads,
		/// because Load walks its rows.
		/// </summary>
		public DataTable dtQueryConditionTable;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Outbound quantity still not matched to inbound rows: set from FactOutQuantity on load,
		/// reset on query, lowered by each tick and raised by each untick; OK is refused until it
		/// reaches zero.
		/// </summary>
		private decimal dRowOutQuantity=0;								//对应行中出库单数量
		/// <summary>
		/// Running total of BcQuantity times FactPrice over ticked rows, each product rounded with
		/// MoneyDeci before it is added or subtracted.
		/// </summary>
		public decimal dMoney=0;										//出库单金额
		/// <summary>
		/// Computed only in OK as dMoney divided by the displayed OutQuantity; when dMoney is zero
		/// it keeps its prior value.
		/// </summary>
		public decimal dPrice=0;										//出库单价
		
		public Chhs_SinglePrice()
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

		#region
		/// <summary>
		/// Hooks the query and OK clicks, the grid edit and the load events, and tells the base
		/// form which server query fills the grid, which table that query returns and that SelectID
		/// is the tick column.
		/// </summary>
		private void InitializeComponent()
		{
			this.QueryButton.Name="QueryButton";
			this.QueryButton.Click += new System.EventHandler(this.QueryButton_Click);
			this.CancelOperationButton.Name="CancelOperationButton";
			this.OkButton.Name="OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.AllSelectButton.Name="AllSelectButton";
			this.AllClearButton.Name="AllClearButton";
			// 
			// Chhs_SinglePrice
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 325);
			this.InputTextStylesCode = "Chhs_SinglePrice";
			this.Name = "Chhs_SinglePrice";
			this.QueryReturnTableName = "ReturnTable";
			this.SelectColumnName = "SelectID";
			this.ServerQueryOperationObjectCode = "Chhs_SinglePrice_QueryInBill";
			this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Chhs_SinglePrice_InputGridCellEditChange);
			this.Load += new System.EventHandler(this.Chhs_SinglePrice_Load);
		}
		#endregion

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			GridInput	GridInputGrid;
			GridInputGrid=(GridInput)FindControl(GridName);
			GridInputGrid.RowSel=0;			
			DataTable dtSelectGrid=((GridInput)FindControl(GridName)).GridDataSource;

			// A nonzero remainder means the ticked rows do not cover the outbound quantity
			// exactly, so nothing is saved.
			if(dRowOutQuantity!=0)
			{		
				MessageWindow.Show("出库单未对应完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;			
			}

			// A DataTable can belong to only one DataSet, so the grid table is detached before it
			// goes into SelectData, which the list form reads after the dialog closes.
			if(dtSelectGrid.DataSet!=null)
				dtSelectGrid.DataSet.Tables.Remove(dtSelectGrid);
			SelectData=new DataSet();	
			SelectData.Tables.Add(dtSelectGrid);
			
			// Example: dMoney 350 over OutQuantity 100 gives 3.5, which UnitPriceDeci then rounds.
			if(dMoney!=0)
				dPrice=CommonFunction.UnitPriceDeci(dMoney/decimal.Parse(FindControl("OutQuantity").Text.ToString()));	

			AccessDataSet datasetClient=new AccessDataSet();
			DataSet ds;
			ds = datasetClient.CreatInDataSet("Chhs_SinglePrice_Save");
			DataTable dtInDataSetClient;
			
			// The request carries two tables: these four name/value pairs and a copy of the grid
			// rows.
			dtInDataSetClient = new DataTable("dtQueryConditionTable");
			dtInDataSetClient.Columns.Add("Name");
			dtInDataSetClient.Columns.Add("Value");								
	
			DataRow dataRow;

			dataRow = dtInDataSetClient.NewRow();
			dataRow["Name"] = "InOutMainID";
			dataRow["Value"] = FindControl("InOutMainID").Text.ToString();
			dtInDataSetClient.Rows.Add(dataRow);

			dataRow = dtInDataSetClient.NewRow();
			dataRow["Name"] = "InOutSubID";
			dataRow["Value"] = FindControl("InOutSubID").Text.ToString();
			dtInDataSetClient.Rows.Add(dataRow);

			dataRow = dtInDataSetClient.NewRow();
			dataRow["Name"] = "FactOutMoney";
			dataRow["Value"] = dMoney.ToString();
			dtInDataSetClient.Rows.Add(dataRow);	

			dataRow = dtInDataSetClient.NewRow();
			dataRow["Name"] = "FactPrice";
			dataRow["Value"] = dPrice.ToString();
			dtInDataSetClient.Rows.Add(dataRow);		
			
			ds.Tables.Add(dtInDataSetClient);

			// A copy is sent because dtSelectGrid now belongs to SelectData and cannot be added to
			// a second DataSet.
			DataTable dtSelectGridNew=dtSelectGrid.Copy();
			ds.Tables.Add(dtSelectGridNew);		
			
			DataSet ReturnDataSetClient=null;
			// On success the form closes with SelectData set; on failure the server's message is
			// read from the first row of its Exception table and the form stays open.
			if(StaticVariable.sZENLEREXWebService.Execute(ds,ref ReturnDataSetClient))
				this.Close();
			else
				MessageWindow.Show(ReturnDataSetClient.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
		}

		/// <summary>
		/// Runs after a grid cell edit; only SelectID edits move quantities, but any edit on a row
		/// without FactInQuantity clears that row's tick first.
		/// </summary>
		private void Chhs_SinglePrice_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			GridInput GridInputGrid=(GridInput)FindControl(GridName);
			
			decimal dRowInQuantity=0;
			decimal dRowAddQuantity=0;
			decimal dRowBcQuantity=0;

			if(GridInputGrid[e.Row ,"FactInQuantity"]==null)
			{
				GridInputGrid[e.Row,"SelectID"]=false;
				return;
			}
			else
			{
				dRowInQuantity = decimal.Parse(GridInputGrid[e.Row,"FactInQuantity"].ToString());
			}

			if(GridInputGrid[e.Row,"AddQuantity"] != null)
			{
				dRowAddQuantity = decimal.Parse(GridInputGrid[e.Row,"AddQuantity"].ToString());		// 取本行已对应数量
			}

			if(e.ColumnName=="SelectID")
			{
				if((bool)GridInputGrid[e.Row,"SelectID"])
				{
					if(GridInputGrid[e.Row,"BcQuantity"]!=null)
						dRowBcQuantity=decimal.Parse(GridInputGrid[e.Row,"BcQuantity"].ToString());

					if(dRowOutQuantity==0 && dRowBcQuantity==0)
					{
						GridInputGrid[e.Row,"SelectID"]=false;
						return;
					}

					// The row can take at most FactInQuantity minus AddQuantity. Example:
					// remainder 100, row with 60 in and 20 already matched: 40 is taken and 60
					// remains; a next row with 80 free takes the else branch, receives all 60 and
					// leaves 0.
					if(dRowOutQuantity > (dRowInQuantity-dRowAddQuantity))
					{					
						dRowBcQuantity=dRowInQuantity-dRowAddQuantity;

						if(dRowBcQuantity!=0)
							GridInputGrid[e.Row,"BcQuantity"]=dRowBcQuantity.ToString();						
						if(GridInputGrid[e.Row,"FactPrice"]!=null)
						{
						
							GridInputGrid[e.Row,"FactOutMoney"]=CommonFunction.MoneyDeci(dRowBcQuantity * 
								decimal.Parse(GridInputGrid[e.Row,"FactPrice"].ToString()));
							dMoney=dMoney+CommonFunction.MoneyDeci(dRowBcQuantity * 
								decimal.Parse(GridInputGrid[e.Row,"FactPrice"].ToString()));
						}

						dRowOutQuantity=dRowOutQuantity-dRowBcQuantity;						
					}
					else
					{
						// When nothing remains but the row already holds a BcQuantity, that
						// existing quantity is priced instead of a new one.
						if(dRowOutQuantity!=0)
						{
							GridInputGrid[e.Row,"BcQuantity"]=dRowOutQuantity.ToString();
							dRowBcQuantity=dRowOutQuantity;
						}

						if(GridInputGrid[e.Row,"FactPrice"]!=null)
						{
							if(dRowBcQuantity!=0)
							{
								GridInputGrid[e.Row,"FactOutMoney"]=CommonFunction.MoneyDeci(dRowBcQuantity * 
									decimal.Parse(GridInputGrid[e.Row,"FactPrice"].ToString()));
								dMoney=dMoney+CommonFunction.MoneyDeci(dRowBcQuantity * 
									decimal.Parse(GridInputGrid[e.Row,"FactPrice"].ToString()));
							}
							else
							{
								GridInputGrid[e.Row,"FactOutMoney"]=CommonFunction.MoneyDeci(dRowOutQuantity * 
									decimal.Parse(GridInputGrid[e.Row,"FactPrice"].ToString()));
								dMoney=dMoney+CommonFunction.MoneyDeci(dRowOutQuantity * 
									decimal.Parse(GridInputGrid[e.Row,"FactPrice"].ToString()));
							}
						}
						
						dRowOutQuantity=0;
					}
				}
				else
				{
					// Unticking returns the row's BcQuantity to the remainder and removes its
					// rounded money, then empties both cells.
					if(GridInputGrid[e.Row,"BcQuantity"]!=null)
					{
						dRowOutQuantity=dRowOutQuantity+decimal.Parse(GridInputGrid[e.Row,"BcQuantity"].ToString());
						if(GridInputGrid[e.Row,"FactPrice"]!=null)
							dMoney=dMoney-CommonFunction.MoneyDeci(decimal.Parse(GridInputGrid[e.Row,"BcQuantity"].ToString()) * 
								decimal.Parse(GridInputGrid[e.Row,"FactPrice"].ToString()));
					}
				
					GridInputGrid[e.Row,"BcQuantity"]=null;
					GridInputGrid[e.Row,"FactOutMoney"]=null;													
				}

				if(GridInputGrid[e.Row,"FactInQuantity"]!=null)
					dRowInQuantity = decimal.Parse(GridInputGrid[e.Row,"FactInQuantity"].ToString());
				else
					dRowInQuantity=0;
				if(GridInputGrid[e.Row,"AddQuantity"]!=null)
					dRowAddQuantity = decimal.Parse(GridInputGrid[e.Row,"AddQuantity"].ToString());
				else
					dRowAddQuantity=0;
				if(GridInputGrid[e.Row,"BcQuantity"]!=null)
					dRowBcQuantity = decimal.Parse(GridInputGrid[e.Row,"BcQuantity"].ToString());
				else
					dRowBcQuantity=0;

				// NoQuantity shows what the row still has free and is blank when zero; e.g. 60 in,
				// 20 matched before and 40 now gives blank.
				if((dRowInQuantity - dRowAddQuantity - dRowBcQuantity) != 0)
					GridInputGrid[e.Row,"NoQuantity"]=dRowInQuantity - dRowAddQuantity - dRowBcQuantity;
				else
					GridInputGrid[e.Row,"NoQuantity"]=null;
			}	
		}

		/// <summary>
		/// Copies each non-empty passed value into the control of the same name; FactOutQuantity
		/// goes to OutQuantity and also seeds the remainder, and names not listed are skipped.
		/// </summary>
		private void Chhs_SinglePrice_Load(object sender, System.EventArgs e)
		{
			string strValue;			
			for(int i=0;i<dtQueryConditionTable.Rows.Count;i++)
			{
				strValue=dtQueryConditionTable.Rows[i]["Value"].ToString().Trim();
				if(strValue!="")
				{
					switch(dtQueryConditionTable.Rows[i]["Name"].ToString().Trim())
					{
						case "BillDate":
							FindControl("BillDate").Text=strValue;
							break;
						case "WareHouseCode":
							FindControl("WareHouseCode").Text=strValue;
							break;
						case "WareHouseName":
							FindControl("WareHouseName").Text=strValue;
							break;
						case "MaterialCode":
							FindControl("MaterialCode").Text=strValue;
							break;
						case "MaterialName":
							FindControl("MaterialName").Text=strValue;
							break;
						case "Model":
							FindControl("Model").Text=strValue;
							break;
						case "InOutMainID":
							FindControl("InOutMainID").Text=strValue;
							break;
						case "InOutSubID":
							FindControl("InOutSubID").Text=strValue;
							break;
						case "FactOutQuantity":
							FindControl("OutQuantity").Text=strValue;
							dRowOutQuantity=decimal.Parse(strValue.ToString());
							break;
						// A non-empty ChalkItUpMan value disables OK, so such a line can be viewed
						// but not saved here.
						case "ChalkItUpMan":
							FindControl("ChalkItUpMan").Text=strValue;
							if(strValue!=null)
								OkButton.Enabled=false;
							else
								OkButton.Enabled=true;

							break;		
						default:
							continue;				
					}			
				}				
			}
		}

		/// <summary>
		/// After a query, rebuilds the remainder as OutQuantity minus BcQuantity on rows already
		/// ticked. dMoney is rebuilt the same way from those rows.
		/// </summary>
		private void QueryButton_Click(object sender, System.EventArgs e)
		{
			GridInput	GridInputGrid;
			GridInputGrid=(GridInput)FindControl(GridName);				

			if(GridInputGrid.AvailabilityDataRows==0)
				return;

			// Only rows of this query are scanned: from the first data row after the fixed header
			// rows, for AvailabilityDataRows rows.
			int iRowEnd=(int)GridInputGrid.Rows.Fixed+GridInputGrid.AvailabilityDataRows;							// 此次查询数据
			int iRowBegin=(int)GridInputGrid.Rows.Fixed;
			int iRowCurrent=(int)GridInputGrid.Rows.Fixed;
			
			dRowOutQuantity=decimal.Parse(FindControl("OutQuantity").Text);
			dMoney=0;

			for(iRowCurrent=iRowBegin;iRowCurrent<iRowEnd;iRowCurrent++)
			{
				if((bool)GridInputGrid[iRowCurrent,"SelectID"])
				{
					if(GridInputGrid[iRowCurrent,"BcQuantity"]!=null)								
					{
						dRowOutQuantity=dRowOutQuantity-decimal.Parse(GridInputGrid[iRowCurrent,"BcQuantity"].ToString());
						if(GridInputGrid[iRowCurrent,"FactPrice"]!=null)
							dMoney=dMoney+CommonFunction.MoneyDeci(decimal.Parse(GridInputGrid[iRowCurrent,"BcQuantity"].ToString()) * 
								decimal.Parse(GridInputGrid[iRowCurrent,"FactPrice"].ToString()));
					
					}
				}
			}
		}
	}
}
