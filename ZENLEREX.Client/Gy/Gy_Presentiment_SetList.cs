/*
 * Shows a maximized grid of presentiment settings, fills it from the server on load and on
 * refresh, and routes toolbar clicks and shortcut keys to record operations. Add, copy, update and
 * browse each open Gy_Presentiment_SetEdit modally with an operation state. All but add first
 * rebuild the row condition from the current grid row and pass it as QueryCondition. The list's
 * QueryReturnTable is handed to every edit form as QueryData, so a successful save there refreshes
 * this grid in place. Tagged toolbar actions and the add, update and copy shortcuts pass
 * SecurityOperation before running, and the level action opens a separate list keyed by the row's
 * MsgCode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// Gy_Presentiment_SetList 的摘要说明。
	/// </summary>
	public class Gy_Presentiment_SetList : ZENLEREX.Win.Frm.FrmList
	{
        /// <summary>
        /// Dispatch and permission checks match on each button's Tag string rather than the field,
        /// so renaming a Tag silently disables that action.
        /// </summary>
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary>
        /// The three toolBarButtonN fields are separators with no Tag, which makes the click
        /// handler return before any permission check.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton LevelButton;
		private System.ComponentModel.IContainer components = null;

		public Gy_Presentiment_SetList()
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
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_Presentiment_SetList));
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
			this.LevelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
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
			this.LevelButton,
			this.toolBarButton1,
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
			// LevelButton
			// 
			this.LevelButton.ImageIndex = 12;
			this.LevelButton.Tag = "LevelButton";
			this.LevelButton.Text = "级次";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Gy_Presentiment_SetList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "MsgCode";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Gy_Presentiment_SetList";
            this.Name = "Gy_Presentiment_SetList";
            this.ServerDelOperationObjectCode = "Gy_Presentiment_Set_Delete";
            this.ServerQueryOperationObjectCode = "Gy_Presentiment_Set_QueryAll";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gy_Presentiment_SetList_KeyDown);
            this.Load += new System.EventHandler(this.Gy_Presentiment_SetList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion
		
		//--------------------------------------------------
		private void AddRowOperation()
		{
			// No QueryCondition is set because an insert starts from empty controls, and the edit
			// form's Load only browses a record in update, browse or copy mode.
			Gy_Presentiment_SetEdit FrmsDetail = new Gy_Presentiment_SetEdit();
			FrmsDetail.QueryData = QueryReturnTable;
			FrmsDetail.OperationState = (int)ZENLEREX.Win.Frm.OperationStateEnum.INSERTINPUT; 
			// ShowDialog blocks until the edit form closes; after an insert that form stays open
			// for further entries.
			FrmsDetail.ShowDialog();
		
		}
		/// <summary>
		/// OperationState is passed on as an int (0 add, 1 edit, 2 browse). Copy opens the
		/// current row in insert state with its data preloaded.
		/// </summary>
		private void BrowseRowOperation(int OperationState,bool Copy)
		{
			// Nothing is opened when the grid has only fixed rows or the cursor is on the header
			// row.
			if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) 
				return;
			// Refreshes the row condition from the current grid row before it is handed to the
			// edit form.
			UpdateBrowseRowQueryCondition();
			Gy_Presentiment_SetEdit FrmsDetail = new Gy_Presentiment_SetEdit();
			FrmsDetail.Copy = Copy;
			// The condition was refreshed just above, so it names the row under the cursor at the
			// moment the button was used.
			FrmsDetail.QueryCondition = BrowseRowQueryCondition;
			FrmsDetail.OperationState =OperationState;
			// Passing the list's table lets the edit form refresh the grid after a save.
			FrmsDetail.QueryData = QueryReturnTable;
			FrmsDetail.ShowDialog();
		}
		private void DeleteButtonOperation()
		{
			// Deletion is delegated to the base list form, which is configured with
			// ServerDelOperationObjectCode.
			DeleteOperation();
		}

		//--------------------------------------------------
		private void LevelButtonOperation()
		{
			// Same empty-grid guard as BrowseRowOperation: with one fixed row and Rows.Count 1
			// there is no data, and Row 0 means the header is selected.
			if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) 
				return;
			// Level settings need a non-blank MsgCode from the current row; blank codes are
			// ignored.
			string strMsgCode =  gridQuery1[gridQuery1.Row,"MsgCode"].ToString();
			if (strMsgCode.Trim() == "")
				return;
			Gy_Presentiment_Msg_LevelList FrmsDetail = new Gy_Presentiment_Msg_LevelList();
			FrmsDetail.MsgCode = strMsgCode; 
			FrmsDetail.ShowDialog();
		
		}

		private void Gy_Presentiment_SetList_Load(object sender, System.EventArgs e)
		{
			// The grid is filled once here; the Refresh button repeats the same call later.
			QueryOperation();
		}

		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click skips SecurityOperation, which would return true for BrowseButton
			// anyway.
			BrowseRowOperation((int)ZENLEREX.Win.Frm.OperationStateEnum.BROWSEINPUT,false);
		}

		/// <summary>
		/// Buttons without a Tag, such as separators, are ignored. Every tagged button passes the
		/// permission check before it runs.
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null)
				return;
			// Runs after the Tag check, so KeyString is never null inside SecurityOperation.
			if (SecurityOperation(sender, e.Button.Tag.ToString()) == false)
				return;

			switch (e.Button.Tag.ToString())
			{
				case "CopyButton":
					// Insert state with Copy true makes the edit form load the current row on
					// Load, so a save creates a new record from its values.
					BrowseRowOperation((int)ZENLEREX.Win.Frm.OperationStateEnum.INSERTINPUT,true);
					break;
				case "AddButton":
					AddRowOperation();
					break;
				case "UpdateButton":
					//修改表格当前行记录
					BrowseRowOperation((int)ZENLEREX.Win.Frm.OperationStateEnum.UPDATEINPUT,false);
					break;
				case "BrowseButton":
					//浏览表格当前行记录
					BrowseRowOperation((int)ZENLEREX.Win.Frm.OperationStateEnum.BROWSEINPUT,false);
					break;
				case "DelButton":
					DeleteButtonOperation();
					break;
				case "LevelButton":
					LevelButtonOperation();
					break;
				case "RefreshButton":
					QueryOperation();
					break;
				case "SysHelpButton":
					// Help is raised by sending F1, so the form's normal F1 handling is reused.
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					Close();
					break;
			}
		}
		/// <summary>
		/// The keyboard shortcuts respect the button's Enabled state and the same permission check
		/// as the toolbar.
		/// </summary>
		private void Gy_Presentiment_SetList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F5:
					if (AddButton.Enabled == false)
						return;
					// Tag.ToString() is only safe here because AddButton, UpdateButton and
					// CopyButton all have Tags set in InitializeComponent.
					if (SecurityOperation(sender, AddButton.Tag.ToString()) == false)
						return;
					AddRowOperation();
					break;
				case Keys.F3:
					if (UpdateButton.Enabled == false)
						return;
					if (SecurityOperation(sender, UpdateButton.Tag.ToString()) == false)
						return;
					//修改表格当前行记录
					BrowseRowOperation((int)ZENLEREX.Win.Frm.OperationStateEnum.UPDATEINPUT,false);
					break;
				case Keys.C:
					// A plain C without Control breaks out of the switch, so typing in the grid is
					// unaffected.
					if ((ModifierKeys & Keys.Control) != Keys.Control)
						break;
					if (CopyButton.Enabled == false)
						return;
					if (SecurityOperation(sender, CopyButton.Tag.ToString()) == false)
						return;
					BrowseRowOperation((int)ZENLEREX.Win.Frm.OperationStateEnum.INSERTINPUT,true);
					break;
				case Keys.F4:
					break;
			
			}
		}
		/// <summary>
		/// Copy, add, update and delete all check the single "Gy_Presentiment_Set_Edit" permission.
		/// Other keys are always allowed.
		/// </summary>
		private bool SecurityOperation(object sender, string KeyString)
		{
			// A blank key, for example an empty Tag string, is allowed without checking any
			// permission.
			if (KeyString.Trim() == "")
				return true;
			string Code;
			//==========================================
			//  完成安全控制判断
			Code = "Gy_Presentiment_Set_Edit";
			switch (KeyString)
			{
				case "CopyButton":
					return Win.Common.CommonFunction.Security(Code);
				case "AddButton":
					return Win.Common.CommonFunction.Security(Code);
				case "UpdateButton":
					// With no current data row, update and delete pass the check here, and the
					// operation itself then does nothing.
					if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) 
						return true;
					return Win.Common.CommonFunction.Security(Code);
				case "DelButton":
					if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) 
						return true;
					return Win.Common.CommonFunction.Security(Code);
			} 
			// Browse, level, refresh, help and exit reach this line and are always permitted.
			return true;
		}
	}
}
