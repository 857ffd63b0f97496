/*
 * List window for sales return bills: it runs the server query Kf_SellExitBill_ConditionQuery,
 * shows the results in gridQuery1, and opens a Kf_SellExitBill form for the selected row. Toolbar
 * clicks, grid double-clicks and shortcut keys all lead into three operations: add a bill, browse
 * or copy a row, and query. Every toolbar click passes SecurityOperation first. Detail forms
 * receive BrowseRowQueryCondition and QueryReturnTable, refreshed by UpdateBrowseRowQueryCondition
 * just before each form is created, and they open as MDI children when this list has an MDI
 * parent, otherwise as modal dialogs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Kf
{
	public class Kf_SellExitBillList : FrmList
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
		private System.ComponentModel.IContainer components = null;

		#region 构造析构函数
		public Kf_SellExitBillList()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Kf_SellExitBillList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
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
																						this.SysHelpButton,
																						this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			this.CopyButton.ImageIndex = 7;
			this.CopyButton.Tag = "CopyButton";
			this.CopyButton.Text = "复制";
			this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.AddButton.ToolTipText = "新增一张单据(F5)";
			this.toolBarButton5.Pushed = true;
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.ToolTipText = "刷新当前表格内容";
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
			this.BrowseButton.ImageIndex = 6;
			this.BrowseButton.Tag = "BrowseButton";
			this.BrowseButton.Text = "浏览";
			this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "查询(Ctrl+F)";
			// 
			// Kf_SellExitBillList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "InOutMainID";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Kf_SellExitBillList";
			this.Name = "Kf_SellExitBillList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Kf_SellExitBill_ConditionQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Kf_SellExitBillList_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
		}
		#endregion

		#region 系统操作

		/// <summary>
		/// 增加一行操作
		/// </summary>
		private void AddRowOperation()
		{
			// The condition is rebuilt before it is assigned, so the new form gets it from the
			// current grid state; unlike browse, no row check is made here, so adding also works
			// on an empty grid.
			UpdateBrowseRowQueryCondition();
			Kf_SellExitBill Kf_SellExitBill1 = new Kf_SellExitBill();
			Kf_SellExitBill1.QueryCondition = this.BrowseRowQueryCondition;
			Kf_SellExitBill1.QueryData = this.QueryReturnTable;//出入库记录数
			Kf_SellExitBill1.OperationState = (int)FrmBillOperation.enumOperationState.ufs_InsertState;

			if (MdiParent!=null) 
			{
				Kf_SellExitBill1.MdiParent = MdiParent;
				Kf_SellExitBill1.Show();
			}
			else
				Kf_SellExitBill1.ShowDialog();
		}
		
		/// <summary>
		/// 浏览一行操作
		/// </summary>
		private void BrowseRowOperation( int OperationState , bool Copy )
		{
			//处理选中行不符合记录的情况
			if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed-1) return;
			// The InOutMainID column (BrowseQueryConditionColmnsCode) must hold a bill id, and a
			// null or "0" cell counts as no bill, so nothing opens; the line above rejects a grid
			// with only fixed rows, or a cursor on the last fixed row.
			if (gridQuery1[gridQuery1.Row,BrowseQueryConditionColmnsCode]==null || gridQuery1[gridQuery1.Row,BrowseQueryConditionColmnsCode].ToString().Trim()=="0") return;
			//更新浏览记录的条件
			UpdateBrowseRowQueryCondition();
			Kf_SellExitBill Kf_SellExitBill1 = new Kf_SellExitBill();
			// Copy together with insert state lets the bill form start a new bill from the
			// selected one; browsing passes false.
			Kf_SellExitBill1.Copy = Copy;
			Kf_SellExitBill1.QueryCondition = this.BrowseRowQueryCondition;
			Kf_SellExitBill1.OperationState = OperationState;
			Kf_SellExitBill1.QueryData = this.QueryReturnTable;//出入库记录数

			if (MdiParent!=null) 
			{
				Kf_SellExitBill1.MdiParent = MdiParent;
				Kf_SellExitBill1.Show();
			}
			else
				Kf_SellExitBill1.ShowDialog();
		}
		/// <summary>
		/// 查询菜单操作
		/// </summary>
		private void QueryButtonOperation( bool bShowDialog )
		{
			//首先判断，是显示查询对话框还是直接进行查询操作（不显示对话框）
			if (bShowDialog) 
			{
				//查询操作:显示查询对话框
				Kf_SellExitBillQc QueryConditionInput = new Kf_SellExitBillQc();
				QueryConditionInput.ShowDialog();
				// Only a non-null condition from the dialog replaces the stored one, and the title
				// bar then shows the dialog's readable text before the query runs; otherwise the
				// previous condition and results stay.
				if (QueryConditionInput.QueryCondition!=null) 
				{
					QueryCondition = QueryConditionInput.QueryCondition;
					CommonProcess cp = new CommonProcess();
					cp.BrowseRowData(TitleBar, "QueryCondition",QueryConditionInput.TitleCondition );
					if (QueryCondition!=null) QueryOperation();
				}
			}
			else 
			{
				// Refresh reruns the stored condition and does nothing before the first query
				// condition has been set.
				if (QueryCondition!=null) QueryOperation();
			}
		}

		#endregion
		#region 事件响应
		/// <summary>
		/// 双击GRID表格的事件响应
		/// </summary>
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			BrowseRowOperation((int)FrmBillOperation.enumOperationState.ufs_BrowseState,false);
		}
		/// <summary>
		/// 工具条选围操作
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			//权限控制
			if (e.Button.Tag==null) return;
			// Buttons without a tag, such as the separators, are ignored; a false permission
			// result stops the action.
			if (!SecurityOperation(sender,e.Button.Tag.ToString())) return;
			switch  (e.Button.Tag.ToString())
			{
				case "CopyButton":
					BrowseRowOperation((int)FrmBillOperation.enumOperationState.ufs_InsertState,true);
					break;
				case "AddButton":
					AddRowOperation();
					break;
				case "BrowseButton":
					BrowseRowOperation((int)FrmBillOperation.enumOperationState.ufs_BrowseState,false);
					break;
				case "RefreshButton":
					QueryButtonOperation(false);
					break;
				case "SysHelpButton":
					SendKeys.Send("{F1}"); 
					break;
				case "ExitButton":
					Close();
					break;
				case "QueryButton":
					QueryButtonOperation(true);
					break;
			}
		}
		private void Kf_SellExitBillList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F5 and Ctrl+F return inside the switch; only C breaks out to the Ctrl+C check below,
			// so a plain C keystroke does nothing.
			switch (e.KeyCode) 
			{
				case Keys.F5:
					if (AddButton.Enabled) 
					{
						if (!SecurityOperation(sender,AddButton.Tag.ToString())) return;
						AddRowOperation();
					}
					return;
				case Keys.F:
					if ((ModifierKeys & Keys.Control) == Keys.Control && BrowseButton.Enabled)
						QueryButtonOperation(true);
					return;
				case Keys.C  :
					break;
				default :
					return ;
			}
			if ((ModifierKeys & Keys.Control) == Keys.Control && CopyButton.Enabled)
			{
				if (!SecurityOperation(sender,CopyButton.Tag.ToString())) return;
				BrowseRowOperation((int)FrmBillOperation.enumOperationState.ufs_InsertState,true);
			}
		}
		#endregion

		#region 公共操作
		/// <summary>
		/// 系统权限列表
		/// </summary>
		private bool SecurityOperation(object sender, string KeyString)
		{
			//权限控制
			if (KeyString=="") return true;
			// Copy and add both check the same edit permission; every other tag, and an empty one,
			// is allowed.
			string Mname="Kf_SellExit_Edit";
			switch (KeyString)
			{
				case "CopyButton" :
					return CommonFunction.Security(Mname);
				case "AddButton" :
					return CommonFunction.Security(Mname);
			}
			return true;
		}
		#endregion

	}
}
