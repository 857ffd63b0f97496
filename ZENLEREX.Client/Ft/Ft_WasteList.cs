/*
 * A maximized list form that shows the records linked to one approve-main ID. The caller fills the
 * two public fields before showing it. On load, the form puts the book number in a label, wraps
 * the ID in a one-row Name/Value condition table and starts the inherited query. The toolbar and
 * the Escape key give help and close actions.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ft
{
	public class Ft_WasteList : FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Read only in the Load handler, so it must be set before the form is shown.
		/// </summary>
		public string sApproveMainID;
		public string sBookNumber;
		private System.Data.DataSet dsQueryConditionForm = new DataSet();
		public Ft_WasteList()
		{
			///
			/// Windows 窗体设计器支持所必需的
			///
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_WasteList));
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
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
            this.TitleBar.Visible = true;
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
            // Ft_WasteList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Ft_WasteList";
            this.Name = "Ft_WasteList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ft_WasteList_Query";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_WasteList_KeyDown);
            this.Load += new System.EventHandler(this.Ft_WasteList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are dispatched by the Tag strings set in InitializeComponent, and buttons
			// with no Tag are ignored.
			if (e.Button.Tag == null)return;
			switch  (e.Button.Tag.ToString())
			{
				case "SysHelpButton":
					// Help goes through the same path as a real F1 key press.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;

			}
		}

		private void Ft_WasteList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					this.Close();
					break;
			}
		}

		private void Ft_WasteList_Load(object sender, System.EventArgs e)
		{
			CommonFunction.FindControl(this, "lbBookNumber").Text = sBookNumber;
			DataSet aDataSet = new DataSet();
			// Each condition is one row of this table, keyed by its Name column, here the single
			// ApproveMainID entry.
			DataTable aDataTable = new DataTable("QueryCondition");
			aDataTable.Columns.Add("Name");
			aDataTable.Columns.Add("Value");
			DataRow dr = aDataTable.NewRow();
			dr["Name"] = "ApproveMainID";
			dr["Value"] = sApproveMainID;
			aDataTable.Rows.Add(dr);
			aDataSet.Tables.Add(aDataTable);
			QueryCondition = aDataSet;
			// QueryCondition is assigned first so the condition is in place when QueryOperation
			// runs.
			if (this.QueryCondition != null) this.QueryOperation();
		}
	}
}
