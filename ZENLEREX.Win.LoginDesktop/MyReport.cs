/*
 * A user control that lists reports returned by the "CR_ReportCenter_QueryMyReport" request in a
 * details ListView. The list is filled when the control loads, again from the "刷新" context-menu
 * item, and again after a report dialog closes. Each row's Tag stores "ReportID@ReportModelCode",
 * and its second cell holds the report name. A double-click splits that Tag and opens CommonReport
 * to edit the report. The order of SubItems added in QueryMyReports must match the column order
 * set in InitializeComponent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Client.CR;
namespace ZENLEREX.Win.LoginDesktop
{
	/// <summary>
	/// MyReport 的摘要说明。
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
        private DevExpress.XtraEditors.PanelControl panelControl1;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem1;

        public MyReport()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewReport = new System.Windows.Forms.ListView();
            this.ReportState = new System.Windows.Forms.ColumnHeader();
            this.ReportName = new System.Windows.Forms.ColumnHeader();
            this.ReportTime = new System.Windows.Forms.ColumnHeader();
            this.YearPeriod = new System.Windows.Forms.ColumnHeader();
            this.Maker = new System.Windows.Forms.ColumnHeader();
            this.MakeDate = new System.Windows.Forms.ColumnHeader();
            this.Checker = new System.Windows.Forms.ColumnHeader();
            this.CheckDate = new System.Windows.Forms.ColumnHeader();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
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
            this.listViewReport.ContextMenu = this.contextMenu1;
            this.listViewReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewReport.FullRowSelect = true;
            this.listViewReport.HideSelection = false;
            this.listViewReport.Location = new System.Drawing.Point(2, 2);
            this.listViewReport.MultiSelect = false;
            this.listViewReport.Name = "listViewReport";
            this.listViewReport.Size = new System.Drawing.Size(612, 228);
            this.listViewReport.TabIndex = 0;
            this.listViewReport.View = System.Windows.Forms.View.Details;
            this.listViewReport.DoubleClick += new System.EventHandler(this.listViewReport_DoubleClick);
            // 
            // ReportState
            // 
            this.ReportState.Text = "类型";
            // 
            // ReportName
            // 
            this.ReportName.Text = "报表名称";
            this.ReportName.Width = 170;
            // 
            // ReportTime
            // 
            this.ReportTime.Text = "报表日期";
            this.ReportTime.Width = 72;
            // 
            // YearPeriod
            // 
            this.YearPeriod.Text = "会计期间";
            this.YearPeriod.Width = 65;
            // 
            // Maker
            // 
            this.Maker.Text = "填报人";
            this.Maker.Width = 62;
            // 
            // MakeDate
            // 
            this.MakeDate.Text = "填报时间";
            this.MakeDate.Width = 72;
            // 
            // Checker
            // 
            this.Checker.Text = "审核人";
            this.Checker.Width = 63;
            // 
            // CheckDate
            // 
            this.CheckDate.Text = "审核日期";
            this.CheckDate.Width = 72;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.listViewReport);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(616, 232);
            this.panelControl1.TabIndex = 1;
            this.panelControl1.Text = "panelControl1";
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "刷新";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // MyReport
            // 
            this.Controls.Add(this.panelControl1);
            this.Name = "MyReport";
            this.Size = new System.Drawing.Size(616, 232);
            this.Load += new System.EventHandler(this.MyReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void MyReport_Load(object sender, System.EventArgs e)
        {
            QueryMyReports();
        }
        /// <summary>
        /// Public, so a host can also trigger a refresh, and it is the single place the list gets
        /// filled.
        /// </summary>
        public void QueryMyReports()
        {
            AccessDataSet ads = new AccessDataSet();
            DataSet dsIn = ads.CreatInDataSet("CR_ReportCenter_QueryMyReport");
            DataSet dsOut = new DataSet();
            // If the call fails or the result table is absent, the existing items stay as they
            // are, because Clear runs only inside both checks.
            if (StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsOut))
            {
                DataTable dtResult = dsOut.Tables["BaseSetDataTable"];
                if (dtResult != null)
                {
                    // Clearing first keeps a refresh from duplicating rows.
                    listViewReport.Items.Clear();
                    foreach (DataRow dr in dtResult.Rows)
                    {
                        string strFBState = "待审核";
                        // The first cell is a status: a row with no Checker shows "待审核", and a row
                        // with any Checker shows "待审阅".
                        if (dr["Checker"].ToString().Trim() != "") strFBState = "待审阅";
                        ListViewItem item = listViewReport.Items.Add(strFBState);
                        // Example: ReportID "R1" and ReportModelCode "M7" give the Tag "R1@M7",
                        // which the double-click handler splits back apart.
                        item.Tag = dr["ReportID"].ToString().Trim() + "@" + dr["ReportModelCode"].ToString().Trim();
                        item.SubItems.Add(dr["ReportName"].ToString().Trim());
                        item.SubItems.Add(DateTime.Parse(dr["ReportTime"].ToString().Trim()).ToString("yyyy-MM-dd"));
                        // Period is left-padded to two digits, so a Period of 3 appears as "03"
                        // after KjYear and a dot.
                        item.SubItems.Add(dr["KjYear"].ToString().Trim() + "." + dr["Period"].ToString().Trim().PadLeft(2, '0'));
                        item.SubItems.Add(dr["Maker"].ToString().Trim());
                        item.SubItems.Add(DateTime.Parse(dr["EndEditTime"].ToString().Trim()).ToString("yyyy-MM-dd"));
                        item.SubItems.Add(dr["Checker"].ToString().Trim());
                        // An empty CheckDate still adds an empty cell, so every row has the same
                        // number of cells as there are columns.
                        if (dr["CheckDate"].ToString().Trim() != "")
                            item.SubItems.Add(DateTime.Parse(dr["CheckDate"].ToString().Trim()).ToString("yyyy-MM-dd"));
                        else
                            item.SubItems.Add("");
                    }
                }
            }
        }

        /// <summary>
        /// MultiSelect is false, so SelectedItems holds at most one item.
        /// </summary>
        private void listViewReport_DoubleClick(object sender, System.EventArgs e)
        {
            if (listViewReport.SelectedItems.Count == 0) return;
            string str = listViewReport.SelectedItems[0].Tag.ToString().Trim();
            // Everything before the first "@" is the report code, and everything after it is the
            // model code. For "R1@M7" this gives "R1" and "M7".
            string reportCode = str.Substring(0, str.IndexOf("@"));
            string modelCode = str.Substring(str.IndexOf("@") + 1);
            // SubItems[1] is the report-name cell, because SubItems[0] is the status text.
            string reportName = listViewReport.SelectedItems[0].SubItems[1].Text.Trim();
            CommonReport frm = new CommonReport();
            frm.EditType = 2;//编辑
            frm.OperationState = 2;
            frm.ModelCode = modelCode;
            frm.ModelName = reportName;
            frm.ReportCode = reportCode;
            frm.ShowDialog();
            // ShowDialog blocks until the report form closes, so this refresh picks up any changes
            // made there.
            QueryMyReports();
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            QueryMyReports();
        }
    }
}
