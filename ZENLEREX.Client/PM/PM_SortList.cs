/*
 * List form for salary categories that fills gridQuery1 on load through the base query operation
 * named "PM_Sort_QueryAll". Toolbar clicks and shortcut keys first pass SecurityOperation, then
 * open PM_SortEdit in state 0 (add), 1 (modify) or 2 (browse), or open the PM_SortEmp or
 * PM_SortBank dialog for the selected row's SortCode and SortName. Row-based actions return early
 * when the grid has no data rows or the cursor sits on the last fixed row. Rows whose
 * TotalSortFlag is true cannot be modified or deleted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.PM
{
	public class PM_SortList : ZENLEREX.Win.Frm.FrmList
	{
       
        #region 窗体局部变量
        //工具栏工具条对象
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
        private System.Windows.Forms.ToolBarButton EmpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton BankButton;
		#endregion

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PM_SortList()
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
				if (components != null) 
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PM_SortList));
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
            this.EmpButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.BankButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.toolBarButton5,
            this.RefreshButton,
            this.toolBarButton4,
            this.EmpButton,
            this.BankButton,
            this.toolBarButton1,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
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
            // EmpButton
            // 
            this.EmpButton.ImageIndex = 12;
            this.EmpButton.Tag = "EmpButton";
            this.EmpButton.Text = "人员";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // BankButton
            // 
            this.BankButton.ImageIndex = 13;
            this.BankButton.Tag = "BankButton";
            this.BankButton.Text = "银行";
            this.BankButton.ToolTipText = "设置工资类别的银行代发栏目";
            // 
            // PM_SortList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "SortCode";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "PM_SortList";
            this.Name = "PM_SortList";
            this.ServerDelOperationObjectCode = "PM_Sort_Delete";
            this.ServerQueryOperationObjectCode = "PM_Sort_QueryAll";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PM_SortList_KeyDown);
            this.Load += new System.EventHandler(this.PM_SortList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
		#endregion
        #region 主菜单的Operation事件处理

        /// <summary>
        /// A new record needs no row condition, so only the current query table is passed and the
        /// edit form opens in state 0.
        /// </summary>
        private void AddRowOperation()
        {

            PM_SortEdit editForm = new PM_SortEdit();
            editForm.QueryData = base.QueryReturnTable;
            editForm.OperationState = 0;  //设置窗口状态---0新增记录状态，1修改记录状态，2浏览记录状态

            editForm.ShowDialog();
        }

        /// <summary>
        /// The TotalSortFlag cell text is parsed with bool.Parse, so it must read "True" or "False"
        /// or an exception is thrown.
        /// </summary>
        private Boolean IsTotal(Int32 CurrentRow)
        {
           
            if(bool.Parse(this.gridQuery1[CurrentRow, "TotalSortFlag"].ToString()))
                return true;
            else
                return false;
        }
        //执行浏览操作
        private void BrowseRowOperation(int OperationState,bool Copy)
        {
            // Count equal to Fixed means no data rows; Row equal to Fixed - 1 means the header row
            // is current. Either way nothing is opened.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == (gridQuery1.Rows.Fixed - 1)) return;
            // Only modify (state 1) is blocked for summary categories; browse (2) and copy (0)
            // still open the edit form.
            if(IsTotal(this.gridQuery1.Row)  && OperationState==1)
                MessageWindow.Show("汇总查询类别不能修改！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
           else
           {
                //调动基类的保存浏览栏目查询条件属性的方法
                base.UpdateBrowseRowQueryCondition();

                PM_SortEdit editForm = new PM_SortEdit();
                editForm.Copy = Copy;
                editForm.QueryCondition = this.BrowseRowQueryCondition; //传递给新的窗体一个浏览栏目的查询条件信息
                editForm.OperationState = OperationState;  //设置窗口状态---0新增记录状态，1修改记录状态，2浏览记录状态
                editForm.QueryData = base.QueryReturnTable;
                editForm.ShowDialog();
            }
        }

        //执行删除操作
        private void DeleteButtonOperation()
        {
            // hasRow is tested first so IsTotal never reads the header row; with no row selected,
            // the decision is left to base.DeleteOperation.
            bool hasRow = !(gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == (gridQuery1.Rows.Fixed - 1));
            if(hasRow && IsTotal(this.gridQuery1.Row))
                MessageWindow.Show("汇总查询类别不能删除！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                base.DeleteOperation();
        }
		#endregion

		//加载时，首先查询数据库，并将数据显示到网格表上
		private void PM_SortList_Load(object sender, System.EventArgs e)
		{
			base.QueryOperation();
		}

		#region 事件处理
		//双击（浏览）网格事件
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			//处理浏览查询事件
			this.BrowseRowOperation(2,false);
		}
		#endregion

		//工具栏按钮事件处理
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            // Separator buttons have no Tag, so clicks on them are ignored.
            if (e.Button.Tag == null)
				return;

            if (!this.SecurityOperation(sender,e.Button.Tag.ToString()))
                return;

			switch(e.Button.Tag.ToString())
			{
				case "CopyButton"://复制记录
					// Copy opens the edit form in add state with the current row's condition, so
					// the new record starts from that row's values.
					this.BrowseRowOperation(0, true);   //0为新增记录状态
					break;
				case "AddButton"://新增记录
					this.AddRowOperation();
					break;
				case "UpdateButton"://修改记录
					this.BrowseRowOperation(1,false);   //1为修改记录状态
					break;
				case "BrowseButton"://浏览记录
					this.BrowseRowOperation(2,false);   //2为浏览记录状态
					break;
                case "DelButton"://删除记录
                    this.DeleteButtonOperation();
					break;
				case "RefreshButton"://刷新记录
   					this.QueryOperation();
					break;
                case "EmpButton"://本月人员
                    this.EmpButtonOperation();
                    break;
                case "BankButton"://维护银行
                    this.BankButtonOperation();
                    break;
                case "SysHelpButton"://调取系统帮助
                    // Sending F1 lets the same help handling as the keyboard key run.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton"://退出
                    this.Close();
                    break;
            }

        }
		//本月人员
		private void EmpButtonOperation()
		{
            // Both the personnel and bank dialogs receive the trimmed code and name of the
            // selected category row.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == (gridQuery1.Rows.Fixed - 1)) return;
            PM_SortEmp sortemp = new PM_SortEmp();
            sortemp.QueryConditionCodeText = this.gridQuery1[gridQuery1.Row, "SortCode"].ToString().Trim(); 
            sortemp.QueryConditionNameText = this.gridQuery1[gridQuery1.Row, "SortName"].ToString().Trim();
			sortemp.ShowDialog();
		}

        //维护银行
        private void BankButtonOperation()
        {
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == (gridQuery1.Rows.Fixed - 1)) return;
            PM_SortBank sortemp = new PM_SortBank();
            sortemp.QueryConditionCodeText = this.gridQuery1[gridQuery1.Row, "SortCode"].ToString().Trim();
            sortemp.QueryConditionNameText = this.gridQuery1[gridQuery1.Row, "SortName"].ToString().Trim(); 
            sortemp.ShowDialog();
        }

        #region 快捷键管理
        /// <summary>
        /// Shortcuts run only when the matching toolbar button is enabled and still pass the same
        /// permission check; F4 is caught but does nothing.
        /// </summary>
        private void PM_SortList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case (Keys.F5):
                    if (AddButton.Enabled)
                    {
                        if (!SecurityOperation(sender, AddButton.Tag.ToString()))
                            return;
                        AddRowOperation();
                    }
                    break;
                case (Keys.F3):
                    if (UpdateButton.Enabled)
                    {
                        if (!SecurityOperation(sender, UpdateButton.Tag.ToString()))
                            return;
                        BrowseRowOperation(1, false);
                    }
                    break;
                case (Keys.C):  //Ctrl+C快捷键
                    // KeyCode alone cannot tell Ctrl+C from C, so Control.ModifierKeys is checked
                    // for Control.
                    if (((Control.ModifierKeys & Keys.Control) == Keys.Control) && CopyButton.Enabled)
                    {
                        if (!SecurityOperation(sender, CopyButton.Tag.ToString()))
                            return;
                        BrowseRowOperation(0, true);
                    }
                    break;
                case (Keys.F4):
                    break;
            }
        }
        #endregion
        #region 权限管理
        //权限判断
        private bool SecurityOperation(object sender, string KeyString)
        {
            // An empty key is allowed without a check.
            if (KeyString.Trim() == "")
                return true;
            // Copy, add, modify and delete all share the "PM_Sort_Edit" permission code.
            string FormCode = "PM_Sort_Edit";
            switch (KeyString)
            {
                case "CopyButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(FormCode);
                case "AddButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(FormCode);
                case ("UpdateButton"):
                    // With no selected row, permission is granted here so the operation itself
                    // returns quietly instead of the user being refused for an action that would
                    // do nothing.
                    if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1)) return true;
                    return ZENLEREX.Win.Common.CommonFunction.Security(FormCode);
                case ("DelButton"):
                    if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == (this.gridQuery1.Rows.Fixed - 1)) return true;
                    return ZENLEREX.Win.Common.CommonFunction.Security(FormCode);
            }
            // Browse, refresh, personnel, bank, help and exit need no permission and always pass.
            return true;
        }
        #endregion

	}
}
