/*
 * A Windows Forms list page for freight bills, built on FrmList: it runs the
 * "Xs_FreightBill_QueryAll" server query into gridQuery1 and opens Xs_FreightBill detail forms
 * from the grid's current row. Toolbar clicks, F5, Ctrl+F, Ctrl+C and double-clicks all go through
 * the same few row and query operations. Before a detail form opens, UpdateBrowseRowQueryCondition
 * is called, and the form receives BrowseRowQueryCondition, the returned table and an
 * OperationState. Add and Copy first pass SecurityOperation, which checks the single
 * "Xs_FreightBill_Edit" right.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;


namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// Xs_FreightBill 的浏览页面。
	/// </summary>
	public class Xs_FreightBillList : FrmList
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;

		public Xs_FreightBillList()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_FreightBillList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Location = new System.Drawing.Point(0, 90);
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 1;
			this.gridQuery1.Size = new System.Drawing.Size(560, 219);
			this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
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
			this.toolBarBase.Size = new System.Drawing.Size(1056, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(560, 48);
			// 
			// CopyButton
			// 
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
			// Xs_FreightBillList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "FreightBillID";
			this.ClientSize = new System.Drawing.Size(560, 309);
			this.InputControlsStylesCode = "Xs_FreightBillList";
			this.Name = "Xs_FreightBillList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Xs_FreightBill_QueryAll";
			this.ShowFormQuery = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Xs_FreightBillList_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion
		#region 按钮操作

		/// <summary>
		/// 增加表格中一行的操作。
		/// </summary>
		private void AddRowOperation()
		{



			//特别注意，这里更新了【浏览查询条件对象结构中的列值】，也就是表格的当前行数据

			this.UpdateBrowseRowQueryCondition();

			// Unlike BrowseRowOperation, this path does not check whether the grid has a current
			// data row, and it leaves Copy unset.
			Xs_FreightBill subForm ;

			//增加表格中一行的操作
			subForm = new Xs_FreightBill();

			//传输当前行数据
			subForm.QueryCondition = this.BrowseRowQueryCondition;
			subForm.QueryData = this.QueryReturnTable;

			// State 0 opens the detail form for adding; browsing and editing pass 2.
			subForm.OperationState = 0;
			// Inside an MDI container the detail form opens as a non-modal child, so this method
			// returns at once; otherwise ShowDialog blocks until the form closes.
			if(this.MdiParent!=null)
			{
				subForm.MdiParent =this.MdiParent;
				subForm.Show();
			}
			else
			{
				//显示子窗口
				subForm.ShowDialog();
			}


		}
		/// <summary>
		/// 浏览表格中一行的操作。
		/// </summary>
		/// <param name="OperationState">状态，0表示增加，2表示编辑</param>
		/// <param name="Copy">boolean变量，表示是否复制</param>

		private void BrowseRowOperation(int OperationState,bool Copy) 
		{

			// Returns when the grid holds only fixed rows, or when the current row is the last
			// fixed (header) row. For example, with Fixed = 1 and Count = 1 there is no data row,
			// so nothing opens.
			if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == this.gridQuery1.Rows.Fixed-1)
				return;

			// A row whose FreightBillID cell is null or blank has no key to load, so no form is
			// opened for it.
			if (gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode]==null || 	gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode].ToString().Trim() == "" )
				return;



			//特别注意，这里更新了【浏览查询条件对象结构中的列值】，也就是表格的当前行数据
			//这就是为什么要求表格中的列名必须与数据库结构中一致的原因
			this.UpdateBrowseRowQueryCondition();


			Xs_FreightBill subForm ;

			subForm = new Xs_FreightBill();

			subForm.Copy = Copy;
			//传输当前行数据
			subForm.QueryCondition = this.BrowseRowQueryCondition;//传主健值给FRM


			// The callers pass (0, true) for Copy and (2, false) for Browse and double-click.
			subForm.OperationState = OperationState;

			//将浏览数据传给编辑窗口
			subForm.QueryData = this.QueryReturnTable;


			if(this.MdiParent!=null)
			{
				subForm.MdiParent =this.MdiParent;
				subForm.Show();
			}
			else
			{
				//显示子窗口
				subForm.ShowDialog();
			}

		}
		/// <summary>
		/// 查询按钮操作。
		/// </summary>
		/// <param name="bShowDialog">boolean 变量，表示是否弹出查询条件输入窗口</param>
		private void QueryButtonOperation(bool bShowDialog)
		{

			//如果需要弹出查询条件输入窗口
			if(bShowDialog)
			{
				Xs_FreightBillQc subFormQc = new Xs_FreightBillQc();
				subFormQc.ShowDialog();//显示查询条件输入窗口

				//如果查询条件不为空，则置查询条件，执行查询操作
				if(subFormQc.QueryCondition!=null)
				{
					this.QueryCondition = subFormQc.QueryCondition;
					this.QueryOperation();//执行查询操作
				}

			}
			else//不需要弹出查询条件输入窗口
			{

				//如果查询条件不为空，执行查询操作
				if(this.QueryCondition!=null)
					this.QueryOperation();

			}



		}

		#endregion
		#region 事件处理

		/// <summary>
		/// 表格双击事件
		/// </summary>
		private void gridQuery1_DoubleClick(object sender, EventArgs e)
		{

			//编辑窗口处于编辑状态
			BrowseRowOperation(2,false);

		}
		/// <summary>
		/// ToolBar 按钮事件
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{

			//安全性：没有权限就返回
			if(e.Button.Tag == null)
				return;

			// A button with no Tag is ignored, and the switch below only runs if SecurityOperation
			// passes for the button's Tag.
			if(!this.SecurityOperation(sender,e.Button.Tag.ToString()))
				return;




			// Cases match the Tag strings set in InitializeComponent, not the button text.
			switch (e.Button.Tag.ToString())
			{
				case "CopyButton":
					this.BrowseRowOperation(0,true);
					break;
				case "AddButton":
					this.AddRowOperation();
					break;
				case "BrowseButton":
					this.BrowseRowOperation(2,false);
					break;
				case "RefreshButton":
					//刷新表格
					this.QueryButtonOperation(false);
					break;
				case "SysHelpButton":
					// Sends F1 as a keystroke rather than opening help directly.
					SendKeys.Send("{F1}");//打开帮助文档
					break;
				case "ExitButton":
					this.Close();
					break;
				case "QueryButton":
					this.QueryButtonOperation(true);				
					break;
				default:break;
			}
		}
		/// <summary>
		/// KeyDown 事件
		/// </summary>
		private void Xs_FreightBillList_KeyDown(object sender, KeyEventArgs e)
		{

			//F5新增一单据
			if(e.KeyCode==Keys.F5 )
			{
				// Works like the toolbar Add button, but also requires AddButton to be enabled.
				if(this.AddButton.Enabled && this.SecurityOperation(sender,"AddButton"))
					AddRowOperation();

				return;

			}


			//CTRL+F查询
			if(e.KeyCode==Keys.F && ((ModifierKeys & Keys.Control) == Keys.Control))
			{

				// Ctrl+F checks BrowseButton's Enabled state and opens the query dialog, but does
				// not call SecurityOperation.
				if(this.BrowseButton.Enabled)
					this.QueryButtonOperation(true);
				return;
			}



			//CTRL+C 复制
			if(e.KeyCode==Keys.C && ((ModifierKeys & Keys.Control) == Keys.Control))
			{
				if(this.CopyButton.Enabled && this.SecurityOperation(sender,"CopyButton"))
					this.BrowseRowOperation(0,true);
			}

		}
		#endregion

		/// <summary>
		/// Returns true for an empty key and for every key except CopyButton and AddButton. Those
		/// two both depend on CommonFunction.Security for the same "Xs_FreightBill_Edit" code.
		/// </summary>
		private bool SecurityOperation(object sender,string KeyString)
		{
			if (KeyString == "")
				return true;

			//权限系统
			string strform;
			strform="Xs_FreightBill_Edit";

			switch(KeyString)
			{
				case "CopyButton":
					return CommonFunction.Security(strform);
				case "AddButton":
					return CommonFunction.Security(strform);
				default:
					return true;
			}
		}


	}
}
