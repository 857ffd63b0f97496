/*
 * Lists approval records in a grid and opens Ft_ApproveEdit to add, copy or browse the selected
 * record, or Ft_ApproveQc to enter query conditions. Toolbar clicks and the F5, Ctrl+F and Ctrl+C
 * keys all lead to the same few operation methods. Toolbar clicks are dispatched by each button's
 * Tag string. Copy and Add must first pass SecurityOperation, whether they come from a click or a
 * key. The edit form receives BrowseRowQueryCondition and QueryReturnTable. It opens as an MDI
 * child when this list has an MDI parent, and as a modal dialog otherwise.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ft
{
	public class Ft_ApproveList : FrmList
	{
		private ToolBarButton AddButton;
		private ToolBarButton ExitButton;
		private ToolBarButton CopyButton;
		private ToolBarButton RefreshButton;
		private ToolBarButton SysHelpButton;
		private ToolBarButton toolBarButton5;
		private ToolBarButton toolBarButton4;
		private ToolBarButton BrowseButton;
		private ToolBarButton QueryButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Ft_ApproveList()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_ApproveList));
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
            // Ft_ApproveList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ApproveMainID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Ft_ApproveList";
            this.Name = "Ft_ApproveList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ft_Approve_ConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_ApproveList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion
		
		/// <summary>
		/// Opens the edit form in OperationState 0 without setting Copy, so no grid row needs to be
		/// selected. UpdateBrowseRowQueryCondition runs before BrowseRowQueryCondition is handed
		/// over, so the edit form gets whatever that call leaves in it.
		/// </summary>
		private void AddRowOperation()
		{
			UpdateBrowseRowQueryCondition();

			Ft_ApproveEdit IEF = new Ft_ApproveEdit();
			IEF.QueryCondition = BrowseRowQueryCondition;
			IEF.QueryData = QueryReturnTable;
            IEF.OperationState = 0;

            // With an MDI parent, Show returns at once and the list stays usable. Without one,
            // ShowDialog blocks until the edit form closes.
            if (MdiParent != null)
            {
                IEF.MdiParent = MdiParent;
                IEF.Show();
            }
            else
                IEF.ShowDialog();
		}

        /// <summary>
        /// In this file it is called with (0, true) to copy and with (2, false) to browse. Three
        /// guards return silently before any form is created.
        /// </summary>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
			// When the row count equals the fixed header count, for example 1 and 1, the grid has
			// no data rows to open.
			if(this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)
				return;

            // The cursor is on the last header row, for example Row 0 when Rows.Fixed is 1, so no
            // record is selected.
            if (this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)
                return;
            // If the ApproveMainID cell of the current row is null or "0", there is no record to
            // open.
            if (this.gridQuery1[this.gridQuery1.Row, BrowseQueryConditionColmnsCode] == null || this.gridQuery1[this.gridQuery1.Row, BrowseQueryConditionColmnsCode].ToString().Trim() == "0")
                return;

            Ft_ApproveEdit IEF = new Ft_ApproveEdit();
            UpdateBrowseRowQueryCondition();
            
            IEF.Copy = Copy;

            IEF.QueryCondition = BrowseRowQueryCondition;
            IEF.OperationState = OperationState;
            IEF.QueryData = QueryReturnTable;
            if (MdiParent != null)
            {
                IEF.MdiParent = MdiParent;
                IEF.Show();
            }
            else
                IEF.ShowDialog();
        }

        /// <summary>
        /// Passing true shows the condition dialog and queries with its result. Passing false, as
        /// Refresh does, re-runs the condition already held. In both cases no query runs while the
        /// condition is null. If the dialog returns a null condition, the previous condition is
        /// kept and nothing is queried.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog)
            {
                Ft_ApproveQc qc = new Ft_ApproveQc();
                qc.ShowDialog();
                if (qc.QueryCondition != null)
                {
                    this.QueryCondition = qc.QueryCondition;
                    if (this.QueryCondition != null)
                        this.QueryOperation();
                }
            }
            else
            {
                if (this.QueryCondition != null)
                    this.QueryOperation();
            }
        }
		
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			BrowseRowOperation(2,false);
		}

		/// <summary>
		/// The two separator buttons have no Tag, so clicks on them return here. Only the
		/// CopyButton and AddButton tags can be refused by SecurityOperation.
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag == null)
				return;
			if(!SecurityOperation(sender,e.Button.Tag.ToString()))
				return;

			switch(e.Button.Tag.ToString())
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
                    this.QueryButtonOperation(false);
					break;
				case "SysHelpButton":
					// Help is raised by sending an F1 keystroke rather than by calling a help
					// routine directly.
					SendKeys.Send("{F1}");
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
        /// Each shortcut acts only while its toolbar button is enabled. Ctrl+F is gated on
        /// BrowseButton, not QueryButton. Ctrl+F runs no security check, while F5 and Ctrl+C do.
        /// </summary>
        private void Ft_ApproveList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    if (AddButton.Enabled)
                    {
                        if (!SecurityOperation(sender, AddButton.Tag.ToString()))
                            return;
                        this.AddRowOperation();
                    }
                    break;
                case Keys.F:
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (BrowseButton.Enabled)
                            QueryButtonOperation(true);
                    }
                    break;
                case Keys.C:
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (CopyButton.Enabled)
                        {
                            if (!SecurityOperation(sender, CopyButton.Tag.ToString()))
                                return;
                            this.BrowseRowOperation(0, true);
                        }
                    }
                    break;
            }
        }

		/// <summary>
		/// 权限控制
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="KeyString"></param>
        private bool SecurityOperation(object sender, string KeyString)
        {
            // An empty key is always allowed.
            if (KeyString == "")
                return true;
            // Copying and adding are both checked against the same module name. Every other key
            // returns true.
            string ModuleName = "Ft_Approve_Edit";

            switch (KeyString)
            {
                case "CopyButton":
                    return CommonFunction.Security(ModuleName);
                case "AddButton":
                    return CommonFunction.Security(ModuleName);
            }
            return true;
        }
    }
}
