/*
 * Shows a caller-supplied DataTable in the inherited list grid, with a toolbar offering help and
 * exit. The caller assigns dtDataTable before the form loads. The Load handler then binds it to
 * gridQuery1. Toolbar clicks go to one handler that picks an action by the button's Tag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Data;
using System.Data.OleDb;
using ZENLEREX.Win.Common;



namespace ZENLEREX.Client.Kf
{
	/// <summary>
	/// 手工平衡匹配列表界面
	/// </summary>
	public class Kf_HandbalanceMatching : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.ComponentModel.IContainer components = null;		
		/// <summary>
		/// This class never assigns it, so the table passed to the grid on Load is whatever the
		/// caller set.
		/// </summary>
		public System.Data.DataTable dtDataTable;
		public Kf_HandbalanceMatching()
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
			// Owned components are released only when disposing is true, and base.Dispose runs in
			// both cases.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Kf_HandbalanceMatching));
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
			this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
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
			// Kf_HandbalanceMatching
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "InOutMainID";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Kf_HandbalanceMatching";
			this.Name = "Kf_HandbalanceMatching";
			this.QueryReturnTableName = "ReturnTable";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.Kf_HandbalanceMatching_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		#region 工具条事件定义
		/// <summary>
		/// 工具条事件定义
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons without a Tag are ignored; the switch matches on the Tag string, so renaming
			// a Tag in InitializeComponent breaks its case.
			if(e.Button.Tag == null) return;
			switch (e.Button.Tag.ToString())
			{					
				// Sends an F1 keystroke rather than opening help directly, so what appears depends
				// on how F1 is handled.
				case "SysHelpButton":
					//帮助信息
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();					
					break;					
				// Tags with no matching case do nothing.
				default:
					break;
			}
		}
		#endregion

		private void Kf_HandbalanceMatching_Load(object sender, System.EventArgs e)
		{
			// dtDataTable must be assigned by the caller after construction and before the form is
			// shown, because the grid is filled from it on Load.
			gridQuery1.DataInitialize(dtDataTable);
		}

	}
}
