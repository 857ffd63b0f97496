/*
 * A user control that lists report records from a web service and opens one for editing on
 * double-click. On Load, QueryMyReports sends a "CR_ReportCenter_QueryMyReport" request and fills
 * the list view with one item per returned row. Each item's Tag holds the report ID and model code
 * joined by "@". The double-click handler splits that Tag back apart, opens a CommonReport dialog
 * modally and reloads the list once it closes. The column order set in InitializeComponent (status
 * first) must match the order in which QueryMyReports adds sub-items.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.CR
{
	/// <summary>
	/// 我的报表
	/// </summary>
	public class MyReport : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listViewReport;
		private System.Windows.Forms.ColumnHeader ReportName;
		private System.Windows.Forms.ColumnHeader ReportTime;
		private System.Windows.Forms.ColumnHeader YearPeriod;
		private System.Windows.Forms.ColumnHeader Maker;
		private System.Windows.Forms.ColumnHeader MakeDate;
		private System.Windows.Forms.ColumnHeader Checker;
		private System.Windows.Forms.ColumnHeader CheckDate;
		private System.Windows.Forms.ColumnHeader ReportState;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MyReport()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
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

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.listViewReport = new System.Windows.Forms.ListView();
			this.ReportName = new System.Windows.Forms.ColumnHeader();
			this.ReportTime = new System.Windows.Forms.ColumnHeader();
			this.YearPeriod = new System.Windows.Forms.ColumnHeader();
			this.Maker = new System.Windows.Forms.ColumnHeader();
			this.MakeDate = new System.Windows.Forms.ColumnHeader();
			this.Checker = new System.Windows.Forms.ColumnHeader();
			this.CheckDate = new System.Windows.Forms.ColumnHeader();
			this.ReportState = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listViewReport
			// 
			this.listViewReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.ReportState,
																							 this.ReportName,
																							 this.ReportTime,
																							 this.YearPeriod,
																							 this.Maker,
																							 this.MakeDate,
																							 this.Checker,
																							 this.CheckDate});
			this.listViewReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewReport.FullRowSelect = true;
			this.listViewReport.HideSelection = false;
			this.listViewReport.Location = new System.Drawing.Point(0, 0);
			this.listViewReport.MultiSelect = false;
			this.listViewReport.Name = "listViewReport";
			this.listViewReport.Size = new System.Drawing.Size(616, 232);
			this.listViewReport.TabIndex = 0;
			this.listViewReport.View = System.Windows.Forms.View.Details;
			this.listViewReport.DoubleClick += new System.EventHandler(this.listViewReport_DoubleClick);
			// 
			// ReportName
			// 
			this.ReportName.Text = "报表名称";
			this.ReportName.Width = 137;
			// 
			// ReportTime
			// 
			this.ReportTime.Text = "报表日期";
			this.ReportTime.Width = 72;
			// 
			// YearPeriod
			// 
			this.YearPeriod.Text = "会计期间";
			this.YearPeriod.Width = 67;
			// 
			// Maker
			// 
			this.Maker.Text = "填报人";
			this.Maker.Width = 62;
			// 
			// MakeDate
			// 
			this.MakeDate.Text = "填报时间";
			this.MakeDate.Width = 66;
			// 
			// Checker
			// 
			this.Checker.Text = "审核人";
			this.Checker.Width = 63;
			// 
			// CheckDate
			// 
			this.CheckDate.Text = "审核日期";
			this.CheckDate.Width = 69;
			// 
			// ReportState
			// 
			this.ReportState.Text = "类型";
			// 
			// MyReport
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.listViewReport});
			this.Name = "MyReport";
			this.Size = new System.Drawing.Size(616, 232);
			this.Load += new System.EventHandler(this.MyReport_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region 查询我的报表

		/// <summary>
		/// 报表加载时
		/// </summary>
		private void MyReport_Load(object sender, System.EventArgs e)
		{
			QueryMyReports();
		}

		/// <summary>
		/// 查询我的报表
		/// </summary>
		private void QueryMyReports()
		{
			AccessDataSet oAccessDataSet	= new AccessDataSet();
			DataSet oSendDataSet			= oAccessDataSet.CreatInDataSet("CR_ReportCenter_QueryMyReport");
			DataSet oReceiveDataSet			= new DataSet();

			// Execute fills oReceiveDataSet and returns false on failure; the list then keeps
			// whatever items it already had.
			if(StaticVariable.sZENLEREXWebService.Execute(oSendDataSet,ref oReceiveDataSet))
			{
				DataTable BaseSetDataTable	= oReceiveDataSet.Tables["BaseSetDataTable"];
				
				// The list is cleared only when the table is present, so a reply without it leaves
				// the old items on screen.
				if(BaseSetDataTable!=null)
				{
					this.listViewReport.Items.Clear();

					foreach(DataRow oDataRow in BaseSetDataTable.Rows)
					{
						// Status text depends only on whether Checker is blank: blank gives the
						// first text, any non-blank value gives the second.
						string aReportState							= "待审核";
						if(oDataRow["Checker"].ToString().Trim()!="")
						{
							aReportState			  				= "待审阅";
						}
 
						ListViewItem oListViewItem					= this.listViewReport.Items.Add(aReportState);
						// Tag format is "ReportID@ReportModelCode", for example "17@M01". The
						// double-click handler splits at the first "@", so the ID part must not
						// contain one.
						oListViewItem.Tag							= oDataRow["ReportID"].ToString().Trim()+"@"+oDataRow["ReportModelCode"].ToString().Trim();
						oListViewItem.SubItems.Add(oDataRow["ReportName"].ToString().Trim());
						// DateTime.Parse throws on a blank or unparseable value, so ReportTime and
						// EndEditTime must always hold a date.
						oListViewItem.SubItems.Add(DateTime.Parse(oDataRow["ReportTime"].ToString().Trim()).ToShortDateString());
						// The period is padded to two digits, so KjYear "Y" with Period "3" shows
						// as "Y.03", and Period "12" stays "12".
						oListViewItem.SubItems.Add(oDataRow["KjYear"].ToString().Trim()+"."+oDataRow["Period"].ToString().Trim().PadLeft(2,'0'));
						oListViewItem.SubItems.Add(oDataRow["Maker"].ToString().Trim());
						oListViewItem.SubItems.Add(DateTime.Parse(oDataRow["EndEditTime"].ToString().Trim()).ToShortDateString());
						oListViewItem.SubItems.Add(oDataRow["Checker"].ToString().Trim());
						// CheckDate may be blank, and an empty cell is then added so every item
						// has the same number of sub-items as there are columns.
						if(oDataRow["CheckDate"].ToString().Trim()!="")
						{
							oListViewItem.SubItems.Add(DateTime.Parse(oDataRow["CheckDate"].ToString().Trim()).ToShortDateString());
						}
						else
						{
							oListViewItem.SubItems.Add("");
						}
						
					}
				}
			}
		}

		private void listViewReport_DoubleClick(object sender, System.EventArgs e)
		{
			// With MultiSelect off, at most one item is selected; a double-click on empty space
			// selects nothing and does nothing.
			if(this.listViewReport.SelectedItems.Count==0)
			{
				return;
			}
			
			string aTag						= this.listViewReport.SelectedItems[0].Tag.ToString().Trim();
			string ReportCode				= aTag.Substring(0,aTag.IndexOf("@"));
			string ModelCode				= aTag.Substring(aTag.IndexOf("@")+1);
			// SubItems[1] is the report name, because SubItems[0] holds the status.
			string aModelName				= this.listViewReport.SelectedItems[0].SubItems[1].Text.Trim();

			CommonReport oCommonReport		= new CommonReport();
			oCommonReport.EditType			= ReportCommon.ReportEditState.InugurationEdit;;
			oCommonReport.OperationState	= ReportCommon.TableOperationState.Edit;
			oCommonReport.ModelCode			= ModelCode;
			oCommonReport.ModelName			= aModelName;
			oCommonReport.ReportCode		= ReportCode;
			// ShowDialog blocks until the editor closes, so the reload below shows any state
			// change made in it, such as a new Checker.
			oCommonReport.ShowDialog();

			this.QueryMyReports();
		}

		#endregion

	}
}
