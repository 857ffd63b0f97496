/*
 * Lists current stock quantities with Kf_NowQuantityList_Query, using whatever QueryCondition the
 * opener set. On Load and on Refresh the query runs only when that condition exists, so without
 * one nothing is queried.
 */
using System;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Kf
{
	/// <summary>
	/// 现有库存量查询:按打开者给出的条件(仓库、物料、货区、等级、包装形式、批号)列出现有库存量
	/// </summary>
	public class Kf_NowQuantityList : FrmList
	{
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton ExitButton;

		public Kf_NowQuantityList()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.RefreshButton,
																						this.ExitButton});
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Kf_NowQuantityList";
			this.Name = "Kf_NowQuantityList";
			this.ServerQueryOperationObjectCode = "Kf_NowQuantityList_Query";
			this.Text = "现有库存量";
			this.Load += new System.EventHandler(this.Kf_NowQuantityList_Load);
		}
		#endregion

		private void Kf_NowQuantityList_Load(object sender, System.EventArgs e)
		{
			// The opener must set QueryCondition before showing the form for rows to load.
			if (QueryCondition != null) QueryOperation();
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null) return;
			switch (e.Button.Tag.ToString())
			{
				case "RefreshButton":
					if (QueryCondition != null) QueryOperation();
					break;
				case "ExitButton":
					Close();
					break;
			}
		}
	}
}
