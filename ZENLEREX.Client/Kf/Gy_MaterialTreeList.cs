/*
 * Shows materials as a category tree beside a result grid and turns toolbar clicks and shortcut
 * keys into add, copy, update, browse, delete, query and refresh actions. Each action first passes
 * SecurityOperation, which asks CommonFunction.Security for the Gy_Material_Edit permission on
 * editing actions. Add, copy, update and browse all open a Gy_MaterialEdit dialog with an
 * operation state and copy flag. The Query dialog and tree selection both rewrite the shared
 * Name/Value QueryCondition table and then rerun the inherited QueryOperation. After each query
 * the LbCount label shows the resulting row count.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.UserControl;
using MagicLibrary;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Kf
{
	/// <summary>
	/// Builds on the base form's tree, grid, toolbar, QueryCondition table and query methods; the
	/// designer settings below supply the server operation codes and tree field names that the base
	/// form is given.
	/// </summary>
	public class Gy_MaterialTreeList : ZENLEREX.Win.Frm.FrmTreeQueryList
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
        private System.Windows.Forms.ToolBarButton QueryButton;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

        public Gy_MaterialTreeList()
		{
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_MaterialTreeList));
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
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            this.treeView1.ItemHeight = 16;
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(220, 169);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            this.gridQuery1.Size = new System.Drawing.Size(232, 169);
            this.gridQuery1.TabIndex = 0;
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
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1232, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(456, 62);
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
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // Gy_MaterialTreeList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "MaterialCode";
            this.ClientSize = new System.Drawing.Size(456, 273);
            this.InputControlsStylesCode = "Gy_MaterialList";
            this.Name = "Gy_MaterialTreeList";
            this.ServerDelOperationObjectCode = "Gy_Material_Delete";
            this.ServerQueryOperationObjectCode = "Gy_Material_QuerySortCondition";
            this.ServerQuerySortOperationObjectCode = "Gy_Material_QueryMaterialSort";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StateExplain = false;
            this.TreeCodeFieldCode = "MaterialGroupItemCode";
            this.TreeEndFlagFieldCode = "EndFlag";
            this.TreeGridConnectCode = "MaterialGroupItemCode";
            this.TreeNameFieldCode = "MaterialGroupItemName";
            this.TreeParentFieldCode = "ParentCode";
            this.TreeRootName = "物料分类";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gy_MaterialTreeList_KeyDown);
            this.Load += new System.EventHandler(this.Gy_MaterialTreeList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
        }
		#endregion

		private void AddRowOperation()
		{
			// State 0 without a row condition is used for a new record; Copy also uses state 0 but
			// passes the current row's condition and the Copy flag.
			Gy_MaterialEdit Gy_MaterialEdit = new Gy_MaterialEdit();
			Gy_MaterialEdit.QueryData =this.QueryReturnTable;
			Gy_MaterialEdit.OperationState=0;
			Gy_MaterialEdit.ShowDialog();
		}

		private void BrowseRowOperation(int OperationState,bool Copy)
		{
			// Stops when the grid holds only fixed header rows or the cursor is on the last fixed
			// row. For example, with one fixed row, Rows.Count 1 means the grid is empty and Row 0
			// is the header, so no dialog opens.
			if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) return;
			if (gridQuery1.Row==gridQuery1.Rows.Fixed-1) return;
			// Must run before the condition is handed to the dialog below, so that it reflects the
			// row now selected.
			this.UpdateBrowseRowQueryCondition();
			Gy_MaterialEdit Gy_MaterialEdit = new Gy_MaterialEdit();
			Gy_MaterialEdit.Copy=Copy;
			Gy_MaterialEdit.QueryCondition =BrowseRowQueryCondition;
			// Callers pass 0 with Copy true for copying, 1 for update and 2 for browse.
			Gy_MaterialEdit.OperationState=OperationState;
			Gy_MaterialEdit.QueryData =this.QueryReturnTable;
			Gy_MaterialEdit.ShowDialog();
		}


		private void DeleteButtonOperation()
		{	
			this.DeleteOperation();
		}

		private void QueryButtonOperation()
		{
			Gy_MaterialQuery Gy_MaterialQuery = new Gy_MaterialQuery();
			Gy_MaterialQuery.ShowDialog();
			// ShowDialog blocks until the query dialog closes. A null condition afterwards means
			// no query was chosen, and the grid is left as it was.
			if (Gy_MaterialQuery.QueryCondition != null)
			{
				// An existing table is emptied and reused; otherwise a new two-column Name/Value
				// table is built and stored.
				if(this.QueryCondition != null)	this.QueryCondition.Clear();
				else
				{
					DataTable QueryCondition =new DataTable("QueryCondition");
					DataRow QueryConditionDataRow = QueryCondition.NewRow();
					DataColumn QueryConditionColumn;
					QueryConditionColumn  = new DataColumn("Name");
					QueryCondition.Columns.Add(QueryConditionColumn);
					QueryConditionColumn  = new DataColumn("Value");
					QueryCondition.Columns.Add(QueryConditionColumn);
					this.QueryCondition=QueryCondition;
				}
				// Copies every Name/Value pair from the dialog, trimmed, so the next
				// QueryOperation runs with exactly these conditions.
				for(int i=0;i<=Gy_MaterialQuery.QueryCondition.Tables["QueryCondition"].Rows.Count-1;i++)
				{
					DataRow QueryConditionDataRow=this.QueryCondition.NewRow();
					QueryConditionDataRow["Name"]=Gy_MaterialQuery.QueryCondition.Tables["QueryCondition"].Rows[i]["Name"].ToString().Trim();
					QueryConditionDataRow["Value"]=Gy_MaterialQuery.QueryCondition.Tables["QueryCondition"].Rows[i]["Value"].ToString().Trim();
					this.QueryCondition.Rows.Add(QueryConditionDataRow);
				}
				this.QueryOperation();
				this.ShowRowCount("查询结果");
			}

		}


		private void ShowRowCount(string sShowLab)
		{
			HLabel LbCount = (HLabel)CommonFunction.FindControl(this,"LbCount");
			// The count leaves out the fixed header rows. For example, 12 rows with 1 fixed row
			// gives "查询结果: 11 条".
			LbCount.Text=sShowLab+": "+ (this.gridQuery1.Rows.Count-this.gridQuery1.Rows.Fixed).ToString()+" 条";
		}
		# region FromEvents
		private void Gy_MaterialTreeList_Load(object sender, System.EventArgs e)
		{
			// Runs the base sort query as soon as the form loads.
			this.QuerySortOperation();
		}
		# endregion

		# region GridEvents
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click behaves like the Browse button, opening the row in state 2 without
			// copying.
			this.BrowseRowOperation(2,false);
		}


		# endregion

		# region 按钮事件
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons without a Tag, such as both separators, are ignored. A refused permission
			// check drops the click before the switch below.
			if (e.Button.Tag==null) return;
			if(!this.SecurityOperation(sender,e.Button.Tag.ToString())) return;

		    switch (e.Button.Tag.ToString())
			{
				case "CopyButton": 
					this.BrowseRowOperation(0,true);
					break;
				case "AddButton": 
					this.AddRowOperation();
					break;
				case "UpdateButton": 			
					this.BrowseRowOperation(1,false);
					break;
				case "BrowseButton": 
					this.BrowseRowOperation(2,false);
					break;
				case "DelButton": 
					this.DeleteButtonOperation();
					break;
				case "QueryButton": 
					this.QueryButtonOperation();
					break;
				case "RefreshButton": 
					this.QueryOperation();
					break;
				case "SysHelpButton": 
					// Help is raised as an F1 keystroke rather than being called directly.
					SendKeys.Send("{F1}"); 
					break;
				case "ExitButton": 
					this.Close(); 
					break;
			}
		}
		#endregion

		# region 键盘处理
		private void Gy_MaterialTreeList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Each shortcut acts only when its toolbar button is enabled and the same permission
			// check passes, so a key behaves like a click. F4 is caught and does nothing.
			switch (e.KeyCode)
			{
				case Keys.F5: 
					if (this.AddButton.Enabled) 
					{
						if(!this.SecurityOperation(sender,this.AddButton.Tag.ToString())) return;
						this.AddRowOperation();
					}
					break;
				case Keys.F3: 
					if (this.UpdateButton.Enabled) 
					{
						if(!this.SecurityOperation(sender,this.UpdateButton.Tag.ToString())) return;
						this.BrowseRowOperation(1,false);
					}
					break;
				case Keys.C: 
					// Reads the current keyboard state through Control.ModifierKeys rather than
					// the event's own modifiers.
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control) 
						if (this.CopyButton.Enabled)
						{		
							if(!this.SecurityOperation(sender,this.CopyButton.Tag.ToString())) return;
							this.BrowseRowOperation(0,true);
						}
					break;
				case Keys.F:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control) 
						if (this.QueryButton.Enabled)
						{		
							if(!this.SecurityOperation(sender,this.QueryButton.Tag.ToString())) return;
							this.QueryButtonOperation();
						}
					break;
				case Keys.F4: break;
			}
		}
		# endregion

		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// A node with a Tag is a category. The condition table is reduced to one Sort row
			// holding that tag, the grid is queried again, and the label shows the node's text
			// with the row count.
			if (e.Node.Tag!=null)
			{
				this.QueryCondition.Clear();
				DataRow QueryConditionDataRow =this.QueryCondition.NewRow();
				QueryConditionDataRow["Name"]="Sort";
				QueryConditionDataRow["Value"]=e.Node.Tag.ToString();
				this.QueryCondition.Rows.Add(QueryConditionDataRow);
				this.QueryOperation();
				this.ShowRowCount(this.treeView1.SelectedNode.Text.ToString());
			}
			else
			{
				// The untagged root asks the web service for the total through
				// Gy_Material_QueryCount and shows it in LbCount without querying the grid again.
				// If Execute returns false, the label is left unchanged.
				AccessDataSet myAccessDataSet=new AccessDataSet();
				DataSet InDataSet=myAccessDataSet.CreatInDataSet("Gy_Material_QueryCount");
				DataSet OutDataSet=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(InDataSet, out OutDataSet))
				{
					string MaterialCount = OutDataSet.Tables["CountDataTable"].Rows[0]["MaterialCount"].ToString().Trim();
					HLabel LbCount = (HLabel)CommonFunction.FindControl(this,"LbCount");
					LbCount.Text =  "物料分类: " + OutDataSet.Tables["CountDataTable"].Rows[0]["MaterialCount"].ToString().Trim() + " 条";
				}
			}
		}


		private bool SecurityOperation(object sender,string KeyString)
		{
			// An empty key passes. Copy and Add always need the Gy_Material_Edit permission.
			// Update and Delete return true without asking when no data row is selected; for
			// Update, BrowseRowOperation then does nothing. Every other tag falls through to true.
			if (KeyString.Trim()=="")return true;
			string Flag = "Gy_Material_Edit";
			switch (KeyString)
			{
				case "CopyButton": 
					return CommonFunction.Security(Flag);
				case "AddButton": 
					return CommonFunction.Security(Flag);
				case "UpdateButton": 			
					if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed) return true;
					if (this.gridQuery1.Row==this.gridQuery1.Rows.Fixed-1) return true;
					return CommonFunction.Security(Flag);
				case "DelButton": 
					if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed) return true;
					if (this.gridQuery1.Row==this.gridQuery1.Rows.Fixed-1) return true;
					return CommonFunction.Security(Flag);
			}
			return true;
		}
	}
}
