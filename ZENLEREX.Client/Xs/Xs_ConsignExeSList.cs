/*
 * Shows the execution records of one consignment, queried by a single condition that a caller
 * passes in. The caller sets ConditionCode, ConditionName and the four display properties before
 * the form loads. Load copies the display values into controls found by name and takes the window
 * caption from the LabTitle control. It then runs the query at once. The toolbar offers only Help
 * and Exit, because the Query and Refresh buttons are hidden.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
namespace ZENLEREX.Client.Xs
{
	public class Xs_ConsignExeSList : ZENLEREX.Win.Frm.FrmList
    {
        #region 成员变量

        /// <summary>
        /// Name and value of the only row in the query condition built on load. Set them before the
        /// form is shown, because Load runs the query.
        /// </summary>
        private string _ConditionCode;
        private string _ConditionName;
        #region 定义属性

        private string _CusName;
        private string _ConsignCode;
        private string _ForeignCurrName;
        private string _LabTitle;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton QueryButton;

        public string ConditionCode
        {
            get { return _ConditionCode; }
            set { _ConditionCode = value; }
        }

        public string LabTitle
        {
            get { return _LabTitle; }
            set { _LabTitle = value; }
        }

        public string ConditionName
        {
            get { return _ConditionName; }
            set { _ConditionName = value; }
        }
        public string ConsignCode
        {
            get { return _ConsignCode; }
            set { _ConsignCode = value; }
        }
        public string ForeignCurrName
        {
            get { return _ForeignCurrName; }
            set { _ForeignCurrName = value; }
        }
        public string CusName
        {
            get { return _CusName; }
            set { _CusName = value; }
        }
        private System.ComponentModel.IContainer components = null;

        #endregion

        #endregion


		public Xs_ConsignExeSList()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_ConsignExeSList));
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Size = new System.Drawing.Size(592, 233);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(592, 48);
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.Visible = false;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton4.Visible = false;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "录入查询条件";
            this.QueryButton.Visible = false;
            // 
            // Xs_ConsignExeSList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ConsignMainID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Xs_ConsignList_ExeCuteThing";
            this.Name = "Xs_ConsignExeSList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Xs_ConsignExeSList_Query";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Xs_ConsignExeSList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		#region 查询处理方法
		//按传入的条件查询
		private void QueryButtonOperation(bool bShowDialog)
		{

			// Builds a table named QueryCondition with Name and Value columns and one row: Name =
			// ConditionCode and Value = ConditionName. It wraps the table in a DataSet and stores
			// it as the query condition.
			System.Data.DataSet ds = new DataSet();
			System.Data.DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add(new DataColumn("Name"));
			dt.Columns.Add(new DataColumn("Value"));
			System.Data.DataRow dr;
			dr = dt.NewRow();
			dr["Name"]=this._ConditionCode;
			dr["Value"]=this._ConditionName;
			dt.Rows.Add(dr);
			ds.Tables.Add(dt);
			QueryCondition=ds;

			if(QueryCondition!=null)
			{
				QueryOperation();
			}
		}
		#endregion


		//
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null)return;
			switch(e.Button.Tag.ToString())
			{					
					//帮助
				case "SysHelpButton":
					SendKeys.Send("{F1}");
					break;					
					//退出
				case "ExitButton":
					Close();
					break;
					
			}
		}

		/// <summary>
		/// The four values are written into controls found by name, not into fields of this class,
		/// and the query runs only after they are filled.
		/// </summary>
		private void Xs_ConsignExeSList_Load(object sender, System.EventArgs e)
		{
			CommonFunction.FindControl(this,"CusName").Text = _CusName;
			CommonFunction.FindControl(this,"ConsignCode").Text = _ConsignCode;
			CommonFunction.FindControl(this,"ForeignCurrName").Text = _ForeignCurrName;
			CommonFunction.FindControl(this,"LabTitle").Text = _LabTitle;

			// The caption is read back from the control instead of _LabTitle, so it shows whatever
			// text the control holds after the assignment.
			this.Text= CommonFunction.FindControl(this,"LabTitle").Text;

			QueryButtonOperation(false);
		}
	}
}
