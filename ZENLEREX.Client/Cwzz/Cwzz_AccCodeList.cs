/*
 * Shows the accounting codes as a tree beside a grid, built on FrmTreeList. InitializeComponent
 * tells the base form which server operation codes to use for query and delete, and which columns
 * build the tree: TempCode, ParentCode, TempName and EndFlag. Loading runs a query with no
 * condition. Toolbar buttons, F5, F3 and Ctrl+C all lead to add, edit, copy, browse, delete, query
 * or refresh. Edit, copy and browse open Cwzz_AccCodeEdit as a modal dialog with a state number (0
 * for add and copy, 1 for edit, 2 for browse) and the current result table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 会计科目列表窗口
	/// </summary>
	public class Cwzz_AccCodeList : FrmTreeList
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton QueryButton;
		/// <summary>
		/// Holds the last condition table taken from the query dialog. It stays null until a query
		/// has been made, so Refresh passes null as well.
		/// </summary>
		private System.Data.DataTable QueryCondition = null;

		#region 构造器、析构器
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 构造器
		/// </summary>
		public Cwzz_AccCodeList()
		{
			// The designer code also hooks up the Load and KeyDown handlers, so the first query
			// runs on Load and not in the constructor.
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

		#endregion

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_AccCodeList));
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			// 
			// treeView1
			// 
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(220, 165);
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 1;
			this.gridQuery1.Rows.DefaultSize = 18;
			this.gridQuery1.Size = new System.Drawing.Size(376, 165);
			this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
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
																						   this.toolBarButton1,
																						   this.QueryButton,
																						   this.toolBarButton2,
																						   this.RefreshButton,
																						   this.toolBarButton4,
																						   this.SysHelpButton,
																						   this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(2072, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(600, 62);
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
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "查询";
			// 
			// Cwzz_AccCodeList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "TempCode";
			this.ClientSize = new System.Drawing.Size(600, 269);
			this.InputControlsStylesCode = "Cwzz_AccCodeList";
			this.Name = "Cwzz_AccCodeList";
			this.ServerDelOperationObjectCode = "Cwzz_AccCode_Delete";
			this.ServerQueryOperationObjectCode = "Cwzz_AccCode_QueryAll";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.StateExplain = false;
			this.TreeCodeFieldCode = "TempCode";
			this.TreeEndFlagFieldCode = "EndFlag";
			this.TreeGridConnectCode = "TempCode";
			this.TreeNameFieldCode = "TempName";
			this.TreeParentFieldCode = "ParentCode";
			this.TreeRootName = "会计科目";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cwzz_AccCodeList_KeyDown);
			this.Load += new System.EventHandler(this.Cwzz_AccCodeList_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
		}
		#endregion

		#region 新增
		/// <summary>
		/// 新增
		/// </summary>
		private void AddRowOperation()
		{
			// A new record has no QueryCondition. QueryData is passed so the navigation buttons
			// can walk the list.
			Cwzz_AccCodeEdit objFrmInput = new Cwzz_AccCodeEdit();
			objFrmInput.QueryData = this.QueryReturnTable;
			objFrmInput.OperationState = 0;
			objFrmInput.ShowDialog();
		}
		#endregion

		#region 修改/复制
		/// <summary>
		/// 修改/复制
		/// </summary>
		private void BrowseRowOperation(int OperationState, bool Copy)
		{
			// Does nothing when the grid has only fixed rows or the cursor is on the header row.
			if(gridQuery1.Rows.Count == gridQuery1.Rows.Fixed
				|| gridQuery1.Row == (gridQuery1.Rows.Fixed
				- 1))return;
			// Rows without an AccCode are not opened. Edit-form navigation steps over the same
			// kind of row.
			if(gridQuery1[gridQuery1.Row,"AccCode"].ToString().Trim() == string.Empty)return;
			// The condition is taken from the current row. The form gets this same table and
			// rewrites its Value while navigating.
			this.UpdateBrowseRowQueryCondition();
			Cwzz_AccCodeEdit objFrmInput = new Cwzz_AccCodeEdit();
			// Copy together with state 0 makes the edit form start a new record from the current
			// row's data.
			objFrmInput.Copy = Copy;
			objFrmInput.QueryCondition = this.BrowseRowQueryCondition;
			objFrmInput.OperationState = OperationState;
			objFrmInput.QueryData = this.QueryReturnTable;
			objFrmInput.ShowDialog();
		}
		#endregion

		#region 删除
		/// <summary>
		/// 删除选定行
		/// </summary>
		private void DeleteButtonOperation()
		{
			// This guard rejects every row index below Fixed, not only the header row. With Fixed
			// = 1, row 0 and any negative index both return early.
			if(gridQuery1.Rows.Count == gridQuery1.Rows.Fixed
				|| gridQuery1.Row < gridQuery1.Rows.Fixed)return;
			// Rows whose AccCode is blank are never deleted, the same rule used for opening rows.
			if(gridQuery1[gridQuery1.Row,"AccCode"].ToString().Trim() == string.Empty)return;
			// The delete itself is done by the base form's DeleteOperation.
			this.DeleteOperation();
		}
		#endregion

		#region 事件响应
		#region 当加载时
		/// <summary>
		/// 当加载窗口时
		/// </summary>
		private void Cwzz_AccCodeList_Load(object sender, System.EventArgs e)
		{
			// A null condition asks for the query with no condition.
			this.QueryOperation(null);
		}
		#endregion

		#region 当双击表格事件
		/// <summary>
		/// 当双击表格事件
		/// </summary>
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click opens read-only browse (state 2).
			BrowseRowOperation(2,false);
		}
		#endregion

		#region 当点击工具条时
		/// <summary>
		/// 当点击工具条时
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separators have no Tag and are ignored.
			if(e.Button.Tag == null)return;
			// Each case string must match a Tag value set in InitializeComponent. A button whose
			// Tag matches no case does nothing.
			switch(e.Button.Tag.ToString())
			{
				case "CopyButton":
					// Copy loads the current record into a form in new-record state.
					BrowseRowOperation(0,true);
					break;
				case "AddButton":
					AddRowOperation();
					break;
				case "UpdateButton":
					BrowseRowOperation(1,false);
					break;
				case "BrowseButton":
					BrowseRowOperation(2,false);
					break;
				case "DelButton":
					DeleteButtonOperation();
					break;
				case "QueryButton":
					QueryButtonOperation(true);
					break;
				case "RefreshButton":
					QueryButtonOperation(false);
					break;
				case "SysHelpButton":
					// Help sends F1, so it behaves the same as pressing the key.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
			}
		}
		#endregion

		#region 统一查询操作
		/// <summary>
		/// 统一查询操作
		/// </summary>
		private void QueryButtonOperation(bool bShowDialog)
		{
			// Query asks for a new condition. Refresh reruns the last one, which is null until a
			// query has been made, just as on load.
			if(bShowDialog)
			{
				Cwzz_AccCodeQc objFrmInput = new Cwzz_AccCodeQc();
				// ShowDialog blocks until the query dialog closes, so its QueryCondition is read
				// only after the user has finished.
				objFrmInput.ShowDialog();
				// When the dialog returns no condition, the stored condition is kept and no query
				// is run.
				if(objFrmInput.QueryCondition != null)
				{
					// The table is copied so that it is detached from the dialog's DataSet and can
					// be kept after the dialog closes.
					QueryCondition = objFrmInput.QueryCondition.Tables["QueryCondition"].Copy();
					if(QueryCondition != null)
					{
						QueryOperation(QueryCondition);
					}
				}
			}
			else
			{
				// Refresh sends the same stored table again, so it repeats the last query or,
				// before any query, the unconditioned one.
				QueryOperation(QueryCondition);
			}
		}
		#endregion

		#region 当在窗口上按下任意键时
		/// <summary>
		/// 当在窗口上按下任意键时
		/// </summary>
		private void Cwzz_AccCodeList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Each shortcut acts only while its toolbar button is enabled, so the keys and the
			// toolbar follow the same enabled state. Keys with no case here are ignored.
			switch(e.KeyCode)
			{
				case System.Windows.Forms.Keys.F5:
					if(AddButton.Enabled)
					{
						AddRowOperation();
					}
					break;
				case System.Windows.Forms.Keys.F3:
					if(UpdateButton.Enabled)
					{
						BrowseRowOperation(1,false);
					}
					break;
				case System.Windows.Forms.Keys.C:
					// Only Ctrl+C copies. A plain C is ignored.
					if((((int)(Control.ModifierKeys & Keys.Control)) == ((int)Keys.Control))
						&& CopyButton.Enabled)
						BrowseRowOperation(0,true);
					break;
			}
		}
		#endregion
		#endregion
	}
}
