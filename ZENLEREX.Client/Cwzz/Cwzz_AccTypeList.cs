/*
 * A list window that fills its grid with the base form's query when it opens and acts on the
 * selected row through the toolbar, a double-click, or the F5, F3 and Ctrl+C keys. Each toolbar
 * click and shortcut first passes SecurityOperation, which checks the "Cwzz_AccType_Edit"
 * permission only for copy, add, update and delete. Row actions open Cwzz_AccTypeEdit with an
 * OperationState: 0 for add and copy, 1 for update, 2 for browse. The item and account buttons
 * open other dialogs keyed by the row's code and name, and deletion is refused for rows whose
 * FixedFlag is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Cwzz
{
	public class Cwzz_AccTypeList : FrmList
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton ItemButton;

		private System.ComponentModel.IContainer components = null;

		public Cwzz_AccTypeList()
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows 窗体设计器生成的代码
        private ToolBarButton toolBarButton6;
		private ToolBarButton ItemAccButton;
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_AccTypeList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.ItemButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.ItemAccButton = new System.Windows.Forms.ToolBarButton();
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
            this.UpdateButton,
            this.DelButton,
            this.toolBarButton5,
            this.ItemButton,
            this.ItemAccButton,
            this.toolBarButton6,
            this.RefreshButton,
            this.toolBarButton4,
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
			// 
			// CopyButton
			// 
			this.CopyButton.ImageIndex = 7;
			this.CopyButton.Tag = "CopyButton";
			this.CopyButton.Text = "复制";
			this.CopyButton.ToolTipText = "通过复制当前记录内容来新增一条记录(Ctrl+C)";
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 3;
			this.AddButton.Tag = "AddButton";
			this.AddButton.Text = "新增";
			this.AddButton.ToolTipText = "新增一条记录(F5)";
			// 
			// UpdateButton
			// 
			this.UpdateButton.ImageIndex = 4;
			this.UpdateButton.Tag = "UpdateButton";
			this.UpdateButton.Text = "修改";
			this.UpdateButton.ToolTipText = "修改当前记录内容(F3)";
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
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
			this.BrowseButton.ToolTipText = "浏览当前记录详细内容";
			// 
			// ItemButton
			// 
			this.ItemButton.ImageIndex = 12;
			this.ItemButton.Tag = "ItemButton";
			this.ItemButton.Text = "项目";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ItemAccButton
			// 
			this.ItemAccButton.ImageIndex = 13;
			this.ItemAccButton.Tag = "ItemAccButton";
			this.ItemAccButton.Text = "科目";
			// 
			// Cwzz_AccTypeList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "AccTypeCode";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Cwzz_AccTypeList";
			this.Name = "Cwzz_AccTypeList";
			this.ServerDelOperationObjectCode = "Cwzz_AccType_Delete";
			this.ServerQueryOperationObjectCode = "Cwzz_AccType_QueryAll";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cwzz_AccTypeList_KeyDown);
			this.Load += new System.EventHandler(this.Cwzz_AccTypeList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		#region 增、删、改操作
		/// <summary>
		/// Uses state 0 like copy, but sets no QueryCondition and leaves Copy unset, so the dialog
		/// gets no source row.
		/// </summary>
		private void AddRowOperation()
		{
			Cwzz_AccTypeEdit frm = new Cwzz_AccTypeEdit();
			frm.QueryData = this.QueryReturnTable;
			frm.OperationState = 0;
			frm.ShowDialog();
		}
		
		private void BrowseRowOperation(int OperationState,bool Copy)
		{
			// Stops when the grid holds only fixed rows or the cursor is on the last fixed row;
			// for example, with Fixed = 1, Row = 0 means the header is selected and nothing opens.
			if(gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed-1)
				return;
			// The condition is refreshed from the current row before it is passed on, so the
			// dialog sees the row selected now and not an earlier one.
			this.UpdateBrowseRowQueryCondition();
			Cwzz_AccTypeEdit frm = new Cwzz_AccTypeEdit();
			frm.Copy = Copy;
			frm.QueryCondition = this.BrowseRowQueryCondition;
			frm.OperationState =OperationState;
			frm.QueryData = this.QueryReturnTable;
			frm.ShowDialog();
		}

        //删除记录操作
        private void DeleteButtonOperation()
        {
            //判断所选记录是否系统预设记录，系统预设固定项目不能删除
            if (gridQuery1[gridQuery1.Row, "FixedFlag"] == null || gridQuery1[gridQuery1.Row, "FixedFlag"].ToString() == "False")
                DeleteOperation(); //如果不是执行删除操作
            else //否则显示信息
                MessageWindow.Show("系统预设固定项目不能删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

		#endregion
		//项目操作
		private void ItemButtonOperation()
		{
			//判断所选记录行数
			if (gridQuery1.Row >= 1)
			{
				// The test Row >= 1 treats row 0 as the only header row; code and name are trimmed
				// before they are handed to the dialog.
				Cwzz_AccTypeItem frm = new Cwzz_AccTypeItem();
				frm.QueryConditionCodeText = gridQuery1[gridQuery1.Row, "AccTypeCode"].ToString().Trim();
				frm.QueryConditionNameText = gridQuery1[gridQuery1.Row, "AccTypeName"].ToString().Trim();
				frm.ShowDialog();
            }
        }
		//科目操作
		private void ItemAccButtonOperation()
		{
			//判断所选记录行数
			if (gridQuery1.Row >= 1)
			{
				// Same row test and trimmed code and name as the item dialog, but opens the
				// account list instead.
				Cwzz_AccTypeItemAccList frm = new Cwzz_AccTypeItemAccList();
				frm.QueryConditionCodeText = gridQuery1[gridQuery1.Row, "AccTypeCode"].ToString().Trim();
				frm.QueryConditionNameText = gridQuery1[gridQuery1.Row, "AccTypeName"].ToString().Trim();
				frm.ShowDialog();
            }
        }

		#region Frm事件
		private void Cwzz_AccTypeList_Load(object sender, System.EventArgs e)
		{
			// The grid is filled once on open; the refresh button calls the same query again.
			this.QueryOperation();
		}
		
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click browses directly and skips SecurityOperation, unlike the toolbar
			// path.
			this.BrowseRowOperation(2,false); //直接执行浏览记录操作
		}
		#endregion

		#region 操作按钮事件
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separator buttons have no Tag, so clicks on them end here.
			if (e.Button.Tag == null) return ;
			if (!SecurityOperation(sender,e.Button.Tag.ToString())) return ;
			switch(e.Button.Tag.ToString())
			{
				case "CopyButton" : BrowseRowOperation(0,true);
					break ;
				case "AddButton" : AddRowOperation();
					break ;
				case "UpdateButton" : BrowseRowOperation(1,false);
					break ;
				case "BrowseButton" : BrowseRowOperation(2,false);
					break ;
				case "DelButton" : DeleteButtonOperation();
					break ;
				case "ItemButton" : ItemButtonOperation();
					break;
				case "ItemAccButton" : ItemAccButtonOperation();
					break;
				case "RefreshButton" : QueryOperation();
					break ;
				// Help is raised by sending an F1 key press rather than by opening a help window
				// directly.
				case "SysHelpButton" : SendKeys.Send("{F1}");
					break ;
				case "ExitButton" : Close();
					break ;
			}
		}
		#endregion

		#region 键盘事件
		private void Cwzz_AccTypeList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F5 ://增加 F5
					// Each shortcut honours its button's Enabled state, so disabling a button also
					// turns off its key.
					if (!AddButton.Enabled) return ;
					if (!SecurityOperation(sender,AddButton.Tag.ToString())) return ;
					AddRowOperation();
					break;
				case Keys.F3 ://修改 F3
					if (!UpdateButton.Enabled) return ;
					if (!SecurityOperation(sender,UpdateButton.Tag.ToString())) return ;
					BrowseRowOperation(1,false);
					break;
				case Keys.C ://复制 Ctrl+C
					// Ctrl must be held down; a plain C press does nothing.
					if (!(((Control.ModifierKeys & Keys.Control) == Keys.Control))) return ;
					if (!CopyButton.Enabled) return ;
					if (!SecurityOperation(sender,CopyButton.Tag.ToString())) return ;
					BrowseRowOperation(0,true);
					break;
				case Keys.F4 :
					break;
			}
		}
		#endregion

		#region 根据权限控制按钮
		private bool SecurityOperation(object sender, string KeyString)
		{
			// An empty tag is always allowed.
			if (KeyString.Trim() == "") return true;
			string Operationcode = "Cwzz_AccType_Edit";
			switch (KeyString)
			{
				case "CopyButton" :
					return CommonFunction.Security(Operationcode);		
				case "AddButton" :
					return CommonFunction.Security(Operationcode);
				case "UpdateButton" :
					// With no data row selected, the permission check is skipped and true is
					// returned.
					if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed-1)	return true; 
					return CommonFunction.Security(Operationcode);
				case "DelButton" :
					if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed-1) return true;
					return CommonFunction.Security(Operationcode);
			}
			// Browse, item, account, refresh, help, exit and unknown tags pass without any
			// permission check.
			return true;
		}
		#endregion
	}
}
