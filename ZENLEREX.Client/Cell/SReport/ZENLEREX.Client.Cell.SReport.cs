/*
 * A Windows Forms dialog that lists the report templates returned for the current user and, for
 * the selected template, its saved reports by period. It then passes the chosen template or report
 * to MainForm.Open and closes. On load it queries the web service for templates, filling the left
 * list and two tables keyed by template code. Selecting a template queries its reports, filling
 * the right list and a table keyed by report period. The buttons read the current selections and
 * those tables, so MainForm must be assigned before any button is clicked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// ReportManager 的摘要说明。
	/// </summary>
	public class ReportManager : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader ModelCode;
		private System.Windows.Forms.ColumnHeader ModelName;
        private ZENLEREX.Win.UserControl.XPButton btnAddnew;
		private ZENLEREX.Win.UserControl.XPButton btnUpdate;
		private ZENLEREX.Win.UserControl.XPButton btnDelete;
		private ZENLEREX.Win.UserControl.XPButton btnExit;
		private System.Windows.Forms.ListView modelListView;
		private System.Windows.Forms.ListView reportListView;
		private System.Windows.Forms.ColumnHeader ReportTime;
		private System.Windows.Forms.ColumnHeader EndEditPerson;
		private System.Windows.Forms.ColumnHeader EndEditTime;
		private ZENLEREX.Win.UserControl.XPButton btnBrowse;
		/// <summary>
		/// Assigned by the caller. Every opening action calls Open on it, so leaving it null makes
		/// those actions throw.
		/// </summary>
		public MainWindow MainForm=null;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Maps trimmed template code to the raw ReportModelContent column value. It is filled in
		/// ReportManager_Load and passed to MainForm.Open when adding or editing.
		/// </summary>
		private System.Collections.Hashtable hModelContent = new Hashtable();
		/// <summary>
		/// Maps trimmed report period to the raw ReportContent value. Entries are overwritten,
		/// never cleared, as different templates are selected.
		/// </summary>
		private System.Collections.Hashtable hReportContent = new Hashtable();
		/// <summary>
		/// Maps trimmed template code to the raw EditFlag value. The buttons run it through
		/// bool.Parse, so its text must read as "True" or "False".
		/// </summary>
		private System.Collections.Hashtable hModelRight = new Hashtable();
		private System.Windows.Forms.ColumnHeader CheckerName;
		private System.Windows.Forms.ColumnHeader CheckDate;

		public ReportManager()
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
			// Only the designer container is released here. The hashtables and list views are left
			// to the base form.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportManager));
            this.reportListView = new System.Windows.Forms.ListView();
            this.ReportTime = new System.Windows.Forms.ColumnHeader();
            this.EndEditPerson = new System.Windows.Forms.ColumnHeader();
            this.EndEditTime = new System.Windows.Forms.ColumnHeader();
            this.CheckerName = new System.Windows.Forms.ColumnHeader();
            this.CheckDate = new System.Windows.Forms.ColumnHeader();
            this.btnAddnew = new ZENLEREX.Win.UserControl.XPButton();
            this.ModelCode = new System.Windows.Forms.ColumnHeader();
            this.ModelName = new System.Windows.Forms.ColumnHeader();
            this.btnExit = new ZENLEREX.Win.UserControl.XPButton();
            this.btnDelete = new ZENLEREX.Win.UserControl.XPButton();
            this.btnUpdate = new ZENLEREX.Win.UserControl.XPButton();
            this.modelListView = new System.Windows.Forms.ListView();
            this.btnBrowse = new ZENLEREX.Win.UserControl.XPButton();
            this.SuspendLayout();
            // 
            // reportListView
            // 
            this.reportListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ReportTime,
            this.EndEditPerson,
            this.EndEditTime,
            this.CheckerName,
            this.CheckDate});
            this.reportListView.FullRowSelect = true;
            this.reportListView.HideSelection = false;
            this.reportListView.Location = new System.Drawing.Point(272, 0);
            this.reportListView.MultiSelect = false;
            this.reportListView.Name = "reportListView";
            this.reportListView.Size = new System.Drawing.Size(384, 388);
            this.reportListView.TabIndex = 15;
            this.reportListView.View = System.Windows.Forms.View.Details;
            this.reportListView.DoubleClick += new System.EventHandler(this.reportListView_DoubleClick);
            // 
            // ReportTime
            // 
            this.ReportTime.Text = "报表期间";
            this.ReportTime.Width = 80;
            // 
            // EndEditPerson
            // 
            this.EndEditPerson.Text = "最后编辑人";
            this.EndEditPerson.Width = 91;
            // 
            // EndEditTime
            // 
            this.EndEditTime.Text = "最后编辑日期";
            this.EndEditTime.Width = 94;
            // 
            // CheckerName
            // 
            this.CheckerName.Text = "最后审核人";
            this.CheckerName.Width = 75;
            // 
            // CheckDate
            // 
            this.CheckDate.Text = "最后审核日期";
            // 
            // btnAddnew
            // 
            this.btnAddnew.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Style1;
            this.btnAddnew.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Normal;
            this.btnAddnew.Location = new System.Drawing.Point(452, 395);
            this.btnAddnew.Name = "btnAddnew";
            this.btnAddnew.OperationState = 0;
            this.btnAddnew.Size = new System.Drawing.Size(48, 23);
            this.btnAddnew.StateAdd = false;
            this.btnAddnew.StateBrowse = false;
            this.btnAddnew.StateUpdate = false;
            this.btnAddnew.TabIndex = 10;
            this.btnAddnew.Text = "新增";
            this.btnAddnew.Visible = false;
            this.btnAddnew.Click += new System.EventHandler(this.btnAddnew_Click);
            // 
            // ModelCode
            // 
            this.ModelCode.Text = "模板编码";
            this.ModelCode.Width = 75;
            // 
            // ModelName
            // 
            this.ModelName.Text = "模板名称";
            this.ModelName.Width = 190;
            // 
            // btnExit
            // 
            this.btnExit.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Style1;
            this.btnExit.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Normal;
            this.btnExit.Location = new System.Drawing.Point(576, 395);
            this.btnExit.Name = "btnExit";
            this.btnExit.OperationState = 0;
            this.btnExit.Size = new System.Drawing.Size(74, 23);
            this.btnExit.StateAdd = false;
            this.btnExit.StateBrowse = false;
            this.btnExit.StateUpdate = false;
            this.btnExit.TabIndex = 13;
            this.btnExit.Text = "退出";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Style1;
            this.btnDelete.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Normal;
            this.btnDelete.Location = new System.Drawing.Point(430, 396);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.OperationState = 0;
            this.btnDelete.Size = new System.Drawing.Size(48, 23);
            this.btnDelete.StateAdd = false;
            this.btnDelete.StateBrowse = false;
            this.btnDelete.StateUpdate = false;
            this.btnDelete.TabIndex = 12;
            this.btnDelete.Text = "删除";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Style1;
            this.btnUpdate.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Normal;
            this.btnUpdate.Location = new System.Drawing.Point(8, 395);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.OperationState = 0;
            this.btnUpdate.Size = new System.Drawing.Size(74, 23);
            this.btnUpdate.StateAdd = false;
            this.btnUpdate.StateBrowse = false;
            this.btnUpdate.StateUpdate = false;
            this.btnUpdate.TabIndex = 11;
            this.btnUpdate.Text = "编辑模板";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // modelListView
            // 
            this.modelListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ModelCode,
            this.ModelName});
            this.modelListView.FullRowSelect = true;
            this.modelListView.HideSelection = false;
            this.modelListView.Location = new System.Drawing.Point(0, 0);
            this.modelListView.MultiSelect = false;
            this.modelListView.Name = "modelListView";
            this.modelListView.Size = new System.Drawing.Size(269, 388);
            this.modelListView.TabIndex = 9;
            this.modelListView.View = System.Windows.Forms.View.Details;
            this.modelListView.SelectedIndexChanged += new System.EventHandler(this.modelListView_SelectedIndexChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Style1;
            this.btnBrowse.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Normal;
            this.btnBrowse.Location = new System.Drawing.Point(275, 395);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.OperationState = 0;
            this.btnBrowse.Size = new System.Drawing.Size(74, 23);
            this.btnBrowse.StateAdd = false;
            this.btnBrowse.StateBrowse = false;
            this.btnBrowse.StateUpdate = false;
            this.btnBrowse.TabIndex = 16;
            this.btnBrowse.Text = "浏览报表";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // ReportManager
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(657, 427);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.reportListView);
            this.Controls.Add(this.btnAddnew);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.modelListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "报表管理";
            this.Load += new System.EventHandler(this.ReportManager_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The button is hidden in the designer but still wired. It opens an empty report (IsModel
		/// false, state 0) seeded with the template's content, subject to the template's edit flag.
		/// </summary>
		private void btnAddnew_Click(object sender, System.EventArgs e)
		{
			if(modelListView.SelectedItems.Count == 0)return;
			string ReportModelCode = modelListView.SelectedItems[0].SubItems[0].Text;
			string ReportModelName = modelListView.SelectedItems[0].SubItems[1].Text;
			// The edit flag stored at load time gates the action. A false flag shows an error and
			// opens nothing.
			if(!bool.Parse(hModelRight[ReportModelCode].ToString()))
			{
				ZENLEREX.Win.Common.MessageWindow.Show("没有权限操作此功能！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			
			ModelReport mr = new ModelReport();
			mr.IsModel = false;
			mr.OperationState = 0;
			mr.ModelCode = ReportModelCode;
			mr.ModelName = ReportModelName;
			MainForm.Open("模板编码:"+ReportModelCode+" 模板名称:"+ReportModelName+" 报表期间:新建报表",mr,hModelContent[ReportModelCode].ToString());
			this.Close();
		}

		/// <summary>
		/// Opens the template itself for editing (IsModel true, state 1), again gated by the edit
		/// flag. The title carries no period.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if(modelListView.SelectedItems.Count == 0)return;
			string ReportModelCode = modelListView.SelectedItems[0].SubItems[0].Text;
			string ReportModelName = modelListView.SelectedItems[0].SubItems[1].Text;
			if(!bool.Parse(hModelRight[ReportModelCode].ToString()))
			{
				ZENLEREX.Win.Common.MessageWindow.Show("没有编辑权限！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			
			ModelReport mr = new ModelReport();
			mr.IsModel = true;
			mr.OperationState = 1;
			mr.ModelCode = ReportModelCode;
			mr.ModelName = ReportModelName;
			MainForm.Open("模板编码:"+ReportModelCode+" 模板名称:"+ReportModelName,mr,hModelContent[ReportModelCode].ToString());
			this.Close();
		}

		/// <summary>
		/// Needs a selection in both lists. It opens the chosen report read-style (state 2) with
		/// the content stored under its period, and performs no edit-flag check.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{

			if(modelListView.SelectedItems.Count == 0)return;
			string ReportModelCode = modelListView.SelectedItems[0].SubItems[0].Text;
			string ReportModelName = modelListView.SelectedItems[0].SubItems[1].Text;
			if(reportListView.SelectedItems.Count == 0)return;
			string ReportModelTime = reportListView.SelectedItems[0].SubItems[0].Text;
			ModelReport mr = new ModelReport();
			mr.IsModel = false;
			mr.OperationState = 2;
			mr.ModelCode = ReportModelCode;
			mr.ModelName = ReportModelName;
			mr.ReportTime = ReportModelTime;
			MainForm.Open("模板编码:"+ReportModelCode+" 模板名称:"+ReportModelName+" 报表期间:"+ReportModelTime,mr,hReportContent[ReportModelTime].ToString());
			this.Close();
		}

		/// <summary>
		/// The order of checks is permission, then report selection, then confirmation, so a user
		/// without rights is told so even when no report is selected.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(modelListView.SelectedItems.Count == 0)return;
			string ReportModelCode = modelListView.SelectedItems[0].SubItems[0].Text;
			if(!bool.Parse(hModelRight[ReportModelCode].ToString()))
			{
				ZENLEREX.Win.Common.MessageWindow.Show("没有权限操作此功能！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			if(reportListView.SelectedItems.Count == 0)return;
			string sDelReportTime = reportListView.SelectedItems[0].SubItems[0].Text;
			if(ZENLEREX.Win.Common.MessageWindow.Show("确实要删除此报表吗？" ,ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)return;
			ZENLEREX.Win.Common.AccessDataSet DataSet_ContractWeb
				= new ZENLEREX.Win.Common.AccessDataSet();
			// Every request follows this pattern: a named request DataSet plus a "QueryCondition"
			// table of Name/Value rows. Here the two rows identify the report by template code and
			// period.
			DataSet ds = DataSet_ContractWeb.CreatInDataSet("XML_QueryReport_DeleteReport");
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr;
			dr = dt.NewRow();
			dr["Name"] = "ReportModelCode";
			dr["Value"] = ReportModelCode;
			dt.Rows.Add(dr);
			dr = dt.NewRow();
			dr["Name"] = "ReportTime";
			dr["Value"] = sDelReportTime;
			dt.Rows.Add(dr);
			ds.Tables.Add(dt);
			DataSet ds2 = new DataSet();
			// On success only the local row is removed; the other lists and hReportContent are
			// left as they are. On failure the first row of the returned "Exception" table
			// supplies the message.
			if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(ds,ref ds2))
				reportListView.Items.Remove(reportListView.SelectedItems[0]);
			else
			{
				ZENLEREX.Win.Common.MessageWindow.Show(ds2.Tables["Exception"].Rows[0]["Message"].ToString(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Requests the templates visible to the logged-in user, identified by
		/// StaticVariable.OperationUserCode.
		/// </summary>
		private void ReportManager_Load(object sender, System.EventArgs e)
		{
			ZENLEREX.Win.Common.AccessDataSet DataSet_ContractWeb
				= new ZENLEREX.Win.Common.AccessDataSet();
			DataSet ds = DataSet_ContractWeb.CreatInDataSet("XML_QueryReport_QueryModel");
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr;
			dr = dt.NewRow();
			dr["Name"] = "UserCode";
			dr["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
			dt.Rows.Add(dr);
			ds.Tables.Add(dt);
			DataSet DataSet_RULE1_OUT = new DataSet();
			if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(ds, ref DataSet_RULE1_OUT))
			{
				// The list is cleared only after a successful call, so a failed request leaves the
				// previous contents shown.
				modelListView.Items.Clear();
				DataTable dt_RULE1_OUT = DataSet_RULE1_OUT.Tables["ReturnTable"];

				if (dt_RULE1_OUT != null)
				{
					foreach (DataRow dr1 in dt_RULE1_OUT.Rows)
					{
						// Codes are trimmed before they are shown and used as keys. This keeps the
						// list text and the hashtable keys identical when a button later looks
						// them up.
						ListViewItem li = modelListView.Items.Add(dr1["ReportModelCode"].ToString().Trim());
						li.SubItems.Add(dr1["ReportModelName"].ToString().Trim());
						hModelContent[dr1["ReportModelCode"].ToString().Trim()] = dr1["ReportModelContent"];
						hModelRight[dr1["ReportModelCode"].ToString().Trim()] = dr1["EditFlag"];
					}
				}
				// Selecting the first item raises SelectedIndexChanged, which loads that
				// template's reports into the right list.
				if (modelListView.Items.Count > 0)
					modelListView.Items[0].Selected = true;
			}
		}


		private void modelListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The event also fires when the selection is cleared. In that case the method returns
			// early and the report list keeps its old rows.
			if(modelListView.SelectedItems.Count == 0)return;
			string ReportModelCode = modelListView.SelectedItems[0].SubItems[0].Text;


			ZENLEREX.Win.Common.AccessDataSet DataSet_ContractWeb
				= new ZENLEREX.Win.Common.AccessDataSet();
			DataSet ds = DataSet_ContractWeb.CreatInDataSet("XML_QueryReport_QueryReport");
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow dr;
			dr = dt.NewRow();
			dr["Name"] = "ReportModelCode";
			dr["Value"] = ReportModelCode;
			dt.Rows.Add(dr);
			ds.Tables.Add(dt);
			DataSet DataSet_RULE1_OUT = new DataSet();
			if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(ds, ref DataSet_RULE1_OUT))
			{
				reportListView.Items.Clear();
				DataTable dt_RULE1_OUT = DataSet_RULE1_OUT.Tables["ReturnTable"];

				if (dt_RULE1_OUT != null)
				{
					foreach (DataRow dr1 in dt_RULE1_OUT.Rows)
					{
						ListViewItem li = reportListView.Items.Add(dr1["ReportTime"].ToString().Trim());
						li.SubItems.Add(dr1["UserName"].ToString().Trim());
						// The edit time is parsed from its string form and shown as a short date
						// in the current culture.
						li.SubItems.Add(DateTime.Parse(dr1["EndEditTime"].ToString().Trim()).ToShortDateString());
						//审核人、审核日期
						li.SubItems.Add(dr1["CheckerName"].ToString().Trim());
						
						// A DBNull check date adds no sub-item, so the last column stays blank for
						// unchecked reports.
						if (!System.DBNull.Value.Equals(dr1["CheckDate"]))
							li.SubItems.Add(DateTime.Parse(dr1["CheckDate"].ToString().Trim()).ToShortDateString());

						hReportContent[dr1["ReportTime"].ToString().Trim()] = dr1["ReportContent"];
					}
				}
				// Preselecting the first report lets Browse or Delete act without a further click.
				if (reportListView.Items.Count > 0)
					reportListView.Items[0].Selected = true;
			}
		}

		private void reportListView_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click behaves exactly like the Browse button, including its check that both
			// lists have a selection.
			this.btnBrowse_Click(sender,e);
		}
		
	}
}
