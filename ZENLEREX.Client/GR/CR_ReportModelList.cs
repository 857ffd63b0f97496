/*
 * Lists report templates in a Windows Forms window built on FrmTreeQueryList, with a category tree
 * that filters a grid of templates. On load, the category query fills the tree, and selecting the
 * first node runs the grid query; each later node selection rebuilds QueryCondition and queries
 * again. Toolbar clicks go from the button Tag through a shared Hashtable to a numbered case, pass
 * the SecurityOperation hook, and then dispatch. Row actions read ReportModelCode and
 * ReportModelName from the current grid row and hand them to child forms.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.InputText;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.GR
{

	/// <summary>
	/// CR_ReportModelList 的摘要说明。
	/// </summary>
	public class CR_ReportModelList : ZENLEREX.Win.Frm.FrmTreeQueryList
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
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		//报表模板自定义内容 begin
		private System.Windows.Forms.ToolBarButton DataSetButton;
		private System.Windows.Forms.ToolBarButton ParameterButton;
		private System.Windows.Forms.ToolBarButton ModelButton;
		private System.Windows.Forms.ToolBarButton RightButton;
		//报表模板自定义内容 end

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent also sets the inherited settings this form relies on, such as the
		/// server operation codes, the tree field names and the Load and KeyDown handlers.
		/// </summary>
		public CR_ReportModelList()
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
		/// Each toolbar button's Tag must match a key in m_ToolBarButtonToNumber exactly, because
		/// clicks are dispatched by Tag. The AddRange order only sets display order, and separators
		/// get no Tag.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CR_ReportModelList));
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
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			//报表模板自定义内容 begin
			this.DataSetButton = new System.Windows.Forms.ToolBarButton();
			this.ParameterButton = new System.Windows.Forms.ToolBarButton();
			this.ModelButton = new System.Windows.Forms.ToolBarButton();
			this.RightButton = new System.Windows.Forms.ToolBarButton();
			//报表模板自定义内容 end
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			// 
			// treeView1
			// 
			this.treeView1.ItemHeight = 16;
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(220, 222);
			this.treeView1.TabIndex = 1;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 1;
			this.gridQuery1.Rows.DefaultSize = 18;
			this.gridQuery1.Size = new System.Drawing.Size(368, 222);
			this.gridQuery1.TabIndex = 0;
			this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
			this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
			// 
			// toolBarBase
			// 
			//报表模板自定义内容 begin
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																				 this.BrowseButton,
																				 this.CopyButton,
																				 this.AddButton,
																				 this.UpdateButton,
																				 this.DelButton,
																				 this.toolBarButton5,
																				 this.RefreshButton,
																				 this.toolBarButton4,
																				 this.DataSetButton,
																				 this.ParameterButton,
																				 this.ModelButton,
																				 this.RightButton,
																				 this.toolBarButton1,
																				 this.SysHelpButton,
																				 this.ExitButton});
			//报表模板自定义内容 end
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
			this.TitleBar.Size = new System.Drawing.Size(592, 62);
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
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			//报表模板自定义内容 begin
			// 
			// DataSetButton
			// 
			this.DataSetButton.ImageIndex = 12;
			this.DataSetButton.Tag = "DataSetButton";
			this.DataSetButton.Text = "数据";
			this.DataSetButton.Visible = false;
			// 
			// ParameterButton
			// 
			this.ParameterButton.ImageIndex = 13;
			this.ParameterButton.Tag = "ParameterButton";
			this.ParameterButton.Text = "参数";
			// 
			// ModelButton
			// 
			this.ModelButton.ImageIndex = 14;
			this.ModelButton.Tag = "ModelButton";
			this.ModelButton.Text = "模板";
			// 
			// RightButton
			// 
			this.RightButton.ImageIndex = 15;
			this.RightButton.Tag = "RightButton";
			this.RightButton.Text = "权限";
			//报表模板自定义内容 end
			// 
			// CR_ReportModelList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			//报表模板自定义内容 begin
			this.BrowseQueryConditionColmnsCode = "ReportModelCode";
			this.ClientSize = new System.Drawing.Size(592, 326);
			this.InputControlsStylesCode = "GR_ReportModelList";
			this.Name = "GR_ReportModelList";
			this.ServerDelOperationObjectCode = "CR_ReportModel_Delete";
			this.ServerQueryOperationObjectCode = "CR_ReportModel_QueryGRSortCondition";
			this.ServerQuerySortOperationObjectCode = "CR_ReportModel_QueryGRModelSort";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.StateExplain = false;
			this.TreeCodeFieldCode = "ReportModelSortCode";
			this.TreeGridConnectCode = "ReportModelSortCode";
			this.TreeNameFieldCode = "ReportModelSortName";
			this.TreeRootName = "模板类别";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CR_ReportModelList_KeyDown);
			this.Load += new System.EventHandler(this.CR_ReportModelList_Load);
			//报表模板自定义内容 end
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
		}
		#endregion
		
		//TreeView树形结构自定义内容 begin
		private string myModelSortCode = "";
		/// <summary>
		/// Together with myModelSortCode, holds the category picked in the tree, or empty strings
		/// when the root is picked. AddRowOperation passes both to the edit form.
		/// </summary>
		private string myModelSortName = "";
		//TreeView树形结构自定义内容 end

		#region 自定义过程
		//***添加记录处理方法***
		//编辑窗体传递的参数
		private void AddRowOperation()
		{
			CR_ReportModelEdit thisForm = new CR_ReportModelEdit();
			thisForm.QueryData = this.QueryReturnTable;
			// OperationState values passed to the edit form in this class are 0 for add and copy,
			// 1 for update and 2 for browse.
			thisForm.OperationState = 0;
			//Tree树形结构自定义内容 begin
			thisForm.myModelSortCode = myModelSortCode.ToString();
			thisForm.myModelSortName = myModelSortName.ToString();
			//Tree树形结构自定义内容 end
			thisForm.ShowDialog();
		}

		//***修改记录处理方法***
		//编辑窗体传递的参数
		private void BrowseRowOperation(int OperationState, bool Copy)
		{
			// Stops when the grid has only fixed rows or the cursor is on a header row. For
			// example, with one fixed row, Count 1 means no data and Row 0 is the header.
			if (gridQuery1.Rows.Count==gridQuery1.Rows.Fixed || gridQuery1.Row==gridQuery1.Rows.Fixed-1)
				return;
			// Runs before BrowseRowQueryCondition is handed to the edit form, so the condition
			// passed on is refreshed first.
			this.UpdateBrowseRowQueryCondition();
			CR_ReportModelEdit thisForm = new CR_ReportModelEdit();
			thisForm.Copy = Copy;
			thisForm.QueryCondition = this.BrowseRowQueryCondition;
			thisForm.OperationState = OperationState;
			thisForm.QueryData = this.QueryReturnTable;
			thisForm.ShowDialog();
		}

		//删除记录
		private void DeleteButtonOperation()
		{
			// The notice offers only OK, so the delete always goes on to DeleteOperation after it
			// is closed.
			MessageWindow.Show("提示：此操作将附带删除模板相关定义信息！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			DeleteOperation();
		}

		//刚加载窗体显示的内容
		private void CR_ReportModelList_Load(object sender, System.EventArgs e)
		{
			// Selecting the first node raises AfterSelect, which builds the condition and fills
			// the grid. This needs the tree to have at least one node after QuerySortOperation.
			this.QuerySortOperation();
			treeView1.SelectedNode=treeView1.Nodes[0];
		}

		//双击进入浏览状态
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			BrowseRowOperation(2, false);
		}
		#endregion

		#region 工具条按钮方法
		/// <summary>
		/// Static and built lazily on the first click, so all instances of this form share one
		/// Tag-to-case table.
		/// </summary>
		private static Hashtable m_ToolBarButtonToNumber;

		private void BaseSettoolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			//目的:使用 System.Collections.Hashtable
			if (m_ToolBarButtonToNumber == null) 
			{
				m_ToolBarButtonToNumber = new Hashtable(24, 0.5f);
				m_ToolBarButtonToNumber.Add("CopyButton",0);
				m_ToolBarButtonToNumber.Add("AddButton",1);
				m_ToolBarButtonToNumber.Add("UpdateButton",2);
				m_ToolBarButtonToNumber.Add("BrowseButton",3);
				m_ToolBarButtonToNumber.Add("DelButton",4);
				m_ToolBarButtonToNumber.Add("RefreshButton",5);
				//报表模板自定义内容 begin
				m_ToolBarButtonToNumber.Add("DataSetButton",6);
				m_ToolBarButtonToNumber.Add("ParameterButton",7);
				m_ToolBarButtonToNumber.Add("ModelButton",8);
				m_ToolBarButtonToNumber.Add("RightButton",9);
				//报表模板自定义内容 end
				m_ToolBarButtonToNumber.Add("SysHelpButton",10);
				m_ToolBarButtonToNumber.Add("ExitButton",11);
			}

			// Separators have no Tag, so clicks on them end here.
			if (e.Button.Tag==null)
				return;
			// The permission hook returns true for every Tag as written, so every tagged button
			// goes on to dispatch.
			if (!SecurityOperation(sender,e.Button.Tag.ToString()))
				return;

			string switch_on = e.Button.Tag.ToString();
			object switch_obj = switch_on;
			if (switch_on != null) 
			{
				// The Hashtable indexer returns null for a Tag that is not a key, so unknown
				// buttons do nothing; known keys hold boxed ints that are unboxed for the switch.
				if ( (switch_obj = m_ToolBarButtonToNumber[switch_obj]) != null) 
				{
					switch ((int)switch_obj)
					{
						case 0: //CopyButton:     //复制
							BrowseRowOperation(0, true);
							break;
						case 1: //AddButton:     //新增
							AddRowOperation();
							break;
						case 2: //UpdateButton:     //修改
							BrowseRowOperation(1, false);
							break;
						case 3: //BrowseButton:     //浏览
							BrowseRowOperation(2, false);
							break;
						case 4: //DelButton:     //删除
							DeleteButtonOperation();
							break;
						case 5: //RefreshButton:     //刷新
							QuerySortOperation();
							break;
						//报表模板自定义内容 begin
						case 6: //DataSetButton:     //数据集
							DataSetOperation();
							break;
						case 7: //ParameterButton:     //参数
							ParameterOperation();
							break;
						case 8: //ModelButton:     //模板
							OpenModelOperation();
							break;
						case 9: //RightButton:     //权限
							RightOperation();
							break;
						//报表模板自定义内容 end
						case 10: //SysHelpButton:     //帮助
							// The help button reuses whatever handling F1 gets by sending that key
							// to the active window.
							SendKeys.Send("{F1}");
							break;
						case 11: //ExitButton:     //退出
							this.Close();
							break;
						default:
							break;
					}
				}
			}

		}
		#endregion

		//报表模板自定义内容 begin
		#region 数据集方法
		//数据集
		private void DataSetOperation()
		{
			if (gridQuery1.Rows.Count==gridQuery1.Rows.Fixed || gridQuery1.Row==gridQuery1.Rows.Fixed-1)
				return;
			// The column values are trimmed before being passed on, so padded codes such as "A01
			// " reach the dataset form as "A01".
			int myRow=gridQuery1.Row;
			ZENLEREX.Client.CR.CR_ReportModelDatasetList thisForm=new ZENLEREX.Client.CR.CR_ReportModelDatasetList();
			thisForm.ReportModelCode=gridQuery1[myRow,"ReportModelCode"].ToString().Trim();
			thisForm.ReportModelName=gridQuery1[myRow,"ReportModelName"].ToString().Trim();
			thisForm.ShowDialog();
		}
		#endregion

		#region 参数方法
		//参数
		private void ParameterOperation()
		{
			if (gridQuery1.Rows.Count==gridQuery1.Rows.Fixed || gridQuery1.Row==gridQuery1.Rows.Fixed-1)
				return;
			int myRow=gridQuery1.Row;
			CR_ModelParameter thisForm=new CR_ModelParameter();
			thisForm.ReportModelCode=gridQuery1[myRow,"ReportModelCode"].ToString().Trim();
			thisForm.ReportModelName=gridQuery1[myRow,"ReportModelName"].ToString().Trim();
			thisForm.ShowDialog();
		}
		#endregion

		#region 模板方法
		//模板
		private void OpenModelOperation()
		{
			if (gridQuery1.Rows.Count==gridQuery1.Rows.Fixed || gridQuery1.Row==gridQuery1.Rows.Fixed-1)
				return;
			int myRow=gridQuery1.Row;
			ZENLEREX.Client.CR.CommonReport thisForm=new ZENLEREX.Client.CR.CommonReport();
			// Unlike the other row actions, this form also receives ReportModelTypeCode.
			thisForm.EditType=1 ;
			thisForm.OperationState=1 ;
			//参数
			thisForm.ModelCode=gridQuery1[myRow,"ReportModelCode"].ToString().Trim();
			thisForm.ModelName=gridQuery1[myRow,"ReportModelName"].ToString().Trim();
			thisForm.ReportModelTypeCode=gridQuery1[myRow,"ReportModelTypeCode"].ToString().Trim();
			// Show is used here instead of ShowDialog, so the list stays usable while the report
			// form is open.
			thisForm.Show();
		}
		#endregion

		#region 权限方法
		//权限
		private void RightOperation()
		{
			if (gridQuery1.Rows.Count==gridQuery1.Rows.Fixed || gridQuery1.Row==gridQuery1.Rows.Fixed-1)
				return;
			int myRow=gridQuery1.Row;
			CR_ReportModelRight thisForm=new CR_ReportModelRight();
			thisForm.ReportModelCode=gridQuery1[myRow,"ReportModelCode"].ToString().Trim();
			thisForm.ReportModelName=gridQuery1[myRow,"ReportModelName"].ToString().Trim();
			thisForm.ShowDialog();
		}
		#endregion

		/// <summary>
		/// The shortcuts repeat the toolbar actions: F5 adds, F3 updates and Ctrl+C copies. Each
		/// one runs only while its button is enabled and passes the same permission hook with that
		/// button's Tag. F4 does nothing.
		/// </summary>
		private void CR_ReportModelList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F5:
					if (AddButton.Enabled)
					{
						if (!SecurityOperation(sender,AddButton.Tag.ToString()))
							return;
						AddRowOperation();
					}
					break;
				case Keys.F3:
					if (UpdateButton.Enabled)
					{
						if (!SecurityOperation(sender,UpdateButton.Tag.ToString()))
							return;
						BrowseRowOperation(1, false);
					}
					break;
				case Keys.C:
					// Control.ModifierKeys reads the live modifier state, so a plain C press is
					// ignored.
					if((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						if (CopyButton.Enabled)
						{
							if (!SecurityOperation(sender,CopyButton.Tag.ToString()))
								return;
							BrowseRowOperation(0, true);
						}
					}
					break;
				case Keys.F4:
					break;
				default:
					break;
			}
		}

		#region TreeView树形结构实现方法
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Category nodes carry their code in Tag, while the root has a null Tag.
			if (e.Node.Tag!=null)
			{
				//子节点
				myModelSortCode=e.Node.Tag.ToString();
				// The name is the node text with "(code)" removed. For example, text "Sales(S01)"
				// with Tag "S01" gives "Sales".
				myModelSortName=e.Node.Text.Replace("("+e.Node.Tag.ToString().Trim()+")","");
				// The category columns are hidden under a single category and shown again at the
				// root.
				gridQuery1.Cols["ReportModelSortCode"].Visible=false;
				gridQuery1.Cols["ReportModelSortName"].Visible=false;
			}
			else
			{
				//根节点
				myModelSortCode="";
				myModelSortName="";
				gridQuery1.Cols["ReportModelSortCode"].Visible=true;
				gridQuery1.Cols["ReportModelSortName"].Visible=true;
			}
			// After this, QueryCondition holds exactly one name/value row, keyed
			// ReportModelSortCode and carrying the node's Tag, before QueryOperation runs.
			QueryCondition.Clear();
			DataRow mydr=QueryCondition.NewRow();
			mydr["Name"]="ReportModelSortCode";
			mydr["Value"]=e.Node.Tag;
			QueryCondition.Rows.Add(mydr);
			QueryOperation();
		}
		#endregion
		//报表模板自定义内容 end

		/// <summary>
		/// 设置当前用户对工具条的操作权限。
		/// </summary>
		/// <returns></returns>
		private bool SecurityOperation(object sender,string KeyString) {
			//【KeyString】传来的工具条按钮的Tag属性
			//【返回值】是否执行该方法，默认为true
			return true;
		}
	}
}
