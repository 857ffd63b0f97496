/*
 * Lists product reject disposal records in gridQuery1 and opens a Qc_ProductRejectDisposalBill
 * form to add, copy or browse one. Toolbar clicks and hotkeys first pass a permission check in
 * SecurityOperation, then go to the add, browse or query methods. The query dialog sets
 * QueryCondition, and Refresh reruns it through the base QueryOperation. Before each bill opens,
 * UpdateBrowseRowQueryCondition refreshes BrowseRowQueryCondition, which is then passed on with
 * the whole result table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Qc
{
	public class Qc_ProductRejectDisposalList : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;


	
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Qc_ProductRejectDisposalList()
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
			
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Qc_ProductRejectDisposalList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 1;
			this.gridQuery1.Size = new System.Drawing.Size(536, 205);
			this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.BrowseButton,
																						 this.CopyButton,
																						 this.AddButton,
																						 this.toolBarButton1,
																						 this.QueryButton,
																						 this.RefreshButton,
																						 this.toolBarButton4,
																						 this.SysHelpButton,
																						 this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(952, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(536, 62);
			// 
			// CopyButton
			// 
			this.CopyButton.Enabled = false;
			this.CopyButton.ImageIndex = 7;
			this.CopyButton.Tag = "CopyButton";
			this.CopyButton.Text = "复制";
			this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
			this.CopyButton.Visible = false;
			// 
			// AddButton
			// 
			this.AddButton.Enabled = false;
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.AddButton.ToolTipText = "新增一张单据(F5)";
			this.AddButton.Visible = false;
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
			// 
			// Qc_ProductRejectDisposalList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "ProductCheckMainID";
			this.ClientSize = new System.Drawing.Size(536, 309);
			this.InputControlsStylesCode = "Qc_ProductRejectDisposalList";
			this.Name = "Qc_ProductRejectDisposalList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Qc_ProductRejectDisposal_ConditionQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Qc_ProductRejectDisposalList_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}

		#endregion



		/// <summary>
		/// 新增单据操作
		/// </summary>
		private void AddRowOperation()
		{
			//更新列表条件信息
			this.UpdateBrowseRowQueryCondition();

			//实例化单据录入类
			Qc_ProductRejectDisposalBill m_SecurityList = new Qc_ProductRejectDisposalBill();
			
			// The bill receives the current row condition and the full result table; state 0 means
			// new, as the BrowseRowOperation parameter notes say.
			m_SecurityList.QueryCondition = this.BrowseRowQueryCondition;
			m_SecurityList.QueryData = this.QueryReturnTable;
			m_SecurityList.OperationState = 0;

			//显示单据录入类
			if (this.MdiParent != null)
			{
                // Under an MDI parent the bill opens as a modeless child; without one, ShowDialog
                // blocks until it closes.
                m_SecurityList.MdiParent = this.MdiParent;
                m_SecurityList.Show();
			}
			else
			{
				m_SecurityList.ShowDialog();
			}

		}


		/// <summary>
		/// 浏览单据详细信息操作
		/// </summary>
		/// <param name="OperationState">操作状态( 0:新增 1:编辑 2:浏览 )</param>
		/// <param name="Copy">是否复制</param>
		private void BrowseRowOperation(int OperationState,bool Copy)
		{
			// If only fixed header rows exist, the query returned nothing, so there is no row to
			// open.
			if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)
			{
				return;
			}
			// A current row of Fixed-1 is the last header row, so no data row is selected.
			if (this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed-1))  //SQL语句不执行时，返回
			{
				return;
			}
			// The key column named by BrowseQueryConditionColmnsCode (ProductCheckMainID) must
			// hold a value; null, or "0" after trimming, means no record to open.
			if ( this.gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode] == null )
			{
				return;
			}
			else
			{
				if ( this.gridQuery1[this.gridQuery1.Row,this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0" )
				{
					return;
				}
			}
			

			//更新列表条件信息
			this.UpdateBrowseRowQueryCondition();

			//实例化单据录入类
			Qc_ProductRejectDisposalBill m_SecurityList = new Qc_ProductRejectDisposalBill();

			// Copy passes state 0 with Copy true, so the bill opens as a new record from this row;
			// browse passes 2 and false.
			m_SecurityList.Copy = Copy;
			m_SecurityList.QueryCondition = this.BrowseRowQueryCondition;
			m_SecurityList.OperationState = OperationState;
			m_SecurityList.QueryData = this.QueryReturnTable;
            
			//显示单据录入类
			if (this.MdiParent != null)
			{
				m_SecurityList.MdiParent = this.MdiParent;
				m_SecurityList.Show();
			}
			else
			{
				m_SecurityList.ShowDialog();
			}

		}

		/// <summary>
		/// 查询入口函数
		/// </summary>
		/// <param name="bShowDialog">是否显示查询条件对话框</param>
		private void QueryButtonOperation(bool bShowDialog)
		{
			if (bShowDialog)
			{
				// The dialog is modal, and its QueryCondition is checked for null afterwards, so
				// closing it without a condition keeps the last query.
				Qc_ProductRejectDisposalQc i_SecurityPF = new Qc_ProductRejectDisposalQc();
				i_SecurityPF.ShowDialog();

				if(i_SecurityPF.QueryCondition != null)
				{
					this.QueryCondition = i_SecurityPF.QueryCondition;

					ZENLEREX.Win.Frm.CommonProcess m_CommonProcess = new ZENLEREX.Win.Frm.CommonProcess();
					
					// Sends the dialog's TitleCondition to the title bar under the name
					// "QueryCondition".
					m_CommonProcess.BrowseRowData(this.TitleBar,"QueryCondition",i_SecurityPF.TitleCondition);

					if (this.QueryCondition != null)
					{
						this.QueryOperation();
					}
				}
			}
			else
			{
				// Refresh reruns the last condition; before any query has been set it does
				// nothing.
				if (this.QueryCondition != null)
				{
					this.QueryOperation();
				}
			}
		}


		private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
		{
			this.BrowseRowOperation(2,false);
		}

		#region 快捷键、工具栏按钮的按下


		#region 工具栏重新设定按下操作

		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons without a Tag, such as the two separators, are ignored.
			if (e.Button.Tag == null)
				return;
			// Each tagged action passes the permission check before it is dispatched.
			if (!this.SecurityOperation(sender,e.Button.Tag.ToString()))
				return;
			switch (e.Button.Tag.ToString())
			{
				case "CopyButton":   //复制
					this.BrowseRowOperation(0,true);
					break;
				case "AddButton":    //新增
					this.AddRowOperation();
					break;
				case "BrowseButton":    //浏览
					this.BrowseRowOperation(2,false);
					break;
				case "RefreshButton":  //刷新
					this.QueryButtonOperation(false);
					break;
				case "SysHelpButton":  //帮助
					// Sends an F1 keystroke, so Help takes the same path as pressing F1.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":   //退出
					this.Close();
					break;
				case "QueryButton": //查询
					this.QueryButtonOperation(true);
					break;
				default:   
					break;
			}

		}

		#endregion

		#region 窗体快捷键定义


		private void Qc_ProductRejectDisposalList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl is read from Control.ModifierKeys, so Ctrl+F and Ctrl+C are caught here along
			// with F5.
			switch ((int)e.KeyCode)
			{
				case (int)Keys.F5:  
					// Each hotkey runs only when its button is enabled, so hotkeys follow the
					// toolbar state. Ctrl+F checks BrowseButton.
					if (this.AddButton.Enabled)
					{
						if (!this.SecurityOperation(sender,this.AddButton.Tag.ToString()))
							return;
						this.AddRowOperation();
					}
					break;
				case (int)Keys.F: 
					if (((int)(Control.ModifierKeys & Keys.Control) == (int)Keys.Control))
					{
						if (this.BrowseButton.Enabled)
							this.QueryButtonOperation(true);
					}
					break;
				case (int)Keys.C:   
					if (((int)(Control.ModifierKeys & Keys.Control) == (int)Keys.Control))
					{
						if (this.CopyButton.Enabled)
						{
							if (!this.SecurityOperation(sender,this.CopyButton.Tag.ToString()))
								return;
							this.BrowseRowOperation(0,true);
						}
					}
					break;

			}

		}

		#endregion

		#endregion

		/// <summary>
		/// 安全控制
		/// </summary>
		/// <param name="sender">事件当前指针</param>
		/// <param name="KeyString">操作Tag</param>
		/// <returns></returns>
		private bool SecurityOperation(object sender,string KeyString)
		{
			// An empty tag needs no permission.
			if ( KeyString == "")
				return true;

			// Copy and Add both require this edit permission; every other tag returns true.
			string SecurityPowerCode = "Qc_ProductRejectDisposal_Edit";

			switch (KeyString)
			{
				case "CopyButton":   //复制
					return CommonFunction.Security(SecurityPowerCode);
				case "AddButton":    //新增
					return CommonFunction.Security(SecurityPowerCode);
				default:   
					return true;
			}
		}
	}
}
