/*
 * A list window built on FrmList that shows the QueryCondition table named ReturnTable in
 * gridQuery1 and puts a person's name in front of its title. The caller must set the public
 * KQ_PersonName field before the form loads, because the Load handler reads it only then. The
 * toolbar handler picks Help or Exit by each button's Tag string.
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
    /// KQ_ExceptionList 的摘要说明。
	/// </summary>
    public class KQ_ExceptionList : FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region ======================属性======================
		/// <summary>
		/// 人员姓名
		/// </summary>
		public string KQ_PersonName = "";
		#endregion
		
		#region ======================构造/析构造数======================
        public KQ_ExceptionList()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KQ_ExceptionList));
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
            // KQ_ExceptionList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "KQ_ExceptionList";
            this.Name = "KQ_ExceptionList";
            this.QueryReturnTableName = "ReturnTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.KQ_ExceptionList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
		#endregion

		// 工具按钮事件
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Untagged buttons are skipped; the case strings below must match the Tags set in
			// InitializeComponent.
			if(e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
				case "SysHelpButton":
				{
					// Help is reached by sending a simulated F1 key press.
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

		private void KQ_ExceptionList_Load(object sender, System.EventArgs e)
		{
			// Trim applies only to the existing title, so a name "A" with title " List " gives
			// "A_List"; an empty name leaves a leading underscore.
			this.Text = KQ_PersonName + "_" + this.Text.Trim();
			// The table name must stay in step with QueryReturnTableName.
			gridQuery1.DataInitialize(this.QueryCondition.Tables["ReturnTable"]);
		}
	}
}
