/*
 * A list window built on FrmList that shows the QueryCondition table named ReturnTable in
 * gridQuery1, with a toolbar offering Help and Exit. Load fills the grid once, and the toolbar
 * click handler picks an action by each button's Tag string.
 */
using System;
using System.Windows.Forms;

using ZENLEREX.Win;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Control;
using ZENLEREX.Win.Report;

namespace ZENLEREX.Client.KQ
{
	/// <summary>
    /// KQ_ErrorDataList 的摘要说明。
	/// </summary>
    public class KQ_ErrorDataList : FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		#region ======================构造/析构造数======================
        public KQ_ErrorDataList()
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
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}
		#endregion

		#region ======================Windows 窗体设计器生成的代码======================
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KQ_ErrorDataList));
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                            this.SysHelpButton,
                                                                                            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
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
            // KQ_ErrorDataList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "KQ_ErrorDataList";
            this.Name = "KQ_ErrorDataList";
            this.QueryReturnTableName = "ReturnTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.KQ_ErrorDataList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
		#endregion

		// 工具按钮事件
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons without a Tag are ignored; dispatch depends on the Tag strings set in
			// InitializeComponent, so renaming a Tag there silently disables its case here.
			if(e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
				case "SysHelpButton":
				{
					// Help is raised by simulating an F1 key press rather than calling a help
					// routine directly.
					SendKeys.Send("{F1}");
					break;
				}

				case "ExitButton":
				{
					this.Close();
					break;
				}
			}
		}

		private void KQ_ErrorDataList_Load(object sender, System.EventArgs e)
		{	
			// The table name here must match QueryReturnTableName set in InitializeComponent.
			gridQuery1.DataInitialize(this.QueryCondition.Tables["ReturnTable"]);
		}
	}
}
