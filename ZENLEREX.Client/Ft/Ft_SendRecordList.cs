/*
 * Shows send-record query results in a grid and opens a send-record bill form to add a record,
 * copy the selected row or browse it. Toolbar clicks and shortcut keys lead into three operations:
 * add, browse or copy the selected row, and query. Add and copy first pass a permission check.
 * Each bill gets the current row query condition and the whole returned table. A bill opens as an
 * MDI child when this form has an MDI parent, and as a modal dialog otherwise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Ft
{
	public class Ft_SendRecordList : ZENLEREX.Win.Frm.FrmList
	{
		#region UserVar


        #endregion UserVar
        #region Init

        #region WindowsFormDesigner generated variables and methods
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		/// <summary> 

		/// Required designer variable.

		/// </summary>

		private System.ComponentModel.IContainer components = null;

		/// <summary> 

		/// Clean up any resources being used.

		/// </summary>

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}


		/// <summary>
		/// Wires the grid double-click, toolbar clicks and KeyDown to the handlers below. It also
		/// sets SendRecordMainID as the key column that BrowseRowOperation checks.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_SendRecordList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1

			// 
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
																							this.toolBarButton2,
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
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// Ft_SendRecordList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "SendRecordMainID";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Ft_SendRecordList";
			this.Name = "Ft_SendRecordList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Ft_SendRecord_ConditionQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_SendRecordList_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion WindowsFormDesigner generated variables and methods

		public Ft_SendRecordList()
		{
			InitializeComponent();
		}

        #endregion Init

        #region Operation
        //添加记录操作
		private void AddRowOperation()
		{
			//更新行查询条件
			this.UpdateBrowseRowQueryCondition();
			// Uses OperationState 0, the same as the copy path, but leaves Copy at the bill's
			// default.
			Ft_SendRecordBill BillX;
			BillX=new Ft_SendRecordBill();
			BillX.QueryCondition=this.BrowseRowQueryCondition;
			BillX.QueryData=this.QueryReturnTable;
			BillX.OperationState=0;
			// Inside an MDI container the bill opens alongside this form and the method returns at
			// once; otherwise ShowDialog blocks until the bill closes.
			if(this.MdiParent!=null)
			{
				BillX.MdiParent=this.MdiParent;
				BillX.Show();
			}
			else
				BillX.ShowDialog();

		}

        //浏览行操作
		private void BrowseRowOperation(int OperationState,bool Copy)
		{
			// Returns when the grid holds only fixed rows or the cursor sits on the last fixed
			// row. For example, with Rows.Fixed 1 and Rows.Count 1 there is nothing to open.
			if (this.gridQuery1.Rows.Count==this.gridQuery1.Rows.Fixed||this.gridQuery1.Row==this.gridQuery1.Rows.Fixed-1) 
				return;

			// Rows whose key column is null or trims to "0" are skipped.
			if (this.gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode]==null ||
				this.gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode].ToString().Trim()=="0") 
				return;
			
			// The row condition is rebuilt only after both checks pass, just before it is handed
			// to the bill.
			this.UpdateBrowseRowQueryCondition();
			Ft_SendRecordBill BillX;
			BillX=new Ft_SendRecordBill();
			BillX.Copy=Copy;
			BillX.QueryCondition=this.BrowseRowQueryCondition;
			BillX.OperationState=OperationState;
			BillX.QueryData=this.QueryReturnTable;
			if(this.MdiParent!=null)
			{
				BillX.MdiParent=this.MdiParent;
				BillX.Show();
			}
			else
				BillX.ShowDialog();
		}

        //查询条件操作
		private void QueryButtonOperation(bool bShowDialog)
		{
			// True shows the condition dialog first. False reruns the stored QueryCondition, which
			// is what Refresh does, so Refresh does nothing until a query has been set.
			if (bShowDialog)
			{
				Ft_SendRecordQc	QueryConditionFormX;
				QueryConditionFormX=new Ft_SendRecordQc();
				QueryConditionFormX.ShowDialog();
				// A null condition after the dialog closes leaves the previous condition, title
				// and results unchanged.
				if (QueryConditionFormX.QueryCondition!=null)
				{
					this.QueryCondition=QueryConditionFormX.QueryCondition;
					ZENLEREX.Win.Frm.CommonProcess ComPro; 
					ComPro=new ZENLEREX.Win.Frm.CommonProcess();
					ComPro.BrowseRowData(this.TitleBar,"QueryCondition",QueryConditionFormX.TitleCondition);

					if (this.QueryCondition!=null) 
						this.QueryOperation();
				}
			}
			else
			
				if (this.QueryCondition!=null) 
					this.QueryOperation();
		}

        #endregion Operation
        #region Events

		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			//浏览操作
			this.BrowseRowOperation(2,false);
		}

        //按钮事件处理
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The separator buttons have no Tag, so clicks on them stop here.
			if (e.Button.Tag==null) 
				return;
			//控制是否可以操作
			if (!this.SecurityOperation(sender,e.Button.Tag.ToString())) 
				return;
			switch(e.Button.Tag.ToString())
			{
				// Copy opens the selected row with OperationState 0 and Copy set to true. Browse,
				// like a grid double-click, uses state 2 without copying.
				case "CopyButton":
					//浏览操作
					this.BrowseRowOperation(0,true);
					break;
				case "AddButton":
					//增加操作
					this.AddRowOperation();
					break;
				case "BrowseButton":
					//浏览操作
					this.BrowseRowOperation(2,false);
					break;

				case "RefreshButton":
					//刷新操作
					this.QueryButtonOperation(false);
					break;

				case "SysHelpButton":
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;

				case "ExitButton":
					this.Close();
					break;	


				case "QueryButton":
					this.QueryButtonOperation(true);
					break;


			}
		}

		/// <summary>
		/// F5 adds, Ctrl+F queries and Ctrl+C copies, each only while the matching button is
		/// enabled. Ctrl+F is gated on BrowseButton.Enabled.
		/// </summary>
		private void Ft_SendRecordList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{				
				case System.Windows.Forms.Keys.F5:	//新增
					if (this.AddButton.Enabled)
					{	
						if (!this.SecurityOperation(sender,this.AddButton.Tag.ToString()))
							return;
						this.AddRowOperation();
					}
					break;

				case System.Windows.Forms.Keys.F:	//查询
					if ((Control.ModifierKeys & Keys.Control)==Keys.Control
						&& this.BrowseButton.Enabled) this.QueryButtonOperation(true);
					break;

				case System.Windows.Forms.Keys.C:	//新增
					if ((Control.ModifierKeys & Keys.Control)==Keys.Control 
						&& this.CopyButton.Enabled) 
					{
						if (!this.SecurityOperation(sender,this.CopyButton.Tag.ToString()))
							return;
						this.BrowseRowOperation(0,true);
					}
					break;

			}
		}

        #endregion Events


		#region SubFunction


		//是否有操作权限
		private bool SecurityOperation(object sender,string KeyString)
		{
			// An empty key is allowed. Only CopyButton and AddButton are checked, both against the
			// same form name; every other tag returns true.
			if (KeyString=="")
				return true;
			string FormNameString;			
			FormNameString="Ft_SendRecordBill_Edit";
			switch(KeyString)
			{
				case "CopyButton":
					return ZENLEREX.Win.Common.CommonFunction.Security(FormNameString);

				case "AddButton":
					return ZENLEREX.Win.Common.CommonFunction.Security(FormNameString);
			}
			return true;
		}

		#endregion SubFunction

	}
}
