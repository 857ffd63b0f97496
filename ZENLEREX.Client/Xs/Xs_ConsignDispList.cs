/*
 * Lists consignment dispatch records in a grid and opens each one in the Xs_ConsignDispBill form.
 * Toolbar clicks are routed by each button's Tag string. F5, Ctrl+F, Ctrl+C and a double-click on
 * the grid reach the same handlers. Every bill that opens gets BrowseRowQueryCondition, filled by
 * UpdateBrowseRowQueryCondition, plus the whole result table. OperationState picks browse (2) or
 * new (0), and new with Copy set makes a copy of the current bill. The search condition comes from
 * the Xs_ConsignDispQc dialog, and Refresh runs the last stored condition again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace ZENLEREX.Client.Xs
{
	public class Xs_ConsignDispList : ZENLEREX.Win.Frm.FrmList
	{
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton BrowseButton;
        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton UpContact;
		private System.Windows.Forms.ToolBarButton DownContact;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public Xs_ConsignDispList()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_ConsignDispList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.UpContact = new System.Windows.Forms.ToolBarButton();
			this.DownContact = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
			this.UpContact,
			this.DownContact,
			this.toolBarButton1,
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
            this.TitleBar.Size = new System.Drawing.Size(536, 48);
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            this.CopyButton.Visible = false;
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            this.AddButton.Visible = false;
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton1.Visible = false;
            // 
            // UpContact
            // 
            this.UpContact.Tag = "UpContact";
            this.UpContact.Text = "上查";
            this.UpContact.Visible = false;
            // 
            // DownContact
            // 
            this.DownContact.Tag = "DownContact";
            this.DownContact.Text = "下查";
            this.DownContact.Visible = false;
            // 
            // Xs_ConsignDispList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ConsignMainID";
            this.ClientSize = new System.Drawing.Size(536, 309);
            this.InputControlsStylesCode = "Xs_ConsignDispList";
            this.Name = "Xs_ConsignDispList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Xs_Consign_DispConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StateExplain = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Xs_ConsignDispList_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
		}
		#endregion

		#region 自定义操作
		/// <summary>
		/// Opens an empty bill in new mode. Unlike BrowseRowOperation it does not need a selected
		/// data row, but it still refreshes BrowseRowQueryCondition first.
		/// </summary>
		private void AddRowOperation()//主键自动获取方式新增
		{
			//赋值修改条件，一行主记录对象(BrowseRowQueryCondition)，带此单据的主键
			UpdateBrowseRowQueryCondition();
			Xs_ConsignDispBill	Xs_ConsignDispBill=new Xs_ConsignDispBill();
			Xs_ConsignDispBill.QueryCondition=BrowseRowQueryCondition;
			Xs_ConsignDispBill.QueryData=QueryReturnTable;
			Xs_ConsignDispBill.OperationState =0;
			Xs_ConsignDispBill.ShowDialog();
		}
		//
		//BrowseRowOperation-浏览操作：OperationState:2-浏览;0-新增;1-修改;
		private void BrowseRowOperation(int OperationState,bool Copy)
		{
			// Returns when the grid holds only fixed header rows, or when the cursor is on the
			// last fixed row, so a header row is never opened as a bill.
			if(gridQuery1.Rows.Count== gridQuery1.Rows.Fixed||gridQuery1.Row==gridQuery1.Rows.Fixed-1)return;//无数据的空表格操作屏蔽
			// A key cell that is null or reads "0" after trimming counts as no record, so nothing
			// opens.
			if(gridQuery1[gridQuery1.Row,BrowseQueryConditionColmnsCode]==null||gridQuery1[gridQuery1.Row,BrowseQueryConditionColmnsCode].ToString().Trim()=="0")return;			
			//记住光标移动条数
			int Curr=gridQuery1.Row;
			//赋值修改条件，一行主记录对象(BrowseRowQueryCondition)，带此单据的主键
			Xs_ConsignDispBill	Xs_ConsignDispBill=new Xs_ConsignDispBill();
			// The condition is refreshed only after both guards pass, so it is built only for a
			// row that passed the checks.
			UpdateBrowseRowQueryCondition();
			Xs_ConsignDispBill.Copy=Copy;
			Xs_ConsignDispBill.QueryCondition=BrowseRowQueryCondition;
			Xs_ConsignDispBill.OperationState=OperationState;
			Xs_ConsignDispBill.QueryData=QueryReturnTable;
			Xs_ConsignDispBill.ShowDialog();
		}
		//
		//
		private void QueryButtonOperation(bool bShowDialog)
		{
			// With the dialog, a new condition replaces the stored one only when the dialog leaves
			// a non-null QueryCondition. Otherwise no query runs and the grid keeps its rows.
			if(bShowDialog)
			{
				Xs_ConsignDispQc Xs_ConsignDispQc = new Xs_ConsignDispQc();
				Xs_ConsignDispQc.ShowDialog();

				if(Xs_ConsignDispQc.QueryCondition!=null)
				{
					QueryCondition = Xs_ConsignDispQc.QueryCondition;
					QueryOperation();
				}
			}
			else if(QueryCondition!=null)
			{
				QueryOperation();
			}
		}
		#endregion
		//
		//双击浏览当前单据
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			BrowseRowOperation(2,false);
		}
		//
		//
		//
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null)return;
			switch(e.Button.Tag.ToString())
			{
					#region 复制与新增操作
					//复制
				case "CopyButton":
					BrowseRowOperation(0,true);
					break;
					//新增
				case "AddButton":
					AddRowOperation();
					break;
					#endregion

					//浏览
				case "BrowseButton":
					BrowseRowOperation(2,false);
                    break;
					//刷新
				case "RefreshButton":
					QueryButtonOperation(false);
                    break;
					//帮助
				case "SysHelpButton":
					SendKeys.Send("{F1}");
                    break;
					//退出
				case "ExitButton":
					Close();
                    break;
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;

				case "DownContact":
					break;
			}
		
		}
		//
		#region 键盘操作
		private void Xs_ConsignDispList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
					#region 复制与新增操作
				case Keys.F5://新增(F5)
					if(AddButton.Enabled)AddRowOperation();
					break;
				case  Keys.F://查询(Ctrl+F)
					// Ctrl+F is accepted only while BrowseButton is enabled. F without Ctrl falls
					// through and does nothing.
					if((ModifierKeys&Keys.Control)== Keys.Control&&BrowseButton.Enabled)QueryButtonOperation(true);
					break;
					//替代有DataGrid 重复的热键Ctrl+C
				case Keys.C:
					if((ModifierKeys&Keys.Control)== Keys.Control&&CopyButton.Enabled)BrowseRowOperation(0,true);					
					break;
					#endregion
			}
		}
		#endregion
	}
}
